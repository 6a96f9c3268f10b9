/*
 * Computes monthly electricity yields of a building's photovoltaic and wind generators, and the
 * heat, electricity and fuel split of a combined heat and power generator. CalculateRenewableUnit
 * resets the building's renewable sums and runs CalculatePV or CalculateWind for each PV or wind
 * generator. It then adds each generator's twelve monthly results into the matching sum before
 * AddUp totals them. Both generator methods either copy given monthly yields or derive them from
 * the climate zone and generator data, then write the same values into ResultsEnergy. The CHP
 * method reads annual output from heating and linked hot-water operating data, fixes beta and C
 * through the two standard-value helpers, and spreads annual fuel, credit and outputs over the
 * months by each month's share of output.
 */
using System;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P9Renewable;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;
using BeldeRen;

namespace DIN18599P9Calculator
{
    /// <summary>
    /// Calculator for renewable energies and combined heat and power generation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class P9Calculator : IDIN18599P9Calculator
    {
        #region public vars
        #endregion
        #region protected/internal vars
        /// <summary>
        /// Supplies the method-parameter tables used for PV factors, energy sources and the
        /// electricity primary energy factor, plus the event sink theEvents. Every event call
        /// checks theEvents for null first, so without a sink the CHP warnings and errors are
        /// dropped silently.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;
        #endregion
        #region private vars
        #endregion
        #region construction
        /// <summary>
        /// Constructor
        /// </summary>
        protected internal P9Calculator(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        #endregion
        #region public methods and derived
        #endregion
        #region protected/internal methods and derived
        protected internal virtual void AddUpRenewableEnergies(DIN18599Building pBuilding)
        {
        }
        #endregion
        #region protected/internal methods
        /// <summary>
        /// Reads the climatic zone from the building's results, so that zone has to be set before
        /// this runs; both generator methods take radiation or wind speed from it.
        /// </summary>
        protected internal virtual void CalculateRenewableUnit(DIN18599Building pBuilding)
        {
            // Electricity of the building's PV and wind generators per month; the sums are
            // rebuilt in every run.
            pBuilding.UnitRenewable.ResultsEnergy.Reset();
            // Generators of any other type are passed over and add to neither sum.
            foreach (P9RenewableGenerator theGenerator in pBuilding.UnitRenewable.Generators)
            {
                if (theGenerator is P9RenewableGeneratorPV)
                {
                    CalculatePV((P9RenewableGeneratorPV)theGenerator, pBuilding.ResultsParameterBuilding.ClimaticZone);
                    for (short i = 0; i < 12; i++)
                    {
                        // CalculatePV has just overwritten this generator's ResultsEnergy, so
                        // adding it month by month accumulates the unit's PV total across all PV
                        // generators.
                        pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_PV[i] += theGenerator.ResultsEnergy[i];
                    }
                }
                else if (theGenerator is P9RenewableGeneratorWind)
                {
                    CalculateWind((P9RenewableGeneratorWind)theGenerator, pBuilding.ResultsParameterBuilding.ClimaticZone);
                    for (short i = 0; i < 12; i++)
                    {
                        pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_WEA[i] += theGenerator.ResultsEnergy[i];
                    }
                }
            }
            // AddUp comes last so the annual totals include every generator's monthly
            // contribution.
            pBuilding.UnitRenewable.AddUp();
        }

        /// <summary>
        /// Photovoltaics (DIN V 18599-9): E_el,PV = E_sol P_pk f_perf / I_ref with the monthly
        /// irradiation E_sol on the module plane (kWh/m²), the peak power P_pk = K_pk A (kW) and
        /// I_ref = 1 kW/m². The irradiation is that of the climate for the orientation code and
        /// the tabulated incline (0, 30, 45, 60, 90°) nearest the module's. Monthly yields given
        /// with the generator are taken as they are. Example: 10 m² with K_pk 0.15 kW/m²,
        /// f_perf 0.75 and 100 kWh/m² in a month give 112.5 kWh.
        /// </summary>
        protected internal virtual void CalculatePV(P9RenewableGeneratorPV pGen, P10ClimaticZone pClimate)
        {
            // A given monthly yield array takes precedence: area, peak power, performance factor
            // and irradiation are then left as they were.
            if (pGen.Q_f_prod_PV_design != null)
            {
                pGen.Q_f_prod_PV.ImportFloatArray(pGen.Q_f_prod_PV_design.fValues);
            }
            else
            {
                // K_pk always comes from the table for the PV type, even when a design peak power
                // is given, because it is then used to back out the area.
                pGen.fK_pk = theAdditionalInterfaces.theP58MethodParameters.Get_PV_K_pk(pGen.enumPVType);
                if (pGen.fP_pk_design > 0)
                {
                    // With a design peak power the area follows from it, e.g. 3 kW at K_pk 0.15
                    // kW/m² gives 20 m². A K_pk of zero would divide by zero, so the design area
                    // is used instead.
                    pGen.fP_pk = pGen.fP_pk_design;
                    pGen.fA = pGen.fK_pk > 0 ? pGen.fP_pk / pGen.fK_pk : pGen.fA_design;
                }
                else
                {
                    // Without a design peak power the design area drives the result: 10 m² at 0.15
                    // kW/m² gives 1.5 kW, and a zero area yields zero peak power and zero yield.
                    pGen.fA = pGen.fA_design;
                    pGen.fP_pk = pGen.fK_pk * pGen.fA;
                }
                // A positive design performance factor overrides the table value looked up by
                // technology and ventilation.
                pGen.ff_perf = pGen.ff_perf_design > 0 ? pGen.ff_perf_design
                    : theAdditionalInterfaces.theP58MethodParameters.Get_PV_f_perf(pGen.enumTechnology, pGen.enumVentilation);

                float[] arInclines = { 0f, 30f, 45f, 60f, 90f };
                int iIncline = 0;
                // Picks the index of the nearest tabulated incline. The strict comparison keeps
                // the lower angle on a tie, so 37.5° stays at 30° (index 1) while 40° moves to 45°
                // (index 2). Values below 0° or above 90° fall to the end entries.
                for (int i = 1; i < arInclines.Length; i++)
                {
                    if (Math.Abs(pGen.fIncline - arInclines[i]) < Math.Abs(pGen.fIncline - arInclines[iIncline]))
                    {
                        iIncline = i;
                    }
                }
                // The index, not the angle, goes to the climate lookup, so its radiation table has
                // to follow the order of arInclines.
                float[] fRadiation = pClimate.GetRadiation(pGen.enumOrientation, iIncline);
                const float fI_ref = 1f;
                for (short i = 0; i < 12; i++)
                {
                    // mean irradiance W/m² over the month's hours to kWh/m²
                    pGen.E_sol[i] = fRadiation[i] * DIN18599DataModel.DIN18599Utilities.Utilities.GetDaysPerMonth()[i] * 24f / 1000f;
                    // Example: a mean 150 W/m² in a 30-day month is 150 * 30 * 24 / 1000 = 108
                    // kWh/m² on the plane; with 1.5 kW peak and f_perf 0.75 the month yields 121.5
                    // kWh.
                    pGen.Q_f_prod_PV[i] = pGen.E_sol[i] * pGen.fP_pk * pGen.ff_perf / fI_ref;
                }
                pGen.E_sol.AddUp();
            }
            // Both branches end here, so the annual total and ResultsEnergy reflect either the
            // given or the computed monthly values.
            pGen.Q_f_prod_PV.AddUp();
            // ResultsEnergy is overwritten rather than added to, which is why
            // CalculateRenewableUnit can sum it without resetting each generator.
            pGen.ResultsEnergy.ImportFloatArray(pGen.Q_f_prod_PV.fValues);
            pGen.ResultsEnergy.AddUp();
        }

        /// <summary>
        /// Wind turbines: the monthly mean wind speed of the climate (or of the generator, at its
        /// reference height) brought to hub height with the power law (exponent 0.14), Rayleigh
        /// distributed (Weibull k = 2) in 1 m/s bins from 4 to 16 m/s, each bin with the power
        /// 0.2 * 0.5 rho A v³ the turbine draws from the wind (rho = 1.204 kg/m³). Monthly yields
        /// given with the generator are taken as they are.
        /// </summary>
        protected internal virtual void CalculateWind(P9RenewableGeneratorWind pGen, P10ClimaticZone pClimate)
        {
            // As with PV, a given monthly yield array bypasses the wind model and leaves
            // WindSpeed, the bins and fP_WEA unchanged.
            if (pGen.Q_f_prod_WEA_design != null)
            {
                pGen.Q_f_prod_WEA.ImportFloatArray(pGen.Q_f_prod_WEA_design.fValues);
            }
            else
            {
                // Climate wind speeds are treated as measured at 10 m. Only generator-supplied
                // speeds use the generator's reference height, which also falls back to 10 m when
                // not positive.
                float fReferenceHeight = 10f;
                if (pGen.WindSpeed_design != null)
                {
                    pGen.WindSpeed.ImportFloatArray(pGen.WindSpeed_design.fValues);
                    fReferenceHeight = pGen.fReferenceHeight > 0 ? pGen.fReferenceHeight : 10f;
                }
                else
                {
                    pGen.WindSpeed.ImportFloatArray(pClimate.WindSpeed.fValues);
                }
                pGen.WindSpeed.AddUpAverage();
                // Power-law shear to hub height: a 30 m hub over a 10 m reference gives 3^0.14 ≈
                // 1.166. Without a positive hub height the speeds are used unscaled.
                float fHeightFactor = pGen.fHubHeight > 0 ? (float)Math.Pow(pGen.fHubHeight / fReferenceHeight, 0.14) : 1f;

                // Yield, bins and turbine power are cleared first because each call rebuilds them
                // from scratch.
                pGen.Q_f_prod_WEA.Reset();
                pGen.WindSpeedBins.Clear();
                pGen.fP_WEA = 0;
                // Only speeds from 4 to 16 m/s produce energy; hours outside that range add
                // nothing, and each bin's power is taken at its integer speed.
                for (int v = 4; v <= 16; v++)
                {
                    P9WindSpeedBin theBin = new P9WindSpeedBin(v);
                    for (short i = 0; i < 12; i++)
                    {
                        // c is the Rayleigh scale parameter. A mean speed equals c·√π/2, so c ≈
                        // 1.128 times the mean; a mean of 5 m/s gives c ≈ 5.64 m/s.
                        float c = 1.128f * pGen.WindSpeed[i] * fHeightFactor;
                        // Weibull density with k = 2 at v: for c = 5.64 and v = 10 it is about
                        // 0.027. A zero mean speed yields zero instead of a division by zero.
                        theBin.f[i] = c > 0 ? (2f / c) * (v / c) * (float)Math.Exp(-Math.Pow(v / c, 2)) : 0f;
                        // Power does not depend on the month. A 10 m² rotor at 10 m/s gives 6020.5
                        // W in the wind and 1204.1 W drawn by the turbine.
                        theBin.P_Wind[i] = 0.5f * 1.2041f * pGen.fA_Rotor * v * v * v;
                        theBin.P_WEA[i] = 0.2f * theBin.P_Wind[i];
                        // Hours at this speed in the month: 744 h of a 31-day month times 0.027 is
                        // about 20.2 h, so 20.2 * 1204.1 / 1000 ≈ 24.3 kWh are added.
                        theBin.t[i] = 24f * DIN18599DataModel.DIN18599Utilities.Utilities.GetDaysPerMonth()[i] * theBin.f[i];
                        pGen.Q_f_prod_WEA[i] += theBin.t[i] * theBin.P_WEA[i] / 1000f;
                    }
                    // Power rises with v, so the maximum ends at the 16 m/s bin and fP_WEA holds
                    // the turbine power at 16 m/s in kW.
                    pGen.fP_WEA = Math.Max(pGen.fP_WEA, theBin.P_WEA[0] / 1000f);
                    pGen.WindSpeedBins.Add(theBin);
                }
            }
            pGen.Q_f_prod_WEA.AddUp();
            pGen.ResultsEnergy.ImportFloatArray(pGen.Q_f_prod_WEA.fValues);
            pGen.ResultsEnergy.AddUp();
        }
        #endregion
        #region private methods
        //-------------------------------------

        protected internal virtual void CalculateCombinedHeatPowerGeneration(P9CombinedHeatPowerGeneration pGenerator,
            DIN18599DataModel.P58HeatingDHWSystems.P58OperatingData pOP,
            DIN18599Building pBuilding,
            P58Enums.HeatingDHW pType,
            DIN18599DataModel.P58HeatingDHWSystems.P58GenerationUnit pUnit)
        {
            // determine net calorific value for emission calculation 
            P1EnergySource theEnergySource =
                pBuilding.GetEnergySourceOrDefault(pGenerator.strEnergySource,
                pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);
            // Runs per CHP generator. It collects the annual output of the served heating and/or
            // hot-water systems, fixes beta and C, and splits that output into a CHP part and a
            // remainder. It then derives electricity and fuel demand and distributes them over the
            // months. ff_HsHi is copied here only when the fuel source is found; a missing source
            // is resolved further down.
            if (theEnergySource != null)
            {
                pGenerator.ff_HsHi = theEnergySource.ff_HS_HI;
            }

            DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData opHeating;
            DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData opDHW;

            P0MonthlyValue fQ_out_h_temp = new P0MonthlyValue();
            P0MonthlyValue fQ_out_w_temp = new P0MonthlyValue();
            // fQ_nutz_a_CHP collects the operating-time terms of the served systems. When pType is
            // neither Heating nor DHW, it stays zero and no monthly output is copied.
            float fQ_nutz_a_CHP = 0;
            float fQ_out_gesamt_a = 0;

            // Heating CHP
            if (pType == P58Enums.HeatingDHW.Heating)
            {
                // The cast must match pType; other operating data passed as Heating throws
                // InvalidCastException.
                opHeating = (DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData)pOP;
                opHeating.AddUpMonth();
                opHeating.Configuration.bCHP = true;

                for (short k = 0; k < 12; k++)
                {
                    // The heating output to be covered is each month's outgoing generator heat
                    // fQ_x_outg.
                    fQ_out_h_temp[k] = opHeating.Monthly[k].fQ_x_outg;
                }

                // For heating this term is ft_h_rL alone; a linked hot-water unit adds its own
                // term below.
                fQ_nutz_a_CHP = opHeating.ft_h_rL;
                // DHW CHP
                if (pGenerator.LinkedDHWUnit != null)
                {
                    // A heating CHP with a linked hot-water unit serves both, so that unit's
                    // monthly output joins the total and its CHP flag is set as well.
                    pGenerator.bCombinedHeatingDHW = true;
                    opDHW = pGenerator.LinkedDHWUnit.OperatingData;
                    opDHW.AddUpMonth();
                    opDHW.bCHP = true;

                    for (short k = 0; k < 12; k++)
                    {
                        fQ_out_w_temp[k] = opDHW.Monthly[k].fQ_w_outg;
                    }

                    fQ_nutz_a_CHP = fQ_nutz_a_CHP + (opDHW.ft_nutz_d - opDHW.fd_h_rB) * opDHW.ft_nutz_d;
                }
            }
            else if (pType == P58Enums.HeatingDHW.DHW)
            {
                opDHW = (DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData)pOP;
                opDHW.AddUpMonth();
                opDHW.bCHP = true;

                for (short k = 0; k < 12; k++)
                {
                    fQ_out_w_temp[k] = opDHW.Monthly[k].fQ_w_outg;
                }

                fQ_nutz_a_CHP = fQ_nutz_a_CHP + (opDHW.ft_nutz_d - opDHW.fd_h_rB) * opDHW.ft_nutz_d;
            }

            // beta and C
            fQ_out_h_temp.AddUp();
            fQ_out_w_temp.AddUp();
            fQ_out_gesamt_a = fQ_out_h_temp.fValue + fQ_out_w_temp.fValue;

            // When the flags are set, standard values replace the given beta and C: beta 0.5, C
            // 0.75.
            pGenerator.fbeta = Standard_beta_CombinedHeatPowerGeneration(pGenerator.bbeta_Standard, pGenerator.fbeta);
            pGenerator.fC = Standard_C_CombinedHeatPowerGeneration(pGenerator.bC_Standard, pGenerator.fC);

            // eta_HN is 0.9 with a network to the transfer station and 1 otherwise; it divides the
            // fuel demand below.
            if (pGenerator.bConsiderNetworkToTransferStation)
            {
                pGenerator.feta_HN = 0.9f; //default value
            }
            else
            {
                pGenerator.feta_HN = 1f; //standard value
            }

            // calculation of the loading level
            if (pGenerator.bCalculateLoadingLevelCHP && ((1 - pGenerator.fC) * fQ_out_gesamt_a > 0))
            {
                // Capacity-based beta: eta 0.85, Q_h_f_CHP_a 50, fQ_nutz 4000, C 0.75 and output
                // 200000 give 170000 / 350000 ≈ 0.486. The guard on (1 − C)·output skips this when
                // output is zero or C is 1, keeping the standard or given beta.
                pGenerator.fbeta = (pGenerator.feta_CHP * pGenerator.fQ_h_f_CHP_a * fQ_nutz_a_CHP) /
                                   ((1 + pGenerator.fC) * fQ_out_gesamt_a);
            }

            // A beta above 1 only warns, and the split below still uses it, so (1 − beta) turns
            // negative.
            if (pGenerator.fbeta > 1.0 && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pGenerator.strObjectID,
                    pGenerator.strName, 30,
                    "P58_Calculator_Warning_0007", 
                    "BHKW: der Nutzungsgrad ist zu hoch angegeben, d.h. es ergibt sich ein Belastungsgrad KWK-Anlage > 1.");
            }

            // The remainder goes to the other heat generator; with beta 0.5 and output 100000,
            // each side gets 50000.
            pGenerator.fQ_h_outg_HP_a = (1 - pGenerator.fbeta) * fQ_out_gesamt_a;

            // Verteilung Waerme / Strom aus BHKW
            pGenerator.fQ_h_outg_CHP_a = pGenerator.fbeta * fQ_out_gesamt_a;

            // erzeugter Strom
            pGenerator.fE_CHP_a = pGenerator.fC * pGenerator.fQ_h_outg_CHP_a;

            // Ermittlung des Nutzungsgrades aus der Kapazität der KWK-Anlage
            if (pGenerator.bCapacityInsteadOfUtilisationLevel 
                && pGenerator.fQ_h_f_CHP_a > 0 && fQ_nutz_a_CHP > 0 
                && !pGenerator.bCalculateLoadingLevelCHP)
            {
                // In capacity mode eta is derived from the split, so the electricity just computed
                // must come first. Example: C 0.75 gives 50000 of CHP heat and 37500 of
                // electricity; with 4000 and 25 the result is 87500 / 4000 / 25 = 0.875.
                pGenerator.feta_CHP = (pGenerator.fE_CHP_a + pGenerator.fQ_h_outg_CHP_a) / fQ_nutz_a_CHP / pGenerator.fQ_h_f_CHP_a;

                // An efficiency above 1 raises error 0021 with the flag true; how that flag is
                // handled is up to the event sink.
                if (pGenerator.feta_CHP > 1)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID,
                            pGenerator.strName, 31,
                            "P58_Calculator_Error_0021",
                            "BHKW: die Feuerungsleistung ist zu niedrig angegeben, d.h. es ergibt sich ein Nutzungsgrad KWK-Anlage > 1.", true);
                    } 
                }
            }

            // Belastungsgrads
            float fLoading = 0;
            // fLoading repeats the loading formula with the final eta, only in capacity mode. It
            // serves only the beta warning further down and does not change beta.
            if (((1 - pGenerator.fC) * fQ_out_gesamt_a > 0) && pGenerator.bCapacityInsteadOfUtilisationLevel)
            {
                fLoading = (pGenerator.feta_CHP * pGenerator.fQ_h_f_CHP_a * fQ_nutz_a_CHP) / ((1 + pGenerator.fC) * fQ_out_gesamt_a);
            }

            // In efficiency mode, or when beta was computed from eta, the given eta must lie in
            // (0, 1]. The two checks raise separate errors for a value that is too high and one
            // that is missing.
            if (!pGenerator.bCapacityInsteadOfUtilisationLevel || pGenerator.bCalculateLoadingLevelCHP)
            {
                if (pGenerator.feta_CHP > 1)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID,
                            pGenerator.strName, 31,
                            "P58_Calculator_Error_0004",
                            "BHKW: die Feuerungsleistung ist zu niedrig angegeben bzw. passt nicht " +
                            "zum angegebenen Anteil, der mit der KWK-Anlage zu deckenden Wärme (beta).", true);
                    }
                }
            }

            if (!pGenerator.bCapacityInsteadOfUtilisationLevel || pGenerator.bCalculateLoadingLevelCHP)
            {
                if (pGenerator.feta_CHP <= 0)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID,
                            pGenerator.strName, 31,
                            "P58_Calculator_Error_0005", "BHKW: der Nutzungsgrad (eta_CHP) ist nicht angegeben.", true);
                    }
                }
            }

            // Firing capacity is required whenever it feeds a formula, that is, in capacity mode
            // or when beta is computed.
            if (pGenerator.bCapacityInsteadOfUtilisationLevel || pGenerator.bCalculateLoadingLevelCHP)
            {
                if (pGenerator.fQ_h_f_CHP_a <= 0)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGenerator.strObjectID,
                            pGenerator.strName, 31,
                            "P58_Calculator_Error_0006", 
                            "BHKW: die Feuerungsleistung (Q_h_f_CHP) ist nicht angegeben.", true);
                    }
                }
            }

            if (fLoading > 1 && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pGenerator.strObjectID,
                    pGenerator.strName, 30,
                    "P58_Calculator_Warning_0005", "BHKW: der Anteil, der mit der KWK-Anlage zu deckenden Wärme (beta) ist größer 100%.");
            }

            // These two values form the electricity credit ratio used in the fuel demand below.
            float tempNetCalorificValue = 0;
            float fPrimaryEnergyFactorElectricity = 0;

            // determine net calorific value for emission calculation 
            theEnergySource =
                pBuilding.GetEnergySourceOrDefault(pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy,
                pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);
            // Holds the primary energy factor ff_p of the building's electricity source.
            tempNetCalorificValue = theEnergySource.ff_p;

            // determine net calorific value for primary energy calculation 
            theEnergySource =
                pBuilding.GetEnergySourceOrDefault(pGenerator.strEnergySource,
                pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating);

            // When the fuel source is not yet known to the building, it is fetched from the P1
            // method parameters and registered with the building, and its ff_HsHi is taken over.
            if (theEnergySource == null)
            {
                theEnergySource = theAdditionalInterfaces.theP1MethodParameters.GetEnergySource(pGenerator.strEnergySource);
                pBuilding.AddEnergySource(theEnergySource);
                pGenerator.ff_HsHi = theEnergySource.ff_HS_HI;
            }

            fPrimaryEnergyFactorElectricity = theEnergySource.ff_p;
            // The fuel demand below carries the electricity credit, so the CHP's own factor (its
            // source in the 2011 balance) is that of its fuel.
            pGenerator.ff_p = theEnergySource.ff_p;

            // Under EnEV07 or EnEV09 the credit numerator is fixed at 2.6 and the divisor stays
            // the fuel's own factor. Otherwise the divisor comes from
            // GetCurrentPrimaryEnergyFactorForElectricity with the fuel factor.
            if (pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV07"
                || pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV09")
            {
                tempNetCalorificValue = 2.6f;
            }
            else
            {
                fPrimaryEnergyFactorElectricity = theAdditionalInterfaces.theMethodParameters.
                                            GetCurrentPrimaryEnergyFactorForElectricity(theEnergySource.ff_p);
            }

            // Here the full electricity becomes a negative bonus and fuel demand carries no
            // credit: C 0.75, beta 0.5, eta 0.875, output 100000 and eta_HN 1 give 100000. If
            // eta_CHP·eta_HN is not positive, fQ_h_f_a keeps its earlier value.
            if (pGenerator.bAccountElectricalEnergyCHPInP1)
            {
                pGenerator.fQ_f_Bonus_a = -pGenerator.fE_CHP_a;

                if (pGenerator.feta_CHP * pGenerator.feta_HN > 0)
                {
                    pGenerator.fQ_h_f_a = ((1 + pGenerator.fC) * pGenerator.fbeta / pGenerator.feta_CHP) *
                                          fQ_out_gesamt_a / pGenerator.feta_HN;
                }
            }
            else
            {
                // Otherwise the credit ratio times C·beta is subtracted from the fuel share; with
                // a ratio of 1 and the same numbers, (1 − 0.375) * 100000 = 62500. fQ_f_Bonus_a is
                // not set on this path.
                if (pGenerator.feta_CHP * pGenerator.feta_HN > 0)
                {
                    if (fPrimaryEnergyFactorElectricity > 0)
                    {
                        pGenerator.fQ_h_f_a = ((1 + pGenerator.fC) * pGenerator.fbeta / pGenerator.feta_CHP -
                                               (tempNetCalorificValue / fPrimaryEnergyFactorElectricity) *
                                               pGenerator.fC * pGenerator.fbeta) * fQ_out_gesamt_a / pGenerator.feta_HN;
                    }
                    else
                    {
                        // A non-positive electricity factor is replaced by 0.001, which makes the
                        // credit very large, and the result is held at zero.
                        pGenerator.fQ_h_f_a = ((1 + pGenerator.fC) * pGenerator.fbeta / pGenerator.feta_CHP -
                                               (tempNetCalorificValue / 0.001f) *
                                               pGenerator.fC * pGenerator.fbeta) * fQ_out_gesamt_a / pGenerator.feta_HN;
                        if (pGenerator.fQ_h_f_a < 0)
                        {
                            pGenerator.fQ_h_f_a = 0;
                        }
                    }

                    // On both sub-paths the fuel demand ends at least zero.
                    pGenerator.fQ_h_f_a = Math.Max(0, pGenerator.fQ_h_f_a);
                }
            }

            // Bonus 
            if (fQ_out_gesamt_a > 0)
            {
                // Each monthly value is the annual one weighted by the month's share of total
                // output. A month with 15000 of heating output out of 100000 gets 15% of the fuel
                // as heating fuel; with zero output no monthly value is written.
                for (short k = 0; k < 12; k++)
                {
                    pGenerator.fQ_f_Bonus[k] = pGenerator.fQ_f_Bonus_a * (fQ_out_h_temp[k] + fQ_out_w_temp[k]) /
                                               fQ_out_gesamt_a;
                    pGenerator.fQ_h_f[k] = pGenerator.fQ_h_f_a * fQ_out_h_temp[k] / fQ_out_gesamt_a;
                    // Hot-water fuel uses the same annual fuel demand weighted by the hot-water
                    // share, so the heating and hot-water months together add up to fQ_h_f_a.
                    pGenerator.fQ_w_f[k] = pGenerator.fQ_h_f_a * fQ_out_w_temp[k] / fQ_out_gesamt_a;

                    // Verteilung Waerme / Strom / Gesamt aus BHKW
                    pGenerator.fQ_h_outg_CHP[k] = pGenerator.fQ_h_outg_CHP_a * fQ_out_h_temp[k] / fQ_out_gesamt_a;
                    pGenerator.fQ_w_outg_CHP[k] = pGenerator.fQ_h_outg_CHP_a * fQ_out_w_temp[k] / fQ_out_gesamt_a;
                    // The total-output array receives heating plus DHW output.
                    pGenerator.fQ_outg_g[k] = fQ_out_h_temp[k] + fQ_out_w_temp[k];
                    pGenerator.fQ_outg_h_g[k] = fQ_out_h_temp[k];
                    pGenerator.fQ_outg_w_g[k] = fQ_out_w_temp[k];
                }
            }
        }

        // Numbers acc. to DIN 2003-12 P9
        // 6.4.2.4.3 Standard-Werte für KWK-Systeme
        public float Standard_beta_CombinedHeatPowerGeneration(bool pStandard, float pbeta)
        {
            // Returns 0.5 under standard values; otherwise the given beta passes through
            // unchecked.
            if (pStandard)
            {
                return 0.5f;
            }
            else
            {
                return pbeta;

            }
        }

        // Numbers acc. to DIN 2003-12 P9
        // 6.4.2.4.3 Standard-Werte für KWK-Systeme
        public float Standard_C_CombinedHeatPowerGeneration(bool pStandard, float pC)
        {
            // Returns 0.75 under standard values; otherwise the given C passes through unchecked.
            if (pStandard)
            {
                return 0.75f;
            }
            else
            {
                return pC;
            }

        }

        #endregion
    }
}
