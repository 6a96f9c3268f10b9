/*
 * Computes the cold-generation step of a DIN V 18599-7 cooling calculation. It turns a generator's
 * table-based efficiency (EER for one parameter type, zeta for the other) into monthly electrical
 * or thermal input and recooler electricity. It also forms demand-weighted part-load (PLV_AV) and
 * recooling (f_R_AV) factors for circuits and generation units. The two GetGenerationParameter
 * methods average per-zone lookups over the zones linked to a circuit or unit and store the
 * results in its operating data; CalculateGeneration reads fPLV_AV and ff_R_AV from the operating
 * data it is given, so where that is the same object those methods must run first. Lookups signal
 * an unavailable configuration with -99 or less; where checked, this is reported through theEvents
 * when one is attached and the value becomes zero.
 */
namespace DIN18599P7Calculator
{
    using static DIN18599DataModel.DIN18599Enumerations.P0Enums;
    using static DIN18599DataModel.DIN18599Enumerations.P7Enums;
    using DIN18599DataModel.P0GeneralModel;
    using DIN18599DataModel.P7Cooling;
    using BeldeRen;

    /// <summary>
    ///   This class contains all functions related to P7 cold generation calculation
    /// </summary>
    internal class P7CalculatorGeneration
    {
        #region Declarations

        /// <summary>
        /// Supplies the parameter tables (theP7MethodParameters) used by every lookup and an
        /// optional event sink (theEvents) for error messages; only theEvents is checked for null
        /// before use.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;

        #endregion Internal Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="P7CalculatorGeneration"/> class
        /// </summary>
        protected internal P7CalculatorGeneration(AdditionalInterfaces pAdditionalInterfaces)
        {
            // The reference is stored as given, so the caller owns these interfaces and all
            // methods below depend on it being set.
            this.theAdditionalInterfaces = pAdditionalInterfaces;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// calculate P7 Generation
        /// </summary>
        protected internal virtual void CalculateGeneration(P7ColdGeneratorComponent pGenerator, P7OperatingData pOP, P7ColdGenerationUnit pcUnit)
        {
            // The component's Generator is cast to P7ColdGenerator, so a generator of another
            // runtime type throws InvalidCastException here. fQdot_c_x_max is the peak cold load
            // used later for thermal drive power and recooling power.
            P7ColdGenerator cGenerator = (P7ColdGenerator)pGenerator.Generator;
            float fQdot_c_x_max = pOP.fQdot_c_x_max;
            // Both start at zero and only the switch branch matching enumChiller sets one of them,
            // so at most one is positive when the recooling formulas run.
            float fEER = 0;
            float fzeta = 0;
           

            // Reduction factor for older units by the year in sGeneratorAge: 1985–1989 gives 0.92,
            // 1980–1984 gives 0.87, before 1980 gives 0.82, 1990 and later gives 1. For example a
            // 1983 unit with a table EER of 3.0 ends up with 3.0 × 0.87 = 2.61.
            if (cGenerator.sGeneratorAge >= 1985 && cGenerator.sGeneratorAge < 1990)
            {
                pGenerator.ff_C_Bestand = 0.92f;
            }
            else if (cGenerator.sGeneratorAge >= 1980 && cGenerator.sGeneratorAge < 1985)
            {
                pGenerator.ff_C_Bestand = 0.87f;
            }
            else if (cGenerator.sGeneratorAge < 1980)
            {
                pGenerator.ff_C_Bestand = 0.82f;
            }
            else
            {
                pGenerator.ff_C_Bestand = 1f;
            }

            // With external PLV_AV data the generator's own value overrides the operating data;
            // otherwise the operating-data average is copied onto the generator. Either way both
            // hold the same value afterwards.
            if (pGenerator.bPLV_AV_ExternalData == true)
            {
                pOP.fPLV_AV = pGenerator.fPLV_AV;
            }
            else
            {
                pGenerator.fPLV_AV = pOP.fPLV_AV;
            }

            // enumChiller is matched against the parameter-type enum cast to short; any other
            // value skips both branches, leaving fEER and fzeta at zero and no monthly values
            // written.
            switch (cGenerator.enumChiller)
            {
                case (short)P7ColdGeneratorParameterType.EERBased:
                    {
                        // Only a table-derived EER gets the age reduction; an externally supplied
                        // EER is used unchanged, without ff_C_Bestand.
                        if (pGenerator.bEER_ExternalData == false)
                        {
                            pGenerator.fEER = theAdditionalInterfaces.theP7MethodParameters.Get_EER(pOP.Configuration.enumSystemType, cGenerator.enumRefrigerantMedium, cGenerator.enumRecooling, cGenerator.enumCompressor, pGenerator.enumSystem, cGenerator.fWaterOutletTemperature, cGenerator.fEvaporationTemperature, cGenerator.enumRoomSystem);
                            // A result of -99 or below means the table has no entry for this
                            // combination; after the error the EER becomes zero, which later
                            // suppresses the monthly electricity and formula (65).
                            if (pGenerator.fEER <= -99f)
                            {
                                if (this.theAdditionalInterfaces.theEvents != null)
                                {
                                    this.theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "EER für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen 20, 22, 24 und 25.");
                                }
                                pGenerator.fEER = 0.0f;
                            }
                            // Abminderungsmultyplikator Bestand bei EER
                            if (cGenerator.sGeneratorAge < 1990)
                            {
                                // The reduced value is kept in fEER_Bestand, so fEER still holds
                                // the table value.
                                pGenerator.fEER_Bestand = pGenerator.fEER * pGenerator.ff_C_Bestand;
                                fEER = pGenerator.fEER_Bestand;
                            }
                            else
                            {
                                pGenerator.ff_C_Bestand = 1f;
                                fEER = pGenerator.fEER;
                            }
                        }
                        else
                        {
                            fEER = pGenerator.fEER;
                        }

                        // Seasonal value = EER × PLV_AV, e.g. 2.61 × 0.8 = 2.088.
                        pGenerator.fSEER = fEER * pOP.fPLV_AV;

                        for (short month = 0; month < 12; month++)
                        {
                            // Months are written only when SEER is positive; with zero SEER the
                            // arrays keep their previous contents and no division by zero occurs.
                            if (pGenerator.fSEER > 0)
                            {
                                pGenerator.fQ_C_outg[month] = pOP.Monthly[month].fQ_x_outg;
                                // Electrical input is cold output divided by SEER, e.g. 2000 / 2.5
                                // = 800.
                                pGenerator.fQ_C_f_elektr[month] = pOP.Monthly[month].fQ_x_outg / pGenerator.fSEER;
                            }
                        }
                    }

                    break;

                case (short)P7ColdGeneratorParameterType.zetaBased:
                    {
                        // Mirrors the EER branch: a table zeta gets the age reduction and an
                        // external zeta is used unchanged. Unlike EER, the reduced value lives
                        // only in the local fzeta, so pGenerator.fzeta keeps the table value.
                        if (pGenerator.bzeta_ExternalData == false)
                        {
                            pGenerator.fzeta = theAdditionalInterfaces.theP7MethodParameters.Get_zeta(cGenerator.fHeatWaterInletTemperature, cGenerator.enumRecooling, cGenerator.fWaterOutletTemperature);
                            // An unavailable zeta is reported and set to zero, which later skips
                            // the monthly thermal values, the thermal drive power and formula
                            // (67).
                            if (pGenerator.fzeta <= -99f)
                            {
                                if (this.theAdditionalInterfaces.theEvents != null)
                                {
                                    this.theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "zeta für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabelle 27.");
                                }
                                pGenerator.fzeta = 0.0f;
                            }
                            // Abminderungsmultyplikator Bestand bei zeta
                            if (cGenerator.sGeneratorAge < 1990)
                            {
                                fzeta = pGenerator.fzeta * pGenerator.ff_C_Bestand;
                            }
                            else
                            {
                                pGenerator.ff_C_Bestand = 1f;
                                fzeta = pGenerator.fzeta;
                            }
                        }
                        else
                        {
                            fzeta = pGenerator.fzeta;
                        }

                        // in P7 keine Absorbierter Kälteerzeuger, daher immer zetaPLV_AV
                        pGenerator.fzeta_AV = fzeta * pOP.fPLV_AV;

                        // Thermal input per month is cold output divided by zeta_AV; e.g. 1000
                        // with zeta 0.7 and PLV_AV 1 gives about 1429. Months stay unchanged when
                        // zeta_AV is not positive.
                        for (short month = 0; month < 12; month++)
                        {
                            if (pGenerator.fzeta_AV > 0)
                            {
                                pGenerator.fQ_C_outg[month] = pOP.Monthly[month].fQ_x_outg;
                                pGenerator.fQ_C_outg_therm[month] = pOP.Monthly[month].fQ_x_outg / pGenerator.fzeta_AV;
                            }
                        }

                        if (fzeta > 0)
                        {
                            // Thermal drive power at peak load uses the reduced zeta without
                            // PLV_AV, e.g. 70 / 0.7 = 100.
                            pGenerator.fQdot_C_therm = fQdot_c_x_max / fzeta;
                        }

                        // At a heating-water inlet temperature of 110 or more, final thermal
                        // energy is the monthly thermal output times a factor chosen by
                        // enumSteamGeneration and stays on the generator. Below that, thermal
                        // power, supply and return temperatures and monthly thermal output are
                        // copied into the operating data instead, and fQ_C_f_therm is not set
                        // here.
                        if (cGenerator.fHeatWaterInletTemperature >= 110)
                        {
                            pGenerator.ff_m_ac_f = theAdditionalInterfaces.theP7MethodParameters.Get_f_m_ac_f(cGenerator.enumSteamGeneration);

                            for (short month = 0; month < 12; month++)
                            {
                                pGenerator.fQ_C_f_therm[month] = pGenerator.fQ_C_outg_therm[month] * pGenerator.ff_m_ac_f;
                            }
                        }
                        else
                        {
                            pOP.fQdot_C_therm = pGenerator.fQdot_C_therm;
                            pOP.ftheta_r_nutz = cGenerator.fHeatWaterInletTemperature;

                            pOP.ftheta_r_nutz_RL = cGenerator.fHeatWaterOutletTemperature;

                            for (short month = 0; month < (short)12; month++)
                            {
                                pOP.Monthly[month].fQ_C_outg_therm = pGenerator.fQ_C_outg_therm[month];
                            }
                        }

                    }

                    break;
            }

            // ---------------------------------------------------------------------------------     
            // Kondensationstypen Kältemaschine berechnen (4.5.5) bzw. Kompressionskältemaschine (4.5.6)
            // ---------------------------------------------------------------------------------     
            if (pGenerator.Generator.enumCompressionChiller == P7ColdGeneratorCompressionChiller.compressionChiller)
            {
                // Formel (65)
                if (fEER > 0)
                {
                    // Heat to reject is the cold load plus the drive input, Qdot × (1 + 1/EER);
                    // e.g. 100 with EER 3 gives about 133.
                    pGenerator.fQdot_R_outg = fQdot_c_x_max * (1 + (1 / fEER));
                }

                // Formel (67)
                if (fzeta > 0)
                {
                    // Same form with zeta. Only one of fEER and fzeta can be positive, so the two
                    // assignments never compete; if neither is, fQdot_R_outg keeps its previous
                    // value.
                    pGenerator.fQdot_R_outg = fQdot_c_x_max * (1 + (1 / fzeta));
                }

                // Specific recooler electricity depends on recooling type, recooling circuit and
                // whether an extra silencer is fitted. An unavailable entry is reported and
                // zeroed, which zeroes every monthly value below.
                pGenerator.fq_R_elektr = theAdditionalInterfaces.theP7MethodParameters.Get_q_R_elektr(cGenerator.enumRecooling, cGenerator.enumRecoolingCircuit, cGenerator.bAdditionalSilencer);

                if (pGenerator.fq_R_elektr <= -99f)
                {
                    if (this.theAdditionalInterfaces.theEvents != null)
                    {
                        this.theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "q_R_elektr für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabelle 28.");
                    }
                    pGenerator.fq_R_elektr = 0.0f;
                }


                for (short month = 0; month < 12; month++)
                {
                    pGenerator.ft_R_op[month] = pOP.Monthly[month].ft_C_op;
                    // Monthly recooler electricity = recooling power × q_R_elektr × f_R_AV ×
                    // monthly cold operating time, e.g. 133 × 0.04 × 0.5 × 200 = 532.
                    pGenerator.fQ_C_f_R_elektr[month] = pGenerator.fQdot_R_outg * pGenerator.fq_R_elektr * pOP.ff_R_AV * pGenerator.ft_R_op[month];
                    // The annual total is added onto the existing fQ_C_f_R_elektr_a and is not
                    // reset in this method, so it must start at zero for a single pass.
                    pGenerator.fQ_C_f_R_elektr_a += pGenerator.fQ_C_f_R_elektr[month];
                }
            }

        }

        /// <summary>
        /// Computes the circuit's PLV_AV and f_R_AV as weighted means over its linked zones, each
        /// weight scaled by the relation's fContribution. Every lookup uses the circuit's type and
        /// configuration plus the zone's user-profile table for P7.
        /// </summary>
        protected internal virtual void GetGenerationParameterCircuit(P7Circuit pCircuit, P7ColdGenerationUnit pUnit, float pContribution, DIN18599Building pBuilding)
        {
            // temp accumulates the sum of value × weight and QDotSum the sum of weights; both are
            // reset before the second average.
            float temp = 0f;
            float cPLV_AV = 0f;
            float QDotSum = 0f;

            //circuits Temperatur
            foreach (P0ZoneRelation Zrelation in pCircuit.OperatingData.ZoneRelationColdWater)
            {
                P0Zone zone = pBuilding.GetZone(Zrelation.strZoneID);
                if (zone == null)
                {
                    // A zone ID the building cannot resolve ends the loop, so later relations in
                    // this list are left out of the average.
                    break;
                }
                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV(pCircuit.enCircuitType, pCircuit.OperatingData.Configuration.enumSystemType, pCircuit.OperatingData.enumHumidificationRequirement, pCircuit.OperatingData.enumTypeHeatRecovery, zone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pCircuit.OperatingData.Configuration.enumColdWaterInlet,pCircuit.OperatingData.Configuration.enumRecooling);
                // A per-zone miss (strictly below -99) reports an error and zeroes the stored
                // PLV_AV; the assignment after both loops then overwrites that stored value.
                if (cPLV_AV < -99f)
                {
                    if (this.theAdditionalInterfaces.theEvents != null)
                    {
                        this.theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");
                    }
                    pCircuit.OperatingData.fPLV_AV = 0f;
                }

                //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                temp += cPLV_AV * zone.P2Results.Q_c_b_a.fValue * Zrelation.fContribution;

                QDotSum += zone.P2Results.Q_c_b_a.fValue * Zrelation.fContribution;
            }

            //klimatisierte Zonen
            foreach (P0ZoneRelation Aczrelation in pCircuit.OperatingData.ZoneRelationColdWaterForAC)
            {
                // Air-conditioned zones are weighted by fQ_V_c_b from their P3 results instead of
                // the P2 annual demand used above.
                P0Zone Aczone = pBuilding.GetZone(Aczrelation.strZoneID);
                if (Aczone == null)
                {
                    break;
                }
                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV(pCircuit.enCircuitType, pCircuit.OperatingData.Configuration.enumSystemType, pCircuit.OperatingData.enumHumidificationRequirement, pCircuit.OperatingData.enumTypeHeatRecovery, Aczone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pCircuit.OperatingData.Configuration.enumColdWaterInlet, pCircuit.OperatingData.Configuration.enumRecooling);
                if (cPLV_AV < -99f)
                {
                    if (this.theAdditionalInterfaces.theEvents != null)
                    {
                        this.theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");
                    }
                    pCircuit.OperatingData.fPLV_AV = 0f;
                }

                //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                temp += cPLV_AV * Aczone.P3Results.fQ_V_c_b.fValue * Aczrelation.fContribution;

                QDotSum += Aczone.P3Results.fQ_V_c_b.fValue * Aczrelation.fContribution;
            }

            // With no weight (no zones, or all demands zero) the result is 0. Example: PLV 0.8
            // weighted 1000 × 1 and PLV 0.6 weighted 500 × 0.5 give (800 + 150) / 1250 = 0.76.
            if (QDotSum > 0)
            {
                temp /= QDotSum;
            }
            else
            {
                temp = 0f;
            }

            //fallunterscheidung
            if (temp <= -99f)
            {
                if (this.theAdditionalInterfaces.theEvents != null)
                {
                    this.theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");
                }
                pCircuit.OperatingData.fPLV_AV = 0f;
            }
            else
            {
                // The average is stored unless it is -99 or below; this is the PLV_AV that
                // CalculateGeneration reads from operating data.
                pCircuit.OperatingData.fPLV_AV = temp;
            }


            // Second pass: the same averaging for f_R_AV, weighted by peak cooling load rather
            // than annual demand.
            temp = 0f;
            QDotSum = 0f;
            //circuits ff_r_AV
            foreach (P0ZoneRelation Zrelation in pCircuit.OperatingData.ZoneRelationColdWater)
            {
                P0Zone zone = pBuilding.GetZone(Zrelation.strZoneID);
                if (zone == null)
                {
                    break;
                }

                // f_R_AV lookups have no per-zone availability check; only the final average is
                // tested against -99.
                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_f_R_AV(pCircuit.enCircuitType, pCircuit.OperatingData.Configuration.enumSystemType, pCircuit.OperatingData.enumHumidificationRequirement, pCircuit.OperatingData.enumTypeHeatRecovery, zone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pCircuit.OperatingData.Configuration.enumColdWaterInlet, pCircuit.OperatingData.Configuration.enumRecooling);

                //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                temp += cPLV_AV * zone.P2Results.Qdot_c_max.fQdot_c_max_res * Zrelation.fContribution;

                QDotSum += zone.P2Results.Qdot_c_max.fQdot_c_max_res * Zrelation.fContribution;
            }

            //klimatisierte Zonen
            foreach (P0ZoneRelation Aczrelation in pCircuit.OperatingData.ZoneRelationColdWaterForAC)
            {
                P0Zone Aczone = pBuilding.GetZone(Aczrelation.strZoneID);
                if (Aczone == null)
                {
                    break;
                }
                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_f_R_AV(pCircuit.enCircuitType, pCircuit.OperatingData.Configuration.enumSystemType, pCircuit.OperatingData.enumHumidificationRequirement, pCircuit.OperatingData.enumTypeHeatRecovery, Aczone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pCircuit.OperatingData.Configuration.enumColdWaterInlet, pCircuit.OperatingData.Configuration.enumRecooling);

                // Air-conditioned zones without P3 results add neither value nor weight.
                if (Aczone.P3Results != null)
                {
                    //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                    temp += cPLV_AV * Aczone.P3Results.fQdot_c_ac_max * Aczrelation.fContribution;

                    QDotSum += Aczone.P3Results.fQdot_c_ac_max * Aczrelation.fContribution;
                }
            }

            if (QDotSum > 0)
            {
                temp /= QDotSum;
            }
            else
            {
                temp = 0f;
            }



            //fallunterscheidung
            if (temp <= -99f)
            {
                if (this.theAdditionalInterfaces.theEvents != null)
                {
                    this.theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "f_R_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");
                }
                pCircuit.OperatingData.ff_R_AV = 0f;
            }
            else
            {
                // The stored f_R_AV scales the monthly recooler electricity in
                // CalculateGeneration.
                pCircuit.OperatingData.ff_R_AV = temp;
            }


        }

        /// <summary>
        /// Same two weighted means as GetGenerationParameterCircuit, but over the unit's own zone
        /// relations and with fixed circuit types: TABWS for cold-water zones and TABL for
        /// air-conditioned zones. The results go to the unit's operating data.
        /// </summary>
        protected internal virtual void GetGenerationParameterUnit(P7ColdGenerationUnit pUnit, float pContribution, DIN18599Building pBuilding)
        {
            float temp = 0f;
            float cPLV_AV = 0f;
            float QDotSum = 0f;

            //units Temperatur
            foreach (P0ZoneRelation Zrelation in pUnit.OperatingData.ZoneRelationColdWater)
            {
                P0Zone zone = pBuilding.GetZone(Zrelation.strZoneID);
                if (zone == null)
                {
                    break;
                }
                // Unlike the circuit version, per-zone PLV_AV lookups are not checked for -99
                // here; only the final average is.
                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV(CircuitType.TABWS, pUnit.OperatingData.Configuration.enumSystemType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, zone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling);


                //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                temp += cPLV_AV * zone.P2Results.Q_c_b_a.fValue * Zrelation.fContribution;

                QDotSum += zone.P2Results.Q_c_b_a.fValue * Zrelation.fContribution;
            }

            //klimatisierte Zonen
            foreach (P0ZoneRelation Aczrelation in pUnit.OperatingData.ZoneRelationColdWaterForAC)
            {
                P0Zone Aczone = pBuilding.GetZone(Aczrelation.strZoneID);
                if (Aczone == null)
                {
                    break;
                }
                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV(CircuitType.TABL, pUnit.OperatingData.Configuration.enumSystemType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, Aczone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling);

                //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                temp += cPLV_AV * Aczone.P3Results.fQ_V_c_b.fValue * Aczrelation.fContribution;

                QDotSum += Aczone.P3Results.fQ_V_c_b.fValue * Aczrelation.fContribution;
            }

            if (QDotSum > 0)
            {
                // Example: a TABWS zone with PLV 0.7 and demand 2000 × 1 plus a TABL zone with PLV
                // 0.9 and demand 1000 × 1 give (1400 + 900) / 3000 ≈ 0.767.
                temp /= QDotSum;
            }
            else
            {
                temp = 0f;
            }

            //fallunterscheidung
            if (temp <= -99f)
            {
                if (this.theAdditionalInterfaces.theEvents != null)
                {
                    this.theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");
                }
                pUnit.OperatingData.fPLV_AV = 0f;
            }
            else
            {
                pUnit.OperatingData.fPLV_AV = temp;
            }


            // Reset before the f_R_AV pass, whose weights are peak loads: Qdot_c_max_res from P2
            // and fQdot_c_ac_max from P3.
            temp = 0f;
            QDotSum = 0f;
            //circuits ff_r_AV
            foreach (P0ZoneRelation Zrelation in pUnit.OperatingData.ZoneRelationColdWater)
            {
                P0Zone zone = pBuilding.GetZone(Zrelation.strZoneID);
                if (zone == null)
                {
                    break;
                }

                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_f_R_AV(CircuitType.TABWS, pUnit.OperatingData.Configuration.enumSystemType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, zone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling);

                //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                temp += cPLV_AV * zone.P2Results.Qdot_c_max.fQdot_c_max_res * Zrelation.fContribution;

                QDotSum += zone.P2Results.Qdot_c_max.fQdot_c_max_res * Zrelation.fContribution;
            }

            //klimatisierte Zonen
            foreach (P0ZoneRelation Aczrelation in pUnit.OperatingData.ZoneRelationColdWaterForAC)
            {
                P0Zone Aczone = pBuilding.GetZone(Aczrelation.strZoneID);
                if (Aczone == null)
                {
                    break;
                }
                cPLV_AV = theAdditionalInterfaces.theP7MethodParameters.Get_f_R_AV(CircuitType.TABL, pUnit.OperatingData.Configuration.enumSystemType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, Aczone.BoundaryCondition.UserProfile.sCharacteristic_Value_Table_for_P7, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling);

                if (Aczone.P3Results != null)
                {
                    //Berechnung der QDotSum für die Zonen die dem Kreis zugeordnet wurden
                    temp += cPLV_AV * Aczone.P3Results.fQdot_c_ac_max * Aczrelation.fContribution;

                    QDotSum += Aczone.P3Results.fQdot_c_ac_max * Aczrelation.fContribution;
                }
            }

            if (QDotSum > 0)
            {
                temp /= QDotSum;
            }
            else
            {
                temp = 0f;
            }



            //fallunterscheidung
            if (temp <= -99f)
            {
                if (this.theAdditionalInterfaces.theEvents != null)
                {
                    this.theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (short)MessageCodesError.P7_ColdVolumetricFlowRateValues_01, "P7_Calculator_Error_0001", "f_R_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");
                }
                pUnit.OperatingData.ff_R_AV = 0f;
            }
            else
            {
                // If every weight is zero the stored f_R_AV is 0, which zeroes the monthly
                // recooler electricity computed in CalculateGeneration.
                pUnit.OperatingData.ff_R_AV = temp;
            }
        }

        #endregion Public Methods
    }
}
