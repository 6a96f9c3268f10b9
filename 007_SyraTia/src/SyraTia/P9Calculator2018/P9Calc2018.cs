/*
 * Computes monthly renewable electricity yields for PV and wind generators, and the split, fuel
 * use, electricity and primary-energy/CO2 factors of combined heat and power generators, by
 * overriding the P9Calculator hooks. CalculateRenewableUnit resets the building's renewable
 * results and runs CalculatePV or CalculateWind for each generator, summing their monthly
 * ResultsEnergy. It then adds the monthly Q_f_prod_CHP already stored on CHP generators in the
 * heating and DHW units, and copies the totals into the building's final energy.
 * CalculateCombinedHeatPowerGeneration turns a unit's operating data into annual and monthly CHP
 * and peak-generator values. For the PauschalerGehalt type it hands the annual part to
 * CHPwithStandardInputData.
 */
using System;
using System.Linq;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P9Renewable;
using static DIN18599DataModel.DIN18599Enumerations.GeneralEnums;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using static DIN18599DataModel.DIN18599Enumerations.P0Enums;
using static DIN18599DataModel.DIN18599Enumerations.P7Enums;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.DIN18599Utilities;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;
using DIN18599P9Calculator;

namespace SyraTia.P9Calculator2018
{
    /// <summary>
    /// Calculator for the 2018 rule set; every override below writes its results back onto the
    /// generator or building objects passed in rather than returning them.
    /// </summary>
    public class P9Calc2018 : P9Calculator
    {
        /// <summary>
        /// The interfaces object goes to the base class; the methods below reach method-parameter
        /// tables and the event sink through theAdditionalInterfaces.
        /// </summary>
        protected internal P9Calc2018(AdditionalInterfaces fk)
            : base(fk)
        { }

        protected internal override void CalculateRenewableUnit(DIN18599Building pBuilding)
        {
            // The loops below only add with +=, so the renewable results must be cleared first or
            // a repeated run would count every yield twice.
            pBuilding.UnitRenewable.ResultsEnergy.Reset();
            // Generators that are neither PV nor wind contribute nothing here.
            foreach (P9RenewableGenerator Gen in pBuilding.UnitRenewable.Generators)
            {
                if (Gen is P9RenewableGeneratorPV)
                {
                    CalculatePV(Gen as P9RenewableGeneratorPV, pBuilding.ResultsParameterBuilding.ClimaticZone);
                    // CalculatePV leaves the generator's monthly production in ResultsEnergy,
                    // which is summed here month by month.
                    for (int i = 0; i < 12; i++) { pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_PV[i] += Gen.ResultsEnergy.fValues[i]; }
                }
                else if (Gen is P9RenewableGeneratorWind)
                {
                    CalculateWind(Gen as P9RenewableGeneratorWind, pBuilding.ResultsParameterBuilding.ClimaticZone);
                    for (int i = 0; i < 12; i++) { pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_WEA[i] += Gen.ResultsEnergy.fValues[i]; }
                }
            }

            // CHP electricity is added only when the generator is flagged for crediting and
            // ResultsGEG20 is null, the same condition CalculateCombinedHeatPowerGeneration uses
            // before it fills Q_f_prod_CHP with non-zero values.
            foreach (P5HeatGenerationUnit HeatUnit in pBuilding.UnitHeating.Values)
            {
                // The explicit cast throws InvalidCastException if a heating unit is not a
                // P58GenerationUnit.
                foreach (P58HeatGeneratorComponent pGenerator in ((P58GenerationUnit)HeatUnit).Generators)
                {
                    if (pGenerator is P9CombinedHeatPowerGeneration)
                    {

                        P9CombinedHeatPowerGeneration pGenCHP = pGenerator as P9CombinedHeatPowerGeneration;
                        if (pGenCHP.bAccountElectricalEnergyCHPInP1)
                            if (pBuilding.ResultsGEG20 == null)
                            {
                                for (int i = 0; i < 12; i++) { pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_CHP[i] += pGenCHP.Q_f_prod_CHP[i]; }
                            }
                    }
                }
            }

            // DHW units are scanned the same way, so CHP generators in either kind of unit feed
            // the same Q_f_prod_CHP sum.
            foreach (P8DHWGenerationUnit DHWUnit in pBuilding.UnitDHW.Values)
            {
                foreach (P58HeatGeneratorComponent pGenerator in ((P58GenerationUnit)DHWUnit).Generators)
                {
                    if (pGenerator is P9CombinedHeatPowerGeneration)
                    {

                        P9CombinedHeatPowerGeneration pGenCHP = pGenerator as P9CombinedHeatPowerGeneration;
                        if (pGenCHP.bAccountElectricalEnergyCHPInP1)
                            if (pBuilding.ResultsGEG20 == null)
                            {
                                for (int i = 0; i < 12; i++) { pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_CHP[i] += pGenCHP.Q_f_prod_CHP[i]; }
                            }
                    }
                }
            }
            // Runs after PV, wind and CHP contributions are all in, so the Q_f_prod series copied
            // below is read only after this call.
            pBuilding.UnitRenewable.AddUp();
            // The steps after this one (the GEG's PV allocation, the BEG confirmation) read the
            // yield in the building's final energy.
            var lProduced = pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod;
            // Each of the four monthly series is copied separately into the final-energy object.
            lProduced.ImportP0MonthlyValue(pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod);
            lProduced.Q_f_prod_PV.ImportP0MonthlyValue(pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_PV);
            lProduced.Q_f_prod_WEA.ImportP0MonthlyValue(pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_WEA);
            lProduced.Q_f_prod_CHP.ImportP0MonthlyValue(pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_CHP);

        }

        /// <summary>
        /// Fills the generator's annual values first, then spreads them over months in proportion
        /// to the unit's monthly heat and DHW output. pOP must be P5OperatingData for Heating and
        /// P8OperatingData for DHW, or the casts throw. For the PauschalerGehalt type the annual
        /// values come from CHPwithStandardInputData; other types use the beta and C route in the
        /// else branch below.
        /// </summary>
        protected internal override void CalculateCombinedHeatPowerGeneration(P9CombinedHeatPowerGeneration pGenerator, P58OperatingData pOP,
            DIN18599Building pBuilding, HeatingDHW pType, P58GenerationUnit pUnit)
        {
            P5OperatingData OPHeating; P8OperatingData OPDHW;
            P0MonthlyValue OPQHeatServ = new P0MonthlyValue(); P0MonthlyValue OPQDHWServ = new P0MonthlyValue();
            float yearlyOPQHeatServ = 0, yearlyOPQServ = 0, gamma_HU = 0;
            float[] BWErgAnteile = new float[12];
         
            // With ResultsGEG20 present, crediting is switched off. The electricity then lowers
            // the generator's ff_p and fCO2 instead of being counted as production.
            bool bAccountElectricalEnergyCHP = pGenerator.bAccountElectricalEnergyCHPInP1;
            if (pBuilding.ResultsGEG20 != null) bAccountElectricalEnergyCHP = false;

            // Falls back to the building's heating energy source when the generator names none.
            // ff_HsHi later scales efficiencies, for example the table value divided by it and
            // factorQH multiplied by it.
            P1EnergySource EnergySourceLevel1b=pBuilding.GetEnergySourceOrDefault(pGenerator.strEnergySource,pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
            pGenerator.ff_HsHi = EnergySourceLevel1b.ff_HS_HI;

            if (pType == HeatingDHW.Heating)
            {
                OPHeating = (P5OperatingData)pOP;
                OPHeating.AddUpMonth();
                // Marks the heating operating data as served by a CHP unit.
                OPHeating.Configuration.bCHP = true;

                for (short i = 0; i < 12; i++)
                {
                    OPQHeatServ[i] = OPHeating.Monthly[i].fQ_x_outg;
                }

                yearlyOPQHeatServ = OPHeating.ft_h_rL;
                // A linked DHW unit makes this generator serve both demands, so DHW monthly output
                // is gathered into OPQDHWServ alongside heating.
                if (pGenerator.LinkedDHWUnit != null)
                {
                    pGenerator.bCombinedHeatingDHW = true;
                    P8OperatingData OP = pGenerator.LinkedDHWUnit.OperatingData;
                    OP.AddUpMonth();
                    OP.bCHP = true;

                    for (short i = 0; i < 12; i++)
                    {
                        OPQDHWServ[i] = OP.Monthly[i].fQ_w_outg;
                    }
                    yearlyOPQHeatServ += (OP.ft_nutz_d - OP.fd_h_rB) * OP.ft_nutz_d;  //Effizienzzuschlag für Wasserabgabe

                }
                // gamma_HU is passed to CHPwithStandardInputData as fGamma_HU, where it is used as
                // a number of days (365 minus it, and times 24 hours).
                gamma_HU = OPHeating.fd_h_rB;
            }
            else if (pType == HeatingDHW.DHW)
            {
                // DHW-only branch: OPQHeatServ stays all zero, so every monthly result below lands
                // in the DHW columns.
                OPDHW = (P8OperatingData)pOP;
                OPDHW.AddUpMonth();
                OPDHW.bCHP = true;

                for (short i = 0; i < 12; i++)
                {
                    OPQDHWServ[i] = OPDHW.Monthly[i].fQ_w_outg;
                }

                yearlyOPQHeatServ += (OPDHW.ft_nutz_d - OPDHW.fd_h_rB) * OPDHW.ft_nutz_d;  //Effizienzzuschlag für Wasserabgabe
                gamma_HU = OPDHW.fd_h_rB;

            }

            // AddUp fills fValue, the annual sums read on the next line.
            OPQHeatServ.AddUp(); OPQDHWServ.AddUp();

            yearlyOPQServ = OPQHeatServ.fValue + OPQDHWServ.fValue;
            // With no annual output the shares stay zero and the monthly distribution at the end
            // of the method is skipped.
            if (yearlyOPQServ > 0)
            {
                for (short i = 0; i < 12; i++)
                {
                    // The twelve shares sum to 1; for example a month with 3000 of 12000 kWh gets
                    // 0.25.
                    BWErgAnteile[i] = (OPQHeatServ[i] + OPQDHWServ[i]) / yearlyOPQServ;
                }
            }

      
            // A design value below 0.0001 counts as not given, and the distribution efficiency is
            // derived from network losses. For example 20000 kWh output and fQ_Netz_a 5000 give
            // 20000 / 25000 = 0.8.
            if (pGenerator.feta_HN_design < 0.0001f) { pGenerator.feta_HN = yearlyOPQServ / (yearlyOPQServ + pGenerator.fQ_Netz_a); } //mit bekannten Verteilung feta_hn erhöhen
            else { pGenerator.feta_HN = pGenerator.feta_HN_design; }
            // Grosses the demand up to the generator side; with the numbers above yearlyOPQServ
            // becomes 25000.
            yearlyOPQServ /= pGenerator.feta_HN;

            // Three routes: standard-content data, Stirlingmotor_EG with standard or given beta
            // and C, and the remaining micro-CHP types (Stirling regression or table values).
            if (pGenerator.enumCHPType == CHPType.PauschalerGehalt)
            {
                CHPwithStandardInputData(pGenerator, pBuilding, OPQDHWServ, yearlyOPQServ, gamma_HU, bAccountElectricalEnergyCHP);
            }
            else
            {
                if (pGenerator.enumCHPType == CHPType.Stirlingmotor_EG)
                {
                    // beta and C keep the input values unless their standard flags are set.
                    pGenerator.fbeta = Standard_beta_CombinedHeatPowerGeneration(pGenerator.bbeta_Standard, pGenerator.fbeta);
                    pGenerator.fC = Standard_C_CombinedHeatPowerGeneration_2018(pGenerator.bC_Standard, pGenerator.fC, pGenerator.fP_el_CHP);

                    // When the loading level is to be computed, beta follows from the fuel input
                    // and is capped at 1.
                    if (pGenerator.bCalculateLoadingLevelCHP && ((1.0f - pGenerator.fC) * yearlyOPQServ > 0.0f)) //pbeta Anteil KWK-Deckung
                    {
                        pGenerator.fbeta = pGenerator.feta_CHP * pGenerator.fQ_h_f_CHP_a * yearlyOPQHeatServ / ((1.0f + pGenerator.fC) * yearlyOPQServ);
                        if (pGenerator.fbeta > 1)
                            pGenerator.fbeta = 1;
                    }
                }
                else
                {
                    //MicroCHP
                    if (pGenerator.fV_PS< 0.3f && theAdditionalInterfaces.theEvents != null)
                    {
                        // Plausibility errors are only reported through the event sink; the
                        // calculation continues with the given values either way.
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError, "P58_Calculator_Error_0035", "VPS", true);
                    }

                    if (pGenerator.fP_th_CHP > 20 && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError, "P58_Calculator_Error_0035", "Pth,CHP", true);
                    }


                    //MicroCHP
                    if (pGenerator.enumCHPType == CHPType.Stirlingmotor)
                    {

                        // Stirling regression checks annual output against 4000–50000, DHW (if
                        // any) against 1000–10000, V_PS against 0.3–3 and P_th against 2–20,
                        // reporting only.
                        if (yearlyOPQServ > 50000 || yearlyOPQServ < 4000)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError, "P58_Calculator_Error_0034", "Qoutg,a", true);
                            }
                        }

                        if (OPQDHWServ.fValue > 0)
                        {
                            if (OPQDHWServ.fValue > 10000 || OPQDHWServ.fValue < 1000)
                            {
                                if (theAdditionalInterfaces.theEvents != null)
                                {
                                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError, "P58_Calculator_Error_0034", "Qw,outg,a", true);
                                }
                            }
                        }
                        if (pGenerator.fV_PS > 3f || pGenerator.fV_PS < 0.3f)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError, "P58_Calculator_Error_0034", "VPS", true);
                            }
                        }
                        if (pGenerator.fP_th_CHP > 20 || pGenerator.fP_th_CHP < 2f)
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError, "P58_Calculator_Error_0034", "Pth,CHP", true);
                            }
                        }
                        // The regression works in units of 1e4 for the annual amounts.
                        float logEt = 0.14f * yearlyOPQServ / 1.0e4f - 0.45f * yearlyOPQServ / 1.0e4f * yearlyOPQServ / 1.0e4f / pGenerator.fP_th_CHP;
                        // With zero DHW output the float division yields negative infinity, Exp of
                        // it is 0, and Fnb on the next line is 0, so the DHW term drops out of
                        // beta.
                        float logEd = -0.15f / (pGenerator.fV_PS * yearlyOPQServ / 1.0e4f * OPQDHWServ.fValue / 1.0e4f);
                        float Fnb = (float)Math.Pow(OPQDHWServ.fValue / 1.0e4f / 1.25f, 7.39f / pGenerator.fP_th_CHP);
                        float energieindex = 0.22f * pGenerator.fP_th_CHP * (float)Math.Pow(OPQDHWServ.fValue / 1.25f / 1.0e4f, (0.02f * yearlyOPQServ / 1.0e4f));

                        pGenerator.fbeta = 1 - (1 - (float)Math.Exp(logEt) + (1 - (float)Math.Exp(logEd)) * Fnb) / (float)Math.Exp(energieindex);
                    }
                    else
                    {
                        // Table columns 0, 1 and 2 supply beta, C and the CHP efficiency; the
                        // efficiency is divided by ff_HsHi.
                        pGenerator.fbeta = theAdditionalInterfaces.theP58MethodParameters.Get_MicroCHP_2018(pGenerator.enumCHPType, 0);
                        pGenerator.fC = theAdditionalInterfaces.theP58MethodParameters.Get_MicroCHP_2018(pGenerator.enumCHPType, 1);
                        pGenerator.feta_CHP = theAdditionalInterfaces.theP58MethodParameters.Get_MicroCHP_2018(pGenerator.enumCHPType, 2) / pGenerator.ff_HsHi;
                    }
                }

                // Only a warning: beta is not clamped on this path, apart from the cap applied in
                // the Stirlingmotor_EG branch.
                if (pGenerator.fbeta > 1f)
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPWarning,
                            "P58_Calculator_Warning_0007", "BHKW: der Nutzungsgrad ist zu hoch angegeben, d.h. es ergibt sich ein Belastungsgrad KWK-Anlage > 1.");
                    }

                // Heat splits into a CHP share beta and a peak share 1 − beta, and electricity is
                // C times the CHP heat. For example 25000 kWh, beta 0.6 and C 0.5 give 15000 CHP,
                // 10000 peak and 7500 electricity.
                pGenerator.fQ_h_outg_HP_a = (1 - pGenerator.fbeta) * yearlyOPQServ;
                pGenerator.fQ_h_outg_CHP_a = pGenerator.fbeta * yearlyOPQServ;
                pGenerator.fE_CHP_a = pGenerator.fC * pGenerator.fQ_h_outg_CHP_a;


                // In capacity mode without a computed loading level, the efficiency is derived as
                // electricity plus CHP heat over yearlyOPQHeatServ times fuel input.
                if (pGenerator.bCapacityInsteadOfUtilisationLevel && pGenerator.fQ_h_f_CHP_a > 0.0f && yearlyOPQHeatServ > 0.0f && pGenerator.bCalculateLoadingLevelCHP == false)
                {
                    pGenerator.feta_CHP = (pGenerator.fE_CHP_a + pGenerator.fQ_h_outg_CHP_a) / yearlyOPQHeatServ / pGenerator.fQ_h_f_CHP_a;

                    if (pGenerator.feta_CHP > 1.0 && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError,
                            "P58_Calculator_Error_0021", "BHKW: die Feuerungsleistung ist zu niedrig angegeben, d.h. es ergibt sich ein Nutzungsgrad KWK-Anlage > 1.", true);
                    }
                }

                // This local beta is used only for the warning further down and does not change
                // fbeta.
                float beta=0;
                if ((1.0 - pGenerator.fC)*yearlyOPQServ > 0 && pGenerator.bCapacityInsteadOfUtilisationLevel)
                {
                    beta = pGenerator.feta_CHP * pGenerator.fQ_h_f_CHP_a * yearlyOPQHeatServ / ((1.0f + pGenerator.fC) * yearlyOPQServ); //für Feuerungsleistung, aber nicht nötig für pGenerator.enumCHPType == CHPType.Stirlingmotor_EG
                }

                // The if has no braces, so it governs only the nested error check: error 0004
                // fires when eta exceeds 1 in utilisation-level mode or when the loading level is
                // computed.
                if (!pGenerator.bCapacityInsteadOfUtilisationLevel || pGenerator.bCalculateLoadingLevelCHP)

                    if (pGenerator.feta_CHP > 1.0 && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError,
                            "P58_Calculator_Error_0004", "BHKW: die Feuerungsleistung ist zu niedrig angegeben bzw. passt nicht zum angegebenen Anteil, der mit der KWK-Anlage zu deckenden Wärme (beta).", true);
                    }

                if (!pGenerator.bCapacityInsteadOfUtilisationLevel || pGenerator.bCalculateLoadingLevelCHP)
                {
                    if (pGenerator.feta_CHP <= 0 && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError,
                            "P58_Calculator_Error_0005", "BHKW: der Nutzungsgrad (eta_CHP) ist nicht angegeben.", true);
                    }
                }

                // Fuel input is required whenever capacity mode or loading-level computation is
                // active.
                if (pGenerator.bCapacityInsteadOfUtilisationLevel || pGenerator.bCalculateLoadingLevelCHP)
                {
                    if (pGenerator.fQ_h_f_CHP_a <= 0.0 && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPError,
                            "P58_Calculator_Error_0006", "BHKW: die Feuerungsleistung (Q_h_f_CHP) ist nicht angegeben.", true);
                    }
                }

                if (beta>1 && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pGenerator.strObjectID, pGenerator.strName, KernelErrors.CHPWarning,
                        "P58_Calculator_Warning_0005", "BHKW: der Anteil, der mit der KWK-Anlage zu deckenden Wärme (beta) ist größer 100%.");
                }

                //---------------- Berechnung Primärenergiebedarf und CO2 aus Eingabe----------------
                float factorQH = pGenerator.feta_CHP * pGenerator.ff_HsHi;

                float fp_stromGutschrift = 0.0f;
                float fCO2_stromGutschrift = 0.0f;
                float fp_extern = 0.0f;
                float fCO2_extern = 0.0f;

                // Feed-in credit factors stay 0 when the building has no feed-in source.
                EnergySourceLevel1b = pBuilding.ResultsParameterBuilding.EnergySourceIDForFeedInCHP;


                if (EnergySourceLevel1b != null)
                    fp_stromGutschrift = EnergySourceLevel1b.ff_p;
                if (EnergySourceLevel1b != null)
                    fCO2_stromGutschrift = EnergySourceLevel1b.fCO2;
      

                // Same source lookup as at the top, now for its primary-energy and CO2 factors.
                EnergySourceLevel1b = pBuilding.GetEnergySourceOrDefault(pGenerator.strEnergySource,pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
                fp_extern = EnergySourceLevel1b.ff_p;
                fCO2_extern = EnergySourceLevel1b.fCO2;
  
                // Credited case: fuel = (1 + C) · beta / eta · demand. For example C 0.5, beta
                // 0.6, eta 0.9 and 25000 kWh give 25000 kWh of fuel.
                if (bAccountElectricalEnergyCHP)
                {
                    pGenerator.fQ_f_Bonus_a = 0.0f;
                    if (pGenerator.feta_CHP > 0)
                        pGenerator.fQ_h_f_a = ((0.0f + (1.0f + pGenerator.fC) * pGenerator.fbeta / pGenerator.feta_CHP) * yearlyOPQServ);

                }
                else
                {


                    // Uncredited case: the electricity credit is folded into the generator's own
                    // factors. For example fp_extern 1.0, C 0.5, factorQH 1.0 and a credit factor
                    // 1.8 give 1.5 − 0.9 = 0.6.
                    pGenerator.fQ_f_Bonus_a = 0.0f;
                    if (pGenerator.feta_CHP > 0)
                    {
                        pGenerator.fQ_h_f_a = pGenerator.fQ_h_outg_CHP_a;

                        pGenerator.ff_p = (fp_extern * (1.0f + pGenerator.fC) / factorQH - fp_stromGutschrift * pGenerator.fC);
                        pGenerator.fCO2 = (fCO2_extern * (1.0f + pGenerator.fC) / factorQH - fCO2_stromGutschrift * pGenerator.fC);

                        // Credits larger than the fuel factor are floored at zero.
                        if (pGenerator.ff_p < 0) { pGenerator.ff_p = 0; }
                        if (pGenerator.fCO2 < 0) { pGenerator.fCO2 = 0; }
                    }
                }

            }

            // Each monthly value is an annual total times that month's net output over the
            // grossed-up annual demand, divided by feta_HN. With feta_HN 1, 15000 kWh CHP heat and
            // a month of 3000 of 15000 kWh, that month gets 3000.
            if (yearlyOPQServ > 0)
            {
                for (short i = 0; i < 12; i++)
                {
                    pGenerator.fQ_f_Bonus[i] = 0.0f;

                    pGenerator.fQ_h_f[i] = pGenerator.fQ_h_f_a * OPQHeatServ[i] / yearlyOPQServ / pGenerator.feta_HN;
                    pGenerator.fQ_w_f[i] = pGenerator.fQ_h_f_a * OPQDHWServ[i] / yearlyOPQServ / pGenerator.feta_HN;

                    // Electricity is spread by the combined heat and DHW shares. It is zero when
                    // not credited, which matches what CalculateRenewableUnit adds up.
                    if (bAccountElectricalEnergyCHP)
                        pGenerator.Q_f_prod_CHP[i] = pGenerator.fE_CHP_a * BWErgAnteile[i];
                    else
                        pGenerator.Q_f_prod_CHP[i] = 0;

                    pGenerator.fQ_h_outg_CHP[i] = pGenerator.fQ_h_outg_CHP_a * OPQHeatServ[i] / yearlyOPQServ / pGenerator.feta_HN; //reduzierung erst nach Abgabe am Endlager
                    pGenerator.fQ_w_outg_CHP[i] = pGenerator.fQ_h_outg_CHP_a * OPQDHWServ[i] / yearlyOPQServ / pGenerator.feta_HN;
                    pGenerator.fQ_h_outg_HP[i] = pGenerator.fQ_h_outg_HP_a * OPQHeatServ[i] / yearlyOPQServ / pGenerator.feta_HN;
                    pGenerator.fQ_w_outg_HP[i] = pGenerator.fQ_h_outg_HP_a * OPQDHWServ[i] / yearlyOPQServ / pGenerator.feta_HN;

                    // Heating output is the unit's raw monthly output, while the DHW output is the
                    // CHP share only.
                    pGenerator.fQ_outg_h_g[i] = OPQHeatServ[i];
                    pGenerator.fQ_outg_w_g[i] = pGenerator.fQ_w_outg_CHP[i];
                    pGenerator.fQ_outg_g[i] = OPQHeatServ[i] + pGenerator.fQ_outg_w_g[i];

                }
            }


            pGenerator.AddUp();
        }

        /// <summary>
        /// Derives nominal powers and efficiencies from the BOL input, computes beta from a
        /// regression limited by running hours and a threshold factor, then sets annual CHP heat,
        /// fuel, electricity and, when not credited, the primary-energy and CO2 factors. It writes
        /// only annual values; the caller does the monthly split.
        /// </summary>
        void CHPwithStandardInputData(P9CombinedHeatPowerGeneration pCHP, DIN18599Building pBuilding, P0MonthlyValue BWServErg, float yearlyOPQServ, float fGamma_HU, bool bAccountElectricalEnergyCHP)
        {
            //von Warmen auf Kaltseite (am Eingang) skaliert
            pCHP.feta_el_CHP = 1 * pCHP.feta_el_CHP_BOL;
            // Thermal efficiency is the total BOL efficiency minus the electric one; for example
            // 0.9 and 0.35 give 0.55.
            pCHP.feta_th_CHP = 1 * pCHP.feta_CHP_BOL - pCHP.feta_el_CHP;
            pCHP.feta_w_th_CHP = 1 * (pCHP.feta_el_CHP_BOL * (1 + pCHP.fP_w_th_CHP_BOL / pCHP.fP_el_CHP_BOL)) - pCHP.feta_el_CHP; //BOL-Daten sind auf Heißseite gemessen, deshalb bereits mit f_ms abgemindert. 
      

            //von Warmen auf Kaltseite (am Eingang) skaliert
            pCHP.fP_el_CHP = 1 * pCHP.fP_el_CHP_BOL;
            // Thermal power scales the electric power by the efficiency ratio: 1 kW electric with
            // 0.55/0.35 gives about 1.57 kW.
            pCHP.fP_th_CHP = pCHP.feta_th_CHP / pCHP.feta_el_CHP * pCHP.fP_el_CHP;
            pCHP.fP_th_CHP_w = pCHP.feta_w_th_CHP / pCHP.feta_el_CHP * pCHP.fP_el_CHP;

            if (pCHP.bFuelCellModulates) { // Brennstoffzelle ist modulierend 
                if (pCHP.bFuelCellModulatesWithUnknownEtas) //Keine Minimalnutzungsgrade vorhanden,  
                {
                    // The minimum-to-rated warm-water power ratio feeds a polynomial, floored at
                    // zero, that sets the lowest modulated electric power as a fraction of rated
                    // electric power.
                    float fChi_HW_min = pCHP.fP_w_th_CHP_Pint_lower_BOL / pCHP.fP_w_th_CHP_BOL; //of warm water
                    pCHP.fP_el_CHP_Pint_lower = (float)Math.Max(-0.905f * fChi_HW_min * fChi_HW_min + 2.307f * fChi_HW_min - 0.402f,0) * pCHP.fP_el_CHP; //minimale elektrische Leistung im modulierten Betrieb im Auslegungszustand in Abhängigkeit vom Brennstoffausnutzungsgrad eta_HSW 
                    pCHP.fP_w_th_CHP_Pint_lower = pCHP.feta_w_th_CHP / pCHP.feta_el_CHP * pCHP.fP_el_CHP_Pint_lower; //minimale thermische Leistung im modulierten Betrieb im Auslegungszustand in Abhängigkeit vom Brennstoffausnutzungsgrad eta_HS

                }
                else
                {
                    // With known part-load efficiencies the BOL values are taken directly.
                    pCHP.feta_w_CHP_Pint_lower = 1 * pCHP.feta_w_th_CHP_Pint_lower_BOL;
                    pCHP.feta_el_CHP_Pint_lower = 1 * pCHP.feta_el_CHP_Pint_lower_BOL;
                    pCHP.fP_w_th_CHP_Pint_lower = pCHP.feta_w_CHP_Pint_lower / pCHP.feta_el_CHP_Pint_lower * 1 * pCHP.fP_el_CHP_Pint_lower_BOL;
                    pCHP.fP_el_CHP_Pint_lower = pCHP.fP_el_CHP_Pint_lower_design;
                }
            }

            float P_thm_CHP = 0; float f_Vs = 1; float f_on = 0;
            // fd_CHP is daily running hours, so 18 h gives f_on 0.75.
            f_on = pCHP.fd_CHP / 24.0f; //relative Einschaltdauer 
            // The 0.9 reduction applies only with at most 150 of V_PS per kW thermal and a mean
            // DHW load of at least 30 % of thermal power.
            if (pCHP.fV_PS / pCHP.fP_th_CHP <= 150 && BWServErg.fValue / 8760.0f >= 0.30f * pCHP.fP_th_CHP)
                f_Vs = 0.9f;

            // For example f_on 0.75, f_Vs 0.9 and 1.57 kW give about 1.06 kW.
            pCHP.fP_star_th_CHP = f_on * f_Vs * pCHP.fP_th_CHP;

            float fb_0, fb_1, fb_2, fb_3, fb_4, fb_5;
            // The coefficient set is chosen by whether the DHW thermal power is at most 70 % of
            // the rated thermal power.
            if (pCHP.fP_th_CHP_w <= 0.70f * pCHP.fP_th_CHP)
            {
                fb_0 = 3493; fb_1 = 0.5474f; fb_2 = -2.2064f; fb_3 = 291.6988f; fb_4 = 0.52633f; fb_5 = -0.1505f;
            }
            else
            {
                fb_0 = 906.0732f; fb_1 = 0.4139f; fb_2 = -1.8707f; fb_3 = 84.5226f; fb_4 = 0.3263f; fb_5 = -0.30f;
            }

            // beta is the smallest of the regression, the running-hour limit and 1. For example
            // 1.5 kW and 18 h/day give 6570 h, and 9855 kWh over 20000 kWh demand caps beta at
            // about 0.49.
            pCHP.fbeta = Math.Min(Math.Min((Utilities.Pow(fb_0 * pCHP.fP_th_CHP, fb_1) + Utilities.Pow(pCHP.ftheta_RA, fb_2) * Utilities.Pow(fb_3 * BWServErg.fValue / yearlyOPQServ, 2)) / Utilities.Pow(yearlyOPQServ, fb_4) + fb_5, pCHP.fP_th_CHP * Math.Min(pCHP.fd_CHP * 365, 8700) / yearlyOPQServ), 1);

            // A table factor looked up from the difference ftheta_RA − fTheta_Grenz scales beta.
            float fGrenz = theAdditionalInterfaces.theP9MethodParameters.GetFuelCell_fGrenz(pCHP.ftheta_RA - pCHP.fTheta_Grenz);
            pCHP.fbeta = pCHP.fbeta * fGrenz;

            if (pCHP.bFuelCellModulates)
            {
                // A design minimum power above 0.0001 overrides the derived one in both branches.
                if (pCHP.fP_min_design > 0.0001f)
                {
                    pCHP.fP_min = pCHP.fP_min_design;
                }
                else
                {
                    pCHP.fP_min = pCHP.fP_w_th_CHP_Pint_lower; //thermische Leistung im untersten Betriebspunkt wenn modulierend
                } 
            }
            else
            {
                if (pCHP.fP_min_design > 0.0001f)
                {
                    pCHP.fP_min = pCHP.fP_min_design;
                }
                else
                {
                    pCHP.fP_min = pCHP.fP_star_th_CHP; //ansonst thermische Leistung im Betrieb unter Volllast  
                }
            }
            // Mean DHW load in kW over 8760 h. When the minimum power exceeds it, beta is reduced
            // by dt_B days of that load, then floored at zero.
            float fbBWA = BWServErg.fValue / 8760.0f;
            if (fbBWA > 0 && pCHP.fP_min > fbBWA) //bei fester Solltemperatur
            {
                float dt_B = 365 - fGamma_HU - pCHP.fV_PS / 100 * 0.49f * (1 / (pCHP.fP_min - fbBWA) + 1 / (fbBWA));
                pCHP.fbeta = pCHP.fbeta - dt_B * 24.0f * fbBWA / yearlyOPQServ;
            }
            pCHP.fbeta = Math.Max(pCHP.fbeta, 0);

            //Bestimmung Maßgeblicher Wärmeerzeugungwirkungsgrad
            if (pCHP.bFuelCellModulates)
            {
                // Electric power at the operating point is interpolated linearly between the
                // minimum and rated powers by the DHW part-load ratio.
                pCHP.fChi_mod_op = (pCHP.fP_w_outg / pCHP.fP_th_CHP_w);
                pCHP.fP_el_CHP_Pint_op = (pCHP.fP_el_CHP - ((pCHP.fP_el_CHP - pCHP.fP_el_CHP_Pint_lower) / (1 - pCHP.fP_w_th_CHP_Pint_lower / pCHP.fP_th_CHP_w)) * (1 - pCHP.fChi_mod_op));
                // Full electric power for fGamma_HU·24 hours and the modulated power for the rest
                // of 8700 hours.
                P_thm_CHP = pCHP.fP_el_CHP * (fGamma_HU * 24.0f) + (8700 - fGamma_HU * 24.0f) * pCHP.fP_el_CHP_Pint_op;
            }
            else
            {
                P_thm_CHP = pCHP.fP_el_CHP * 8700;
            }
            pCHP.fQ_h_f_CHP_a = P_thm_CHP / pCHP.feta_el_CHP;

            // Only the higher-DHW branch of the modulating case uses this temperature.
            float ftheta_1v = 30; //Austritts-Wassertemperatur aus dem BHKW
            if ((pCHP.bFuelCellModulates))
            {
                float k0 = -0.0002f; float k1 = -2.4556f; float k2 = -0.0174f; float k3 = 15.2744f; float k4 = -0.3051f;
                pCHP.fP_th_CHP_m = (Utilities.Pow(k0 * yearlyOPQServ * pCHP.fbeta + k1, 2) / (k2 * pCHP.fP_th_CHP + k3) + k4);
                if (pCHP.fP_th_CHP_w <= 0.70f * pCHP.fP_th_CHP)
                {
                    pCHP.feta_th_CHP_m = (pCHP.fP_th_CHP_m * pCHP.feta_th_CHP / 0.94f) / pCHP.fP_th_CHP - 0.0005f;
                }
                else
                {
                    // Weighs the space-heating and DHW thermal efficiencies by their shares of
                    // annual demand.
                    pCHP.feta_th_CHP_m = pCHP.feta_th_CHP * (0.92f * (yearlyOPQServ - BWServErg.fValue) / yearlyOPQServ + 0.0009f * (ftheta_1v - pCHP.ftheta_RA)) + pCHP.feta_w_th_CHP * (BWServErg.fValue / yearlyOPQServ);
                }
            }
            else 
            {
                pCHP.feta_th_CHP_m = pCHP.feta_th_CHP;
                pCHP.fP_th_CHP_m = pCHP.fP_th_CHP;
            }


            // Daily auxiliary energy times 365 gives the annual value.
            pCHP.fW_f_CHP_a = 365 * pCHP.fW_f_CHP; //Hilfsenergiebedarf in Jahresenergiemenge umgerechnet
            // Net electricity is the smaller of the efficiency-based and the hour-based amounts,
            // minus auxiliary energy. This value becomes fE_CHP_a or the credit below.
            P_thm_CHP = Math.Min(pCHP.feta_el_CHP / pCHP.feta_th_CHP_m * yearlyOPQServ, Math.Min(fGamma_HU * 24.0f, 8700) * pCHP.fP_el_CHP) - pCHP.fW_f_CHP_a;


            pCHP.fQ_h_outg_CHP_a = pCHP.fbeta * yearlyOPQServ;

            // Fuel input follows from CHP heat over the effective thermal efficiency and is stored
            // in both fuel fields.
            pCHP.fQ_h_f_CHP_a = (pCHP.fQ_h_outg_CHP_a) / pCHP.feta_th_CHP_m;
            pCHP.fQ_h_f_a = (pCHP.fQ_h_outg_CHP_a) / pCHP.feta_th_CHP_m;

            //---------------- Berechnung Primärenergiebedarf und CO2 aus Berechnung----------------
            P1EnergySource es_stromErzeugung;
            P1EnergySource es_FeedInCHP;
            es_stromErzeugung = pBuilding.GetEnergySourceOrDefault(pCHP.strEnergySource, pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
            // The feed-in source comes from strEnergySourceProd if set, else from the building,
            // else by the fixed ID.
            if ((pCHP.strEnergySourceProd != null) && (pCHP.strEnergySourceProd != ""))
            {
                es_FeedInCHP = pBuilding.GetEnergySource(pCHP.strEnergySourceProd);
            }
            else
            {
                es_FeedInCHP = pBuilding.ResultsParameterBuilding.EnergySourceIDForFeedInCHP;
            }

            if (es_FeedInCHP == null)
            {
                es_FeedInCHP = pBuilding.GetEnergySource("id_FeedIn_MicroCHP");
            }

            // The peak generator covers whatever beta leaves.
            pCHP.fQ_h_outg_HP_a = yearlyOPQServ - pCHP.fQ_h_outg_CHP_a;

            // The caller then spreads fE_CHP_a over months as credited production.
            if (bAccountElectricalEnergyCHP)
            {
                //---------------- Stromgutschrift -----------------------------
                pCHP.fE_CHP_a = P_thm_CHP;
            }
            else
            {
                // Uncredited: fuel-side factor minus the feed-in credit, per unit of demand,
                // floored at zero.
                pCHP.ff_p = (es_stromErzeugung.ff_p * pCHP.fQ_h_f_CHP_a - es_FeedInCHP.ff_p * P_thm_CHP) / yearlyOPQServ;
                pCHP.fCO2 = (es_stromErzeugung.fCO2 * pCHP.fQ_h_f_CHP_a - es_FeedInCHP.fCO2 * P_thm_CHP) / yearlyOPQServ;

                if (pCHP.ff_p < 0) { pCHP.ff_p = 0; }
                if (pCHP.fCO2< 0) { pCHP.fCO2= 0; }
            }
        }

        /// <summary>
        /// With the standard flag, C = 0.1·ln(P_el) + 0.2, for example 0.2 at 1 kW and about 0.36
        /// at 5 kW. A non-positive P_el gives 0.75; without the flag the given C is returned.
        /// </summary>
        public float Standard_C_CombinedHeatPowerGeneration_2018(bool pStandard, float pC, float fP_el)
        {
            if (pStandard == true)
            {
                if (fP_el > 0)
                    return (0.1f * (float)(Math.Log(fP_el))) + 0.2f;
                else
                    return 0.75f;
            }
            else
                return pC;
        }


        /// <summary>
        /// Produces monthly PV output either from irradiation and peak power or from a given
        /// monthly list, and copies it into ResultsEnergy for CalculateRenewableUnit.
        /// </summary>
        protected internal override void CalculatePV(P9RenewableGeneratorPV pGen, P10ClimaticZone pClimate)
        {
            if (pGen.Q_f_prod_PV_design == null) //no list in input data
            {
                // Design values above −0.0001 count as given, so a design value of zero is used as
                // zero; negative marks missing. Peak power and area are derived from each other
                // through the table value K_pk.
                if (pGen.fP_pk_design > -0.0001)
                {
                    pGen.fP_pk = pGen.fP_pk_design;
                    pGen.fK_pk = theAdditionalInterfaces.theP9MethodParameters.GetKpK_2016(pGen.enumPVType, (int)pGen.sGeneratorAge);  
                    pGen.fA = pGen.fP_pk / pGen.fK_pk;
                }
                else
                {
                    pGen.fK_pk = theAdditionalInterfaces.theP9MethodParameters.GetKpK_2016(pGen.enumPVType, (int)pGen.sGeneratorAge);
                    pGen.fA = pGen.fA_design;
                    pGen.fP_pk = pGen.fK_pk * pGen.fA; 
                }

                if (pGen.ff_perf_design > -0.0001)
                {
                    pGen.ff_perf = pGen.ff_perf_design;
                }
                else
                {
                    pGen.ff_perf = theAdditionalInterfaces.theP58MethodParameters.Get_PV_f_perf( pGen.enumTechnology, pGen.enumVentilation);
                }

                // Without a design value, 0.8 is used.
                if (pGen.fDegradationAfter25Years_design > -0.0001)
                {
                    pGen.fDegradationAfter25Years = pGen.fDegradationAfter25Years_design;
                }
                else
                {
                    pGen.fDegradationAfter25Years = 0.8f;
                }
                P0MonthlyValue SolEinstrahlung = new P0MonthlyValue();
                float[] fRad = pClimate.GetRadiation(pGen.enumOrientation, pGen.fIncline);
                SolEinstrahlung.ImportFloatArray(fRad);

                for (int i = 0; i < 12; i++)
                {
                    float fDays = Utilities.GetDaysPerMonth()[i];
                    // For example 100 Wh/(m²h) in a 31-day month gives 100·31·24/1000 = 74.4
                    // kWh/m².
                    pGen.E_sol.fValues[i] = SolEinstrahlung.fValues[i] * fDays * 24 / 1000; // in kWh/m²Monat Wh/(m²h) --> kWh = /1000 * 24h/d * 30d/mo;
                }
                pGen.E_sol.AddUpAverage();
                // Average of new and degraded peak power: 10 kWp with 0.8 gives 9 kWp.
                float pP_PV_mean = pGen.fP_pk * (1 + pGen.fDegradationAfter25Years) / 2;
                //Monatliche Stromerzeugung
                for (int i = 0; i < 12; i++)
                {
                    // With 74.4 kWh/m², 9 kWp and f_perf 0.8 this gives about 536 kWh for the
                    // month.
                    pGen.Q_f_prod_PV[i] = pGen.E_sol.fValues[i] * pP_PV_mean * pGen.ff_perf * 1; // Q_outg
                }
            }
            else //use monthly values from input data
            {
                // A given monthly list bypasses the irradiation model entirely.
                pGen.Q_f_prod_PV.ImportFloatArray(pGen.Q_f_prod_PV_design.fValues);
                pGen.fP_pk = pGen.fP_pk_design;
            }
            pGen.Q_f_prod_PV.AddUp();
            pGen.ResultsEnergy.ImportFloatArray(pGen.Q_f_prod_PV.fValues);
            pGen.ResultsEnergy.AddUp();            
        }

        /// <summary>
        /// Estimates monthly wind-turbine output from binned wind speeds, or takes a given monthly
        /// list, and copies it into ResultsEnergy.
        /// </summary>
        protected internal override void CalculateWind (P9RenewableGeneratorWind pGen, P10ClimaticZone pClimate)
        {
            // Climate wind data are scaled from 10 m; a custom wind series uses its own reference
            // height.
            float zRef = 10; //Meter

            if (pGen.Q_f_prod_WEA_design == null) //no list in input data
            {
                if (pGen.WindSpeed_design != null)
                {
                    pGen.WindSpeed.ImportFloatArray(pGen.WindSpeed_design.fValues);
                    zRef = pGen.fReferenceHeight;
                }
                else
                {
                    pGen.WindSpeed.ImportFloatArray(pClimate.WindSpeed.fValues);
                }

                pGen.WindSpeed.AddUpAverage();


                float z0 = 0.14f;

                P0MonthlyValue meanWind = new P0MonthlyValue();
                //Annahme die mittlere monatliche Referenz-Windgeschwindigkeit entspricht der mittleren monatlichen Windgeschwindigkeit in Nabenhöhe
                meanWind = pGen.WindSpeed * (float)(Math.Pow(pGen.fHubHeight / zRef, z0));

                P9WindSpeedBin[] WindSpeedBins = new P9WindSpeedBin[13];
                float k = 2;
                float f1 = 1.128f;

                // Output and bins are reset because the loop below accumulates into them.
                pGen.Q_f_prod_WEA.Reset();
                pGen.WindSpeedBins.Clear();
                pGen.fP_WEA = 0;
                // Thirteen integer bins from 4 to 16 m/s; speeds outside this range add nothing.
                for (int v = 4; v <= 16; v++)
                {
                    P9WindSpeedBin Bin = new P9WindSpeedBin(v);
                    float WindSpeed = v;
                    for (int i = 0; i < 12; i++)
                    {
                        float c = f1 * meanWind.fValues[i];
                        // Weibull density with shape k = 2 at the bin speed. Multiplied by the
                        // month's hours, it gives the hours per 1 m/s bin.
                        Bin.f.fValues[i] = (k / c) * (float)(Math.Pow(WindSpeed / c, k - 1)) * (float)(Math.Exp(-1 * (float)(Math.Pow(WindSpeed / c, k))));
                        float airDensity = 1.2041f;
                        // Wind power 0.5·ρ·A·v³; for 10 m² at 8 m/s about 3082 W, of which the
                        // turbine is credited 20 %, about 616 W.
                        Bin.P_Wind.fValues[i] = 0.5f * airDensity * pGen.fA_Rotor * (float)(Math.Pow(WindSpeed, 3));
                        Bin.P_WEA.fValues[i] = 0.2f * Bin.P_Wind.fValues[i];
                        Bin.t.fValues[i] = 24 * Utilities.GetDaysPerMonth()[i] * Bin.f.fValues[i];
                        pGen.Q_f_prod_WEA.fValues[i] += Bin.t.fValues[i] * Bin.P_WEA.fValues[i] / 1000;

                        // fP_WEA sums the turbine power in kW over every bin and month.
                        pGen.fP_WEA += Bin.P_WEA.fValues[i] / 1000;
                    }
                    pGen.WindSpeedBins.Add(Bin);
                }
            }
            else //use monthly values from input data
            {
                // A given monthly list is used directly and no bins are built.
                pGen.Q_f_prod_WEA.ImportFloatArray(pGen.Q_f_prod_WEA_design.fValues);
            }
            pGen.Q_f_prod_WEA.AddUp();
            pGen.ResultsEnergy.ImportFloatArray(pGen.Q_f_prod_WEA.fValues);
            pGen.ResultsEnergy.AddUp();
        }
    }
}
