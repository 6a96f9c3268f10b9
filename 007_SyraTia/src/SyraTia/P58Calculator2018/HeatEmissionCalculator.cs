/*
 * Computes, for one heat emission component, its temperature-difference losses, its monthly
 * additional heat demand and its auxiliary energy, for heating circuits and for residential
 * ventilation circuits. CalculateEmission finds the parent circuit's first distribution and resets
 * fDeltaTheta. It fills the parts of fDeltaTheta per emission type from parameter lookups on
 * theAdditionalInterfaces, sums them with AddUp, and scales each month's base demand by that sum
 * over the month's inside-outside temperature difference. A second switch over the same emission
 * type computes auxiliary energy, and hall types also add it to a linked zone's gains. The private
 * helpers supply hall-specific values: lower temperature, radiant correction, R_F choice and
 * clamping of a negative design value.
 */
using System;

using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;

using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using BeldeRen;

namespace SyraTia.P58Calculator2018
{
    partial class HeatEmissionCalculator : DIN18599P58Calculator.P58CalculatorEmission
    {
        /// <summary>
        /// Only hands the interfaces to the base class; its theAdditionalInterfaces supplies every
        /// parameter lookup used below.
        /// </summary>
        protected internal HeatEmissionCalculator(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
        }

        /// <summary>
        /// Writes results into pEmission (fDeltaTheta, OperatingData factors, ResultsEnergy
        /// arrays). It also rewrites some stored emission inputs: room height, the
        /// ventilated-radiator flag, auxiliary powers, R_F and P_C_rv. For halls it adds to the
        /// linked zone's fQ_I_h. Work is done only for Heating and RVSystem circuit types.
        /// </summary>
        protected internal override void CalculateEmission(P58EmissionComponent pEmission, DIN18599Building pBuilding)
        {
            // The casts assume the component is a P5HeatEmissionComponent and its Emission derives
            // from P5EmissionData; otherwise they throw.
            P5HeatEmissionComponent lEmission = (P5HeatEmissionComponent)pEmission;

            // lEmissionData is the same object as pEmission.Emission, so writes through it, such
            // as the defaulted room height, persist on the component.
            P5EmissionData lEmissionData = (P5EmissionData)pEmission.Emission;

            // Stays null when there is no parent ID, when the circuit is missing or not a
            // P58Circuit, or when it has no distributions. Later code then uses neutral hydraulic
            // values. Only the first distribution is ever read.
            P5HeatDistribution lDistribution = null;
            if (pEmission.strParentID != "")
            {
                // search parent of emission = circuit heating
                P58Circuit theCircuit = pBuilding.GetCircuit(pEmission.strParentID) as P58Circuit;

                if (!(theCircuit == null) && theCircuit.Distributions.Count > 0)
                {
                    lDistribution = theCircuit.Distributions[0] as P5HeatDistribution;
                }
            }

            // Clears every DeltaTheta part so values from a previous run do not leak into the
            // AddUp sum; parts not set below keep their reset values.
            lEmission.fDeltaTheta.Reset();

            if (pEmission.enCircuitType == DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.Heating)
            {
                // Water panels get fn 1.1; every other heating emission type gets 1.3.
                if (pEmission.Emission.enumEmissionType == (short)EmissionType.WaterPanel)
                {
                    lEmission.OperatingData.fn = 1.1F;
                }
                else
                {
                    lEmission.OperatingData.fn = 1.3F;
                }

                if (lDistribution != null)
                {
                    // With a distribution, the hydraulic part depends on balance, network type and
                    // radiator count, while ff_hydr depends on balance alone.
                    lEmission.fDeltaTheta.hydr = theAdditionalInterfaces.theP58MethodParameters.Get_fDeltaThetaHydr(lDistribution.enumHydraulicBalance, lDistribution.enumNetworkType, lDistribution.sNumberOfRadiators);
                    lEmission.OperatingData.ff_hydr = theAdditionalInterfaces.theP58MethodParameters.Get_ff_hydr(lDistribution.enumHydraulicBalance);
                }
                else
                {
                    // Without a distribution there is no hydraulic addition and the factor is
                    // neutral.
                    lEmission.fDeltaTheta.hydr = 0.0F;
                    lEmission.OperatingData.ff_hydr = 1.0F;
                }

                // A room height below 0.0001 counts as unset and is replaced by fh_R; the value is
                // written back and also read later by CalculateRadiantPower.
                if (lEmissionData.fRoomHeight < 0.0001F)
                {
                    lEmissionData.fRoomHeight = lEmission.OperatingData.fh_R;
                }

                // calculate DeltaTheta str / rad - this has to stay in sub emission because calculation depends on type
                if (lEmissionData.fRoomHeight >= 4.0F)
                {
                    // Example with the 0.35 fallback and a 6 m room: 10*0.35/16 = 0.21875,
                    // 0.5*6-1.1 = 1.9, giving str ≈ 0.416. Radiator and panel cases overwrite str
                    // below; TABS, electric, air and hall types keep this value.
                    lEmission.fthetaStrich_str = this.GetHallLowerTemperature(lEmission);
                    lEmission.fDeltaTheta.str = 10F * lEmission.fthetaStrich_str / 16F * (0.5F * lEmissionData.fRoomHeight - 1.1F);
                }
                else
                {
                    // Design radiant values below -0.0001 become 0, e.g. -0.5 gives 0; small
                    // negatives such as -0.00005 pass unchanged.
                    lEmission.fDeltaTheta.rad = this.CorrectNegativeValue4(lEmission.fDeltaTheta_rad_Design);
                }


                switch (pEmission.Emission.enumEmissionType)
                {
                    case (short)EmissionType.WaterRadiator:

                        // --------------------------------------------

                        P5HeatEmissionWaterRadiator lWaterRadiator = (P5HeatEmissionWaterRadiator)pEmission.Emission;

                        // Only the first related zone is checked. The flag is set to 1 when that
                        // zone is ventilated but is never set back to 0 here, so an earlier 1
                        // persists.
                        IBPArrayList lZones = pEmission.GetRelatedZone();
                        if (lZones.Count > 0)
                        {
                            P0Zone lHeatedZone = pBuilding.GetZone(((P0ZoneRelation)lZones[0]).strZoneID);
                            if (lHeatedZone != null && lHeatedZone.ResultsParameterZone.IsVentilated)
                            {
                                lWaterRadiator.enumVentilatedRadiator = 1;
                            }
                        }

                        // When not intermittent, im_ctr and im_emt keep their reset values.
                        if (lEmissionData.bIntermittent)
                        {
                            lEmission.fDeltaTheta.im_ctr = 0.0F;
                            lEmission.fDeltaTheta.im_emt = -0.3F;
                        }

                        // Values 0 to 3 map to 0, -0.5, -1.0 and -1.2; any other value leaves
                        // roomaut at its reset value.
                        switch (lWaterRadiator.enumSingleRoomControl)  // table 3.3-9
                        {
                            case 0:
                                lEmission.fDeltaTheta.roomaut = -0.0F;
                                break;
                            case 1:
                                lEmission.fDeltaTheta.roomaut = -0.5F;
                                break;
                            case 2:
                                lEmission.fDeltaTheta.roomaut = -1.0F;
                                break;
                            case 3:
                                lEmission.fDeltaTheta.roomaut = -1.2F;
                                break;
                        }
                        // Mean of ftheta_VA and ftheta_RA minus 20; e.g. 70 and 55 give 62.5 - 20
                        // = 42.5.
                        lEmission.fTemperatureRise = (lEmission.OperatingData.Configuration.ftheta_VA + lEmission.OperatingData.Configuration.ftheta_RA) / 2.0F - 20.0F;

                        // Needs a distribution with a single-pipe network and the radiator flagged
                        // as not renewed; the result feeds only the str_1 lookup.
                        bool bSpecialCaseSinglePipe = lDistribution != null && lDistribution.enNetworkType == DIN18599DataModel.DIN18599Enumerations.P58Enums.HdNetworkType.Singlepipe && lWaterRadiator.bSinglePipeIsNotRenewed;

                        lEmission.fDeltaTheta.ctr_1 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_ctr_radiator(1, lWaterRadiator.enumControlType);
                        lEmission.fDeltaTheta.ctr_2 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_ctr_radiator(2, lWaterRadiator.enumControlType);
                        // adapted to certified, through changed naming of 1 and 2, meanings are still the same
                        lEmission.fDeltaTheta.ctr = lWaterRadiator.bCertifiedProduct ? lEmission.fDeltaTheta.ctr_2 : lEmission.fDeltaTheta.ctr_1;

                        lEmission.fDeltaTheta.str_1 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_str1_Radiator(lEmission.fTemperatureRise, bSpecialCaseSinglePipe, lWaterRadiator.enumVentilatedRadiator);
                        lEmission.fDeltaTheta.str_2 = theAdditionalInterfaces.theP58MethodParameters.Get_eta_L2_Radiator(lWaterRadiator.enumPositionCircuit);

                        // Averages the two lookups and replaces the hall stratification value set
                        // above; e.g. str_1 0.8 and str_2 0.4 give 0.6.
                        lEmission.fDeltaTheta.str = (lEmission.fDeltaTheta.str_1 + lEmission.fDeltaTheta.str_2) / 2.0F;

                        break;
                    case (short)EmissionType.WaterPanel:

                        // ------------------------------------------

                        P5HeatEmissionWaterPanel lWaterPanel = (P5HeatEmissionWaterPanel)pEmission.Emission;

                        // Panels use -0.2 for im_emt where radiators use -0.3.
                        if (lEmissionData.bIntermittent)
                        {
                            lEmission.fDeltaTheta.im_ctr = 0.0F;
                            lEmission.fDeltaTheta.im_emt = -0.2F;
                        }

                        // Same mapping of control values to roomaut as for radiators; unmatched
                        // values keep the reset value.
                        switch (lWaterPanel.enumSingleRoomControl)  // table 3.3-15
                        {
                            case 0:
                                lEmission.fDeltaTheta.roomaut = -0.0F;
                                break;
                            case 1:
                                lEmission.fDeltaTheta.roomaut = -0.5F;
                                break;
                            case 2:
                                lEmission.fDeltaTheta.roomaut = -1.0F;
                                break;
                            case 3:
                                lEmission.fDeltaTheta.roomaut = -1.2F;
                                break;
                        }

                        lEmission.fDeltaTheta.ctr_1 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_ctr_Panel(1, lWaterPanel.enumMediumType, lWaterPanel.enumControlType);
                        lEmission.fDeltaTheta.ctr_2 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_ctr_Panel(2, lWaterPanel.enumMediumType, lWaterPanel.enumControlType);

                        // adapted to certified, through changed naming of 1 and 2, meanings are still the same
                        lEmission.fDeltaTheta.ctr = lWaterPanel.bCertifiedProduct ? lEmission.fDeltaTheta.ctr_2 : lEmission.fDeltaTheta.ctr_1;

                        // Replaces any str computed above for tall rooms.
                        lEmission.fDeltaTheta.str = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_str_Panel(lWaterPanel.enumConstructionSystem);

                        lEmission.fDeltaTheta.emb_1 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_emb_1_Panel(lWaterPanel.enumConstructionSystem);
                        lEmission.fDeltaTheta.emb_2 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_emb_2_Panel(lWaterPanel.enumInsulationLevel);
                        // emb is the mean of the construction-system and insulation-level lookups.
                        lEmission.fDeltaTheta.emb = (lEmission.fDeltaTheta.emb_1 + lEmission.fDeltaTheta.emb_2) / 2.0F;

                        break;
                    case (short)EmissionType.Tabs:

                        // --------------------------------

                        P5HeatEmissionTABS lTabs = (P5HeatEmissionTABS)pEmission.Emission;                        
                         // TABS sets only eta; all other parts keep their reset or earlier values.
                         lEmission.fDeltaTheta.eta = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_TABS(lTabs.enumControlType);
                        break;
                    case (short)EmissionType.ElectricHeating:

                        // ---------------------------------

                        if (lEmissionData.bIntermittent)
                        {
                            // Electric heating uses the single im part rather than im_ctr and
                            // im_emt.
                            lEmission.fDeltaTheta.im = -0.3F;
                        }

                        P5HeatEmissionElectric lElectricHeating = (P5HeatEmissionElectric)pEmission.Emission;

                        // eta comes from circuit position, electric type and control type.
                        lEmission.fDeltaTheta.eta = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_ElectricHeating(lElectricHeating.enumPositionCircuit, lElectricHeating.enumElectricType, lElectricHeating.enumControlType);
                        
                         break;
                    case (short)EmissionType.AirHeating:

                        // ------------------------------

                        P5HeatEmissionAir lAirHeating = (P5HeatEmissionAir)pEmission.Emission;

                        // eta comes from heater type, control variable and performance.
                        lEmission.fDeltaTheta.eta = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_Air(lAirHeating.enumHeaterType, lAirHeating.enumControlVariable, lAirHeating.enumPerformance);

                        break;
                    case (short)EmissionType.Hall:

                        // -------------------------

                        P5HeatEmissionHall lHallHeating = (P5HeatEmissionHall)pEmission.Emission;
                        // emb for halls comes from EmbeddedHallTemperature.
                        lEmission.fDeltaTheta.emb = this.EmbeddedHallTemperature(lEmission);

                        lEmission.fDeltaTheta.ctr_1 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_ctr_Hall(1, lHallHeating.enumControlType);
                        lEmission.fDeltaTheta.ctr_2 = theAdditionalInterfaces.theP58MethodParameters.Get_DeltaTheta_ctr_Hall(2, lHallHeating.enumControlType);
                        // Certified hall products take variant 2, others variant 1.
                        lEmission.fDeltaTheta.ctr = lHallHeating.bCertifiedProduct ? lEmission.fDeltaTheta.ctr_2 : lEmission.fDeltaTheta.ctr_1;

                        // calculated only if the room height is >= 4 meters because smaller ones are done in the other branch
                        if (lEmissionData.fRoomHeight >= 4.0F && lHallHeating is P5HeatEmissionHallRadiantHeating
                            && ((P5HeatEmissionHallRadiantHeating)lHallHeating).enumRadiantType != (short)HallRadiantHeatingType.Notype
                            && ((P5HeatEmissionHallRadiantHeating)lHallHeating).enumRadiantType != (short)HallRadiantHeatingType.CeilingHeatingActive)
                        {
                            // Only radiant halls at least 4 m high with a radiant type other than
                            // Notype or CeilingHeatingActive get a rad value. Other halls keep the
                            // reset value, because the tall-room path skipped the design value.
                            lEmission.fDeltaTheta.rad = this.CalculateRadiantPower(lEmission, pBuilding);
                        }
                        break;

                     case (short)EmissionType.None:
                        // Discards the str or rad set before the switch, so a None emission sums
                        // only reset values.
                        lEmission.fDeltaTheta.Reset();  // because of type none there is no temperature difference
                        break;
                }

                // A positive design control value overrides the looked-up ctr; zero or negative
                // keeps the lookup.
                if (pEmission.Emission is P5EmissionData && ((P5EmissionData)pEmission.Emission).fDeltaTheta_ctr_design > 0.0F)
                {
                    lEmission.fDeltaTheta.ctr = ((P5EmissionData)pEmission.Emission).fDeltaTheta_ctr_design;

                }
                // Combines the parts into fValue; it must follow every part assignment and precede
                // the monthly loop that reads fValue.
                lEmission.fDeltaTheta.AddUp();



                for (short i = 0; i < 12; i++)
                {
                    // Example: fValue 1.2, θi 20, θe 4 gives 0.075, so Q_x is 7.5 % of Q_h_b. If
                    // the temperatures are equal, a positive fValue gives infinity, clamped to 1.
                    // A zero fValue gives NaN, which fails the > 0 test and becomes 0, as does a
                    // negative ratio.
                    float fFaktor = lEmission.fDeltaTheta.fValue / (lEmission.OperatingData.Monthly[i].ftheta_i - lEmission.OperatingData.Monthly[i].ftheta_e);
                    if (fFaktor > 1.0F)
                    {
                        fFaktor = 1.0F;
                    }
                    if (!(fFaktor > 0.0F))
                    {
                        fFaktor = 0.0F;
                    }
                    pEmission.ResultsEnergy.fQ_x[i] = lEmission.OperatingData.Monthly[i].fQ_h_b * fFaktor;


                    // Zeroed for every month here; only the hall case below fills it again.
                    pEmission.ResultsEnergy.fQ_I_x[i] = 0.0F;
                }

                                
                int[] DaysPerMonth = new int[12];
                // The returned array replaces the one allocated on the line above.
                DaysPerMonth = Utilities.GetDaysPerMonth();

                // heat is lost/provided (auxilliary), nothing to add to the zone

                switch (pEmission.Emission.enumEmissionType)
                {
                    // These types write no auxiliary energy here, so fQ_x_aux keeps whatever it
                    // already held.
                    case (short)EmissionType.WaterPipeInCeiling: // calculation already done with calculator Emissionen
                    case (short)EmissionType.WaterPipeInWall:
                    case (short)EmissionType.WaterPipeInBase:
                    case (short)EmissionType.None:
                        break;

                    case (short)EmissionType.WaterRadiator:
                    case (short)EmissionType.WaterPanel:
                    case (short)EmissionType.ElectricHeating:
                    case (short)EmissionType.AirHeating:

                        // Emission objects of these four types must derive from
                        // P5HeatEmissionAuxiliary or the cast throws.
                        P5HeatEmissionAuxiliary lHeatAux = (P5HeatEmissionAuxiliary)pEmission.Emission;

                        // The three results are written back over the stored powers, so the
                        // emission's inputs hold the replaced values after a run.
                        lHeatAux.fP_C = this.Standard_P_C(lHeatAux.bP_C_Standard, lHeatAux.fP_C, lHeatAux.enumActuatorType);
                        
                        lHeatAux.fP_V = this.Standard_P_V(lHeatAux.bP_V_Standard, lHeatAux.fP_V, lHeatAux.enumFanSystemType);

                        lHeatAux.fP_P = this.Standard_P_P(lHeatAux.bP_P_Standard, lHeatAux.fP_P, lHeatAux.fQdot_LH);

                        for (short i = 0; i < 12; i++)
                        {
                            // fQ_C (monatliche ControlEnergy, Einheit kWh) wird
                            // unabhängig von TGA-Systemen und Stellmotortyps konstant berechnet.
                            if (lHeatAux.enumActuatorType == (short)ActuatorType.Raumthermostat)
                            {
                                // Example: 0.5 × 10 units × 31 days × 24 / 1000 = 3.72. Room
                                // thermostats count sNumUnits; every other actuator type counts
                                // sNumControls.
                                lHeatAux.fQ_C[i] = lHeatAux.fP_C * lHeatAux.sNumUnits * DaysPerMonth[i] * 24.0F / 1000;
                            }
                            else
                            {
                                lHeatAux.fQ_C[i] = lHeatAux.fP_C * lHeatAux.sNumControls * DaysPerMonth[i] * 24.0F / 1000;
                            }

                            //Ventilatoren-/Pump-Energiebedarf
                            lHeatAux.fQ_VP[i] = (lHeatAux.fP_V * lHeatAux.sNumFans + lHeatAux.fP_P * lHeatAux.sNumPumps) * lEmission.OperatingData.Monthly[i].ft_h_rL / 1000;

                            //month control energy + fan/pump energy (end result)
                            pEmission.ResultsEnergy.fQ_x_aux[i] = lHeatAux.fQ_C[i] + lHeatAux.fQ_VP[i];
                        }
                        break;

                    case (short)EmissionType.Hall:
                        P5HeatEmissionHall lHallHeat = (P5HeatEmissionHall)pEmission.Emission;
                        // Non-floor halls take the aux factor from the decentral lookup when
                        // heated directly, else from the central lookup, and multiply it into each
                        // month's base demand. Floor heating gets factor 0 and zero energy in all
                        // months.
                        if (lHallHeat.enumHallEmissionTypeDetailed != (short)HallHeatingType.FloorHeating)
                        {
                            if (lHallHeat.bHeatingDirect)
                            {
                                lHallHeat.ff_h_ce_aux = theAdditionalInterfaces.theP58MethodParameters.Get_f_h_ce_aux_Decentral(lHallHeat.ff_h_ce_aux_design, lHallHeat.enumHallEmissionTypeDetailed);
                                for (short i = 0; i < 12; i++)
                                {
                                    pEmission.ResultsEnergy.fQ_x_aux[i] = lEmission.OperatingData.Monthly[i].fQ_h_b * lHallHeat.ff_h_ce_aux;
                                }
                            }
                            else
                            {
                                lHallHeat.ff_h_ce_aux = theAdditionalInterfaces.theP58MethodParameters.Get_f_h_ce_aux_Central(lHallHeat.ff_h_ce_aux_design, lHallHeat.enumHallEmissionTypeDetailed);
                                for (short i = 0; i < 12; i++)
                                {
                                    pEmission.ResultsEnergy.fQ_x_aux[i] = lEmission.OperatingData.Monthly[i].fQ_h_b * lHallHeat.ff_h_ce_aux;
                                }
                            }
                        }
                        else
                        {
                            lHallHeat.ff_h_ce_aux = 0.0F;
                            pEmission.ResultsEnergy.fQ_x_aux.SetConstantValues(0.0F);
                        }

                        // fQ_I_x is the auxilliary energy that is given to the zone (parallel calculation of results)

                        P0Zone lHeatedZone21 = pBuilding.GetZone(pEmission.strIDLink);
                        if (lHeatedZone21 != null)
                        {
                            for (short i = 0; i < 12; i++)
                            {
                                pEmission.ResultsEnergy.fQ_I_x[i] = pEmission.ResultsEnergy.fQ_x_aux[i];
                                // Adds rather than assigns, so each call accumulates into the
                                // zone's monthly fQ_I_h.
                                lHeatedZone21.P5ResultsHeating.Monthly[i].fQ_I_h += pEmission.ResultsEnergy.fQ_I_x[i];
                            }
                        }
                        break;
                    
                     case (short)EmissionType.Tabs:
                        // TABS only zeros and sums its aux power; fQ_x_aux is not written here.
                        lEmission.fP_h_ce_aux.SetConstantValues(0.0F);
                        lEmission.fP_h_ce_aux.AddUp();
                        break;
                }

            }

            if (pEmission.enCircuitType == DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.RVSystem) // Residential ventilation
            {
                P6HeatAirEmission lEmissionRV = (P6HeatAirEmission)pEmission.Emission;
            
                // Averages the supply air temperature before its fValue is passed to
                // GetDeltaTheta_RV below.
                lEmission.OperatingData.RVConfiguration.ftheta_L_m_Zuluft.AddUpAverage();

                // Operation of less than 24 hours a day adds 0.3 as im; full-day operation adds
                // nothing.
                if (lEmission.OperatingData.ft_x_op_d < 24.0F) 
                {
                    lEmission.fDeltaTheta.im = 0.3F;
                }
                else
                {
                    lEmission.fDeltaTheta.im = 0.0F;
                }

                // Overwrites the stored control power with the parameter value on every run.
                lEmissionRV.fP_C_rv = theAdditionalInterfaces.theP6MethodParameters.Get_P_C_rv();

                lEmission.fDeltaTheta.ctr = theAdditionalInterfaces.theP6MethodParameters.GetDeltaTheta_RV(lEmissionRV.enumControlType, lEmissionRV.enumAirVent, lEmission.OperatingData.RVConfiguration.ftheta_L_m_Zuluft.fValue, lEmission.OperatingData.ftheta_i);

              

                // Only im and ctr are set in this branch; every other part keeps its value from
                // the reset at the start.
                lEmission.fDeltaTheta.AddUp();

                for (short i = 0; i < 12; i++)
                {
                    
                    if (lEmission.OperatingData.RVConfiguration.bReheating == true)
                    {
                        // Example: Q_rv_b 100, fValue 0.5, θi 20, θe 5 gives 100 × 0.5 / 15 ≈
                        // 3.33. The ratio is used as is, without the 0 to 1 limits of the heating
                        // branch. Temperatures within 0.0001 of each other give 0 instead of a
                        // division.
                        if (Math.Abs(lEmission.OperatingData.Monthly[i].ftheta_i - lEmission.OperatingData.Monthly[i].ftheta_e) > 0.0001F)
                        {
                            pEmission.ResultsEnergy.fQ_x[i] = lEmission.OperatingData.Monthly[i].fQ_rv_b * lEmission.fDeltaTheta.fValue / (lEmission.OperatingData.Monthly[i].ftheta_i - lEmission.OperatingData.Monthly[i].ftheta_e);
                        }
                        else
                        {
                            pEmission.ResultsEnergy.fQ_x[i] = 0.0F;
                        }
                    }
                    else
                    {
                        pEmission.ResultsEnergy.fQ_x[i] = 0.0F;
                    }

                    pEmission.ResultsEnergy.fQ_I_x[i] = 0.0F;

                    if (lEmissionRV.bCalculateAuxiliaryEnergy)
                    {
                        // Example: 2 controls × 1.5 × 30 × 24 / 1000 = 2.16. The monthly and daily
                        // mechanical operating values are both multiplied in.
                        pEmission.ResultsEnergy.fQ_x_aux[i] = lEmissionRV.sNumControls * lEmissionRV.fP_C_rv * lEmission.OperatingData.Monthly[i].ft_rv_mech_mth * lEmission.OperatingData.ft_rv_mech_day / 1000;
                    }
                    else
                    {
                        pEmission.ResultsEnergy.fQ_x_aux[i] = 0.0f;
                    }
                                      
                }
            }
        }
      
      #region other logic

      #region radiation
 
    


    #region Ceiling radiation

        /// <summary>
        /// Computes specific peak load q = Qdot_x_max*1000/A_NGF, then 10*(0.36/(R_F+0.2) +
        /// 0.354*(70/q)^0.12*(10/h)^0.15 - 0.9). Example: R_F 0.5, q 70, h 10 gives 0.514 + 0.354 -
        /// 0.9 = -0.032, times 10 ≈ -0.32. A zero A_NGF gives infinite q. The room height read here
        /// is the one already defaulted in CalculateEmission.
        /// </summary>
        private float CalculateRadiantPower(P5HeatEmissionComponent lEmission, DIN18599Building lBuilding)
        {
            
            P5HeatEmissionHallRadiantHeating lEmissionRadiator = (P5HeatEmissionHallRadiantHeating)lEmission.Emission;

            // Raumhöhe der Zone
            float fRoomHeight = lEmissionRadiator.fRoomHeight; 

            // The chosen R_F is written back to the emission object, replacing the entered value
            // when the standard flag is set.
            lEmissionRadiator.fR_F = this.Get_R_F(lEmissionRadiator.bR_F_Standard, lEmissionRadiator.fR_F, lEmissionRadiator.enumRadiantType);

            // IstZustand, DIN V18599-5, Absatz 5.3.2
            float f_Qpq_x_max = lEmission.OperatingData.fQdot_x_max * 1000 / lEmission.OperatingData.fA_NGF;

            return 10 * (0.36F / (lEmissionRadiator.fR_F + 0.2F) + 0.354F * (float)Math.Pow(70 / f_Qpq_x_max, 0.12F) * (float)Math.Pow(10 / fRoomHeight, 0.15F) - 0.9F);

        }

        #endregion

        /// <summary>
        /// With the standard flag set, returns the looked-up value for the radiant type and ignores
        /// fR_F; otherwise returns fR_F unchanged.
        /// </summary>
        private float Get_R_F(bool bStandardCalculation, float fR_F, short enRadiantType)
        {
            if (bStandardCalculation == true)
            {
                return theAdditionalInterfaces.theP58MethodParameters.Get_R_F(enRadiantType);
            }
            else
            {
               return fR_F;
            }
        }




 #endregion      

        /// <summary>
        /// Radiant halls use a lookup by radiant and ceiling radiation type. Warm-air halls use one
        /// by air emission type, blow-off temperature and outlet position. Floor heating gives 0.1
        /// and any other emission gives 0.35. The checks run in this order, so the first matching
        /// type wins.
        /// </summary>
        public float GetHallLowerTemperature(P5HeatEmissionComponent lEmission)
        {
            if (lEmission.Emission is P5HeatEmissionHallRadiantHeating)
            {
                return theAdditionalInterfaces.theP58MethodParameters.Get_Theta_L_HallHeating_Radiation(((P5HeatEmissionHallRadiantHeating)lEmission.Emission).enumRadiantType, ((P5HeatEmissionHall)((P5HeatEmissionHallRadiantHeating)lEmission.Emission)).enumCeilingRadiationEmissionType);
            }
            else if (lEmission.Emission is P5HeatEmissionHallWarmAirHeating)
            {
                return theAdditionalInterfaces.theP58MethodParameters.Get_Theta_L_HallHeating_WarmAir(((P5HeatEmissionHall)((P5HeatEmissionHallWarmAirHeating)lEmission.Emission)).enumHeatAirEmissionType, ((P5HeatEmissionHall)((P5HeatEmissionHallWarmAirHeating)lEmission.Emission)).enumBlowOffTemperature, ((P5HeatEmissionHallWarmAirHeating)lEmission.Emission).enumPositionAirOutlet);
            }
            else if (lEmission.Emission is P5HeatEmissionHallFloorHeating)
            {
                return 0.1f;
            }
            else
            {
                return 0.35f;
            }
        }

        /// <summary>
        /// Only values below -0.0001 are raised to 0; anything at or above that, including tiny
        /// negatives, is returned unchanged.
        /// </summary>
        private float CorrectNegativeValue4(float fInput)
        {
 
         if (fInput < -0.0001F) 
         {
                return 0.0F;
         }
         else
         {
                return fInput;
         }
            
        }


    #endregion
    }
}
