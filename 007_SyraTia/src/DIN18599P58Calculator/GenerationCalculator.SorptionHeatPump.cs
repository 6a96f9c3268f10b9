/*
 * Computes monthly and annual energy figures for gas-fired sorption heat pumps, for both space
 * heating and domestic hot water, and builds the standard per-bin data used for heat pumps. The
 * heating path loads the library record, then builds three temperature curves from standard tables
 * or per-bin test data. It then works out the monthly load ratio, fuel energy, auxiliary energy
 * and seasonal performance factor. The DHW path uses single values from the first DHW bin or from
 * defaults. The two paths share component fields: the DHW method writes T_w_Pn_day, fQdot_N and
 * fQ_outg_w_g, which the heating method reads, so the heating results include DHW effects only
 * when the DHW method has run first on the same component. CreateStandardHeatingBins turns sink
 * temperatures and tabulated COP, output and source values into one bin object per class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599P58Calculator
{
    internal partial class GenerationCalculator : P58CalculatorGeneration
    {
        #region Calculate_SorptionGasHeatPump

        /// <summary>
        /// Methode für die Berechnung des Wärmeerzeugers vom Typ Sorptions-Gas-Wärmepupmen
        /// </summary>
        /// <param name="pGenerator">Der zu berechnende Gaswärmepumpen-Wärmeerzeuger</param>
        /// <param name="lopP5">Betriebsdaten der Heizung</param>
        /// <param name="hunit">Wärmeerzeugungseinheit</param>
        /// <param name="pBuilding">Root of data base</param>
        protected internal override void Calculate_SorptionGasHeatPump(P58HeatGeneratorSorptionHeatPumpComponent pGenerator, P5OperatingData lopP5, P5HeatGenerationUnit hunit, DIN18599Building pBuilding)
        {
            // Efficiency curve over mean heating-circuit temperature; it feeds fEta_h_op_a.
            s21DPoint[] veta_Paux_eff_S = null;
            // Curve of auxiliary power during operation, interpolated into fPh_gen_aux_av.
            s21DPoint[] veta_Paux_eff_W = null;
            // Curve whose value becomes fP_aux_P0, the power charged for the hours of a month
            // outside the heating run time.
            s21DPoint[] veta_Paux_eff_n_WP = null;

            // In the standard-data case, GetSorptionHeatingCurves also writes
            // bAbsoluteValueForPh_gen_aux_av, fP_int_lower and fP_n_WP into this record.
            P58HeatGeneratorSorptionHeatPump pLibraryValue = pBuilding.GetHeatGeneratorSorptionHeatPump(pGenerator.strGeneratorID);

            // The curves are only read after this call, so it must come before any interpolation
            // below.
            GetSorptionHeatingCurves(ref veta_Paux_eff_S, ref veta_Paux_eff_W, ref veta_Paux_eff_n_WP, pLibraryValue, pGenerator);

            // The monthly load ratio is outgoing heat over the heat that nominal output would give
            // in the run time.
            for (short month = 0; month < 12; month++)
            {
                P5Results months_Result = hunit.ResultsEnergy.Monthly[month];

                // The guard keeps a zero output or zero run time from dividing by zero, and such
                // months get ratio 0. Example: 3000 over 10 times 500 gives 0.6.
                if ((pGenerator.fQdot_N * lopP5.Monthly[month].ft_h_rL) > 0)
                    pGenerator.fbeta_h[month] = lopP5.Monthly[month].fQ_x_outg / (pGenerator.fQdot_N * lopP5.Monthly[month].ft_h_rL);
                else
                    pGenerator.fbeta_h[month] = 0f;

                // Clamped so that a month with more heat than nominal output times run time still
                // counts as full load, at most 1.
                pGenerator.fbeta_h[month] = Math.Min(pGenerator.fbeta_h[month], 1f);
            }

            // Nutzungsgrad
            float ftheta_HK_A = lopP5.ftheta_HK_A;
            // Looked up on the efficiency curve at the design heating-circuit temperature
            // ftheta_HK_A.
            pGenerator.fEta_h_op_a = Interpolation.InterpolateNonAequidistantArray(veta_Paux_eff_S, ftheta_HK_A);

            // Monthly efficiencies; the loop below divides by eta_h_op[i] for each month.
            pGenerator.eta_h_op = CalculateSorptionEfficiencyCurve(pGenerator, pLibraryValue, lopP5);

            for (int i = 0; i < 12; i++)
            {
                // Fuel energy is output times ff_HsHi divided by the month's efficiency. Example:
                // 1000 times 1.1 divided by 1.4 gives about 786.
                pGenerator.Qh_f[i] = lopP5.Monthly[i].fQ_x_outg * pGenerator.ff_HsHi / pGenerator.eta_h_op[i];


                // Each month writes only one of the two arrays: the excess of output over fuel
                // goes to fQ_x_prod (1000 − 786 = 214 in the example), and a shortfall goes to
                // fQ_x.
                if (lopP5.Monthly[i].fQ_x_outg > pGenerator.Qh_f[i])
                    pGenerator.ResultsEnergy.fQ_x_prod[i] = lopP5.Monthly[i].fQ_x_outg - pGenerator.Qh_f[i];
                else
                    pGenerator.ResultsEnergy.fQ_x[i] = pGenerator.Qh_f[i] - lopP5.Monthly[i].fQ_x_outg;

            }
            // Totals the monthly fuel values here; the annual SPF at the end divides by
            // Qh_f.fValue.
            pGenerator.Qh_f.AddUp();

            // Eff. Hilfsenergie
            pGenerator.fPh_gen_aux_av = Interpolation.InterpolateNonAequidistantArray(veta_Paux_eff_W, ftheta_HK_A);
            // Per-bin data supplies fPaux_P0 directly as the y value of this curve.
            pGenerator.fP_aux_P0 = Interpolation.InterpolateNonAequidistantArray(veta_Paux_eff_n_WP, ftheta_HK_A);

            // A relative value is scaled by the maximum heating load. Example: 0.012 times 20
            // gives 0.24. The standard-data branch always sets the flag to false, so standard
            // values are always scaled.
            if (!pLibraryValue.bAbsoluteValueForPh_gen_aux_av)
                pGenerator.fPh_gen_aux_av = pGenerator.fPh_gen_aux_av * lopP5.fQdot_x_max;


            // Reset first because months whose denominator is zero are skipped below and would
            // otherwise keep an old value.
            pGenerator.fSPF_h.Reset();
            for (int i = 0; i < 12; i++)
            {
                // Operating aux power is charged for the heating run hours minus the DHW share,
                // which is daily DHW hours times the days of the month times fd_nutz_a/365. The
                // standby power is charged for the rest of the month's hours. Example for 31 days,
                // 400 run hours, 1 DHW hour per day and fd_nutz_a 365: 0.24 × 369 + P0 × 344.
                pGenerator.Qh_aux[i] = pGenerator.fPh_gen_aux_av * (lopP5.Monthly[i].ft_h_rL - pGenerator.T_w_Pn_day[i] * Utilities.GetDaysPerMonth()[i] * lopP5.fd_nutz_a / 365f) + pGenerator.fP_aux_P0 * (24 * Utilities.GetDaysPerMonth()[i] - lopP5.Monthly[i].ft_h_rL);
                // The clamp keeps the value from going negative when the DHW hours exceed the
                // heating run hours.
                pGenerator.Qh_aux[i] = Math.Max(pGenerator.Qh_aux[i], 0f);

                // This type reports no recoverable losses, so fQ_I_x is zeroed every month.
                pGenerator.ResultsEnergy.fQ_I_x[i] = 0f;
                pGenerator.ResultsEnergy.fQ_x_aux[i] = pGenerator.Qh_aux[i];
                // Total output adds the DHW output that the DHW method stored in fQ_outg_w_g,
                // while fQ_outg_h_g keeps heating alone for the heating SPF.
                pGenerator.fQ_outg_g[i] = lopP5.Monthly[i].fQ_x_outg + pGenerator.fQ_outg_w_g[i];
                pGenerator.fQ_outg_h_g[i] = lopP5.Monthly[i].fQ_x_outg;

                // Heating SPF is heating output over fuel plus auxiliary energy. Example: 1000 /
                // (786 + 95) ≈ 1.14.
                if ((pGenerator.Qh_aux[i] + pGenerator.Qh_f[i]) > 0)
                    pGenerator.fSPF_h[i] = pGenerator.fQ_outg_h_g[i] / (pGenerator.Qh_aux[i] + pGenerator.Qh_f[i]);
            }

            // After the component totals, the annual SPF is taken from annual sums and not as a
            // mean of monthly ratios.
            pGenerator.AddUp();
            pGenerator.fSPF_h.fValue = pGenerator.fQ_outg_h_g.fValue / (pGenerator.Qh_aux.fValue + pGenerator.Qh_f.fValue);
        }

        #endregion

        #region Calculate_SorptionGasHeatPump_DHW

        /// <summary>
        /// Methode für die Berechnung des Wärmeerzeugers vom Typ Gasabsorptionswärmepupmen für die Trinkwassererwärung
        /// </summary>
        /// <param name="pGenerator">Der zu berechnende Wärmeerzeuger</param>
        /// <param name="lopP8">Betriebsdaten der Trinkwassererwärmung im gesamten Gebäude</param>
        /// <param name="pBuilding">Root of data base</param>
        /// <param name="lopP5">Betriebsdaten der Heizung im gesamten Gebäude</param>
        protected internal override void Calculate_SorptionGasHeatPump_DHW(P58HeatGeneratorSorptionHeatPumpComponent pGenerator, P8OperatingData lopP8, DIN18599Building pBuilding, P5OperatingData lopP5)
        {
            // Same library lookup as the heating path; only the DHW bins and the type are read
            // from it here.
            P58HeatGeneratorSorptionHeatPump pLibraryValue = pBuilding.GetHeatGeneratorSorptionHeatPump(pGenerator.strGeneratorID);

            // Defaults for the case without heating data: zero building load and zero heating days
            // per month.
            float feta_w_op_a = 0f;
            float fPw_gen_aux_av = 0f;
            float fPw_aux_P0 = 0f;
            float fQdot_x_max_building = 0f;
            P0MonthlyValue ld_h_rB = new P0MonthlyValue();
            // With no heating data, every day of DHW use counts toward the standby term at the aux
            // step.
            if (lopP5 != null)
            {
                fQdot_x_max_building = lopP5.fQdot_x_max;
                for (int i = 0; i < 12; i++)
                {
                    // Heating days per month, copied so the standby aux term can leave them out.
                    ld_h_rB[i] = lopP5.Monthly[i].fd_h_rB;
                }
            }
            // Efficiency and the two aux powers come as single values, not curves, for DHW.
            GetSorptionDhwParameters(ref feta_w_op_a, ref fPw_gen_aux_av, ref fPw_aux_P0, pLibraryValue);

            pGenerator.fEta_w_op_a = feta_w_op_a;
            // Nominal output may be replaced by the standard DHW sizing. The heating method later
            // uses this same fQdot_N in its load ratio.
            pGenerator.fQdot_N = Standard_Qdot_N(pGenerator.bQdot_N_Standard, pGenerator.fQdot_N, P58Enums.HeatingDHW.DHW, fQdot_x_max_building, 2014, lopP8.fQ_w_b_d, false, 0, false);

            for (int i = 0; i < 12; i++)
            {
                // Daily run hours are the month's DHW output over nominal output times days of
                // use. Example: 300 / (10 × 30) gives 1 hour per day.
                pGenerator.T_w_Pn_day[i] = lopP8.Monthly[i].fQ_w_outg / (pGenerator.fQdot_N * lopP8.Monthly[i].fd_nutz);
                // Unlike heating, one annual efficiency applies to all months. With default data
                // it is 1, so fuel is output times ff_HsHi.
                pGenerator.Qw_f[i] = lopP8.Monthly[i].fQ_w_outg * pGenerator.ff_HsHi / feta_w_op_a;


                // Same split as heating: surplus goes to fQ_x_prod, a shortfall to fQ_x.
                if (lopP8.Monthly[i].fQ_w_outg > pGenerator.Qw_f[i])
                    pGenerator.ResultsEnergyDHW.fQ_x_prod[i] = lopP8.Monthly[i].fQ_w_outg - pGenerator.Qw_f[i];
                else
                    pGenerator.ResultsEnergyDHW.fQ_x[i] = pGenerator.Qw_f[i] - lopP8.Monthly[i].fQ_w_outg;

            }
            pGenerator.Qw_f.AddUp();
            pGenerator.T_w_Pn_day.AddUpAverage();

            pGenerator.fSPF_w.Reset();
            for (int i = 0; i < 12; i++)
            {
                // Operating aux is power × daily run hours × days of use. Standby is power × the
                // remaining hours of each day × the days of use that are not heating days.
                // Example: 0.012 × 1 × 30 + 0.02 × 23 × max(0, 30 − 20) = 0.36 + 4.6. The max(0,
                // …) drops the standby term when heating days exceed DHW days.
                pGenerator.Qw_aux[i] = fPw_gen_aux_av * pGenerator.T_w_Pn_day[i] * lopP8.Monthly[i].fd_nutz + fPw_aux_P0 * (24f - pGenerator.T_w_Pn_day[i]) * Math.Max(0f, lopP8.Monthly[i].fd_nutz - ld_h_rB[i]);

                // No recoverable losses are reported for DHW either.
                pGenerator.ResultsEnergyDHW.fQ_I_x[i] = 0f;
                pGenerator.ResultsEnergyDHW.fQ_x_aux[i] = pGenerator.Qw_aux[i];
                // Both output arrays are set to DHW output only. If the heating method runs
                // afterwards, it overwrites fQ_outg_g with heating plus this DHW output.
                pGenerator.fQ_outg_g[i] = lopP8.Monthly[i].fQ_w_outg;
                pGenerator.fQ_outg_w_g[i] = lopP8.Monthly[i].fQ_w_outg;
                // As for heating, months with zero fuel and aux keep the reset value.
                if ((pGenerator.Qw_aux[i] + pGenerator.Qw_f[i]) > 0)
                    pGenerator.fSPF_w[i] = pGenerator.fQ_outg_w_g[i] / (pGenerator.Qw_aux[i] + pGenerator.Qw_f[i]);
            }
            pGenerator.AddUp();
            // Annual DHW SPF comes from the annual totals.
            pGenerator.fSPF_w.fValue = pGenerator.fQ_outg_w_g.fValue / (pGenerator.Qw_aux.fValue + pGenerator.Qw_f.fValue);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Returns the DHW efficiency and aux powers through the ref parameters, from the first DHW
        /// bin or from fixed defaults.
        /// </summary>
        private void GetSorptionDhwParameters(ref float feta_w_op_a, ref float fPw_gen_aux_av, ref float fPw_aux_P0, P58HeatGeneratorSorptionHeatPump pLibraryValue)
        {
            // Defaults are used when standard data is requested or when there are no DHW bins,
            // which also keeps element 0 from being read on an empty list.
            if (pLibraryValue.bDataPerBin_Standard || pLibraryValue.DataPerBinDHW.Count == 0)
            {
                feta_w_op_a = 1f;

                // Air-to-air units get the larger default operating aux value, and all other types
                // get the smaller one.
                if (pLibraryValue.enumHeatPumpType == (short)P58Enums.HpHeatPumpType.AirToAir)
                    fPw_gen_aux_av = 0.022f;
                else
                    fPw_gen_aux_av = 0.012f;

                fPw_aux_P0 = 0.02f;
            }
            else
            {
                // Only the first DHW bin is used; any further bins are ignored.
                feta_w_op_a = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinDHW[0]).feta_x_op_a;
                fPw_gen_aux_av = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinDHW[0]).fPx_gen_aux_av;
                fPw_aux_P0 = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinDHW[0]).fPaux_P0;
            }
        }

        /// <summary>
        /// Fills the three curves either from the method-parameter tables or from the library's
        /// heating bins, one point per bin.
        /// </summary>
        protected void GetSorptionHeatingCurves(ref s21DPoint[] veta_Paux_eff_S, ref s21DPoint[] veta_Paux_eff_W, ref s21DPoint[] veta_Paux_eff_n_WP, P58HeatGeneratorSorptionHeatPump pLibraryValue, P58HeatGeneratorSorptionHeatPumpComponent pSystem)
        {
            if (pLibraryValue.bDataPerBin_Standard)
            {
                // The last argument selects the air-to-air tables.
                theAdditionalInterfaces.theP58MethodParameters.Get_eta_Paux_SorptionHeatpump(ref veta_Paux_eff_S, ref veta_Paux_eff_W, ref veta_Paux_eff_n_WP, pLibraryValue.enumHeatPumpType == (short)P58Enums.HpHeatPumpType.AirToAir);

                pLibraryValue.bAbsoluteValueForPh_gen_aux_av = false;
                // Derived from nominal output. Example: 10 gives fP_int_lower 2 and fP_n_WP 3.
                pLibraryValue.fP_int_lower = 0.2f * pSystem.fQdot_N;
                pLibraryValue.fP_n_WP = 0.3f * pSystem.fQdot_N;
            }
            else
            {
                // Each array gets one point per heating bin, in bin order.
                veta_Paux_eff_S = new s21DPoint[pLibraryValue.DataPerBinHeating.Count];
                veta_Paux_eff_W = new s21DPoint[pLibraryValue.DataPerBinHeating.Count];
                veta_Paux_eff_n_WP = new s21DPoint[pLibraryValue.DataPerBinHeating.Count];

                for (int i = 0; i < pLibraryValue.DataPerBinHeating.Count; i++)
                {
                    // The x value is the mean of the test flow and return temperatures. Example:
                    // 55 and 45 give 50. All three curves use the same x.
                    veta_Paux_eff_S[i].fx = (((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).ftheta_VA_Test + ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).ftheta_RA_Test) / 2f;
                    veta_Paux_eff_S[i].fy = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).feta_x_op_a;

                    veta_Paux_eff_W[i].fx = (((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).ftheta_VA_Test + ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).ftheta_RA_Test) / 2f;
                    veta_Paux_eff_W[i].fy = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).fPx_gen_aux_av;

                    veta_Paux_eff_n_WP[i].fx = (((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).ftheta_VA_Test + ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).ftheta_RA_Test) / 2f;
                    veta_Paux_eff_n_WP[i].fy = ((P58HeatGeneratorSorptionHeatPumpDataPerBin)pLibraryValue.DataPerBinHeating[i]).fPaux_P0;
                }
            }
        }

        /// <summary>
        /// Returns the library spread unless standard values are requested. Otherwise the two cp
        /// terms cancel, so the result equals Px_i × (ftheta_VA − ftheta_RA) / fQdot_x_max.
        /// </summary>
        private float CalculateDeltaTheta(P58HeatGeneratorHeatPumpComponent HP, P58HeatGeneratorHeatPump pLibraryValue, P5OperatingData pOp, int frost)
        {
            if (!pLibraryValue.bdeltatheta_B_Standard)
                return pLibraryValue.fdeltatheta_B;

            // The frost argument is passed as the month index into the bins' output.
            float Px_i = P0HP_Px_i_i(pLibraryValue, HP, frost);   // [kW]
            float fcp = 4190;                                                       // [J/kgK]
            float fdelta_theta_M = pLibraryValue.fdeltatheta_M;                     // [K]
            float result1 = 1000.0f * Px_i / (fcp * fdelta_theta_M);
            float result2 = pOp.fQdot_x_max * 1000 / (fcp * (pOp.Configuration.ftheta_VA - pOp.Configuration.ftheta_RA));
            // Example: Px_i 10, a flow-return difference of 20 and a maximum load of 8 give 10 ×
            // 20 / 8 = 25.
            return ((result1 / result2) * pLibraryValue.fdeltatheta_M);
        }

        protected internal override IBPArrayList Standard_DataPerBinHeating(short pHeatPumpDrive, short pHeatPumpType, short pAbsorptionHeatPumpType, short pGeneratorAge, string pObjectID, string pObjectName, P58Enums.HpHeatPumpExternalDataType enControlTypeHeatPump = P58Enums.HpHeatPumpExternalDataType.StandardValues)
        {
            // Delegates; the absorption type is passed on and used as cMode for non-electric
            // drives.
            return CreateStandardHeatingBins(pHeatPumpDrive, pHeatPumpType, pAbsorptionHeatPumpType, pGeneratorAge, pObjectID, pObjectName, enControlTypeHeatPump);
        }

        /// <summary>
        /// Always returns a list holding exactly one bin. The source-dependent values are set only
        /// for electric drives with a known type.
        /// </summary>
        protected internal override IBPArrayList Standard_DataPerBinDHW(short pHeatPumpDrive, short pHeatPumpType, short pGeneratorAge, string pObjectID, string pObjectName)
        {
            IBPArrayList pDataPerBin = new IBPArrayList();

            P58HeatGeneratorHeatPumpDataPerBin DataPerBin = new P58HeatGeneratorHeatPumpDataPerBin();
            // Sink temperature and fP_es_i are set before the type checks, so every returned bin
            // carries them.
            DataPerBin.ftheta_sink_i = 50f;       //die Start und Endtemp für die Senke ist immer gleich bei DHW-Betrieb
            DataPerBin.fP_es_i = 49f;         //auch die elektrische Aufnahmeleistung ist immer gleich

            string strWPType = "";

            // For drive 0, the four listed types share COP and relative output and differ only in
            // source temperature.
            if (pHeatPumpDrive == 0)
            {
                if (pHeatPumpType == (short)P58Enums.HpHeatPumpType.BrineToWater)
                {
                    strWPType += "BrineToWater";
                    DataPerBin.fCOP_w_t_i = 3.06f;
                    DataPerBin.fPhi_g_rel_i = 1f;
                    DataPerBin.ftheta_source_i = 0f;   //Quelle immer gleich bei DHW-Betrieb
                }
                else if (pHeatPumpType == (short)P58Enums.HpHeatPumpType.WaterToWater)
                {
                    strWPType += "WaterToWater";
                    DataPerBin.fCOP_w_t_i = 3.06f;
                    DataPerBin.fPhi_g_rel_i = 1f;
                    DataPerBin.ftheta_source_i = 10f;  //Quelle immer gleich bei DHW-Betrieb
                }
                else if (pHeatPumpType == (short)P58Enums.HpHeatPumpType.AirToWater)
                {
                    strWPType += "AirToWater";
                    DataPerBin.fCOP_w_t_i = 3.06f;
                    DataPerBin.fPhi_g_rel_i = 1f;
                    DataPerBin.ftheta_source_i = 7f;   //Quelle immer gleich bei DHW-Betrieb
                }
                else if (pHeatPumpType == (short)P58Enums.HpHeatPumpType.AirToAir)
                {
                    strWPType += "AirToAir";
                    DataPerBin.fCOP_w_t_i = 3.06f;
                    DataPerBin.fPhi_g_rel_i = 1f;
                    DataPerBin.ftheta_source_i = 7f;   //Quelle immer gleich bei DHW-Betrieb
                }
                else if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)31, "P58_Calculator_Error_0011", "Wärmepumpe: Standardwerte Elektrowärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Wasser, Sole-Wasser und Wasser-Wasser.", true);
            }
            else if (pHeatPumpDrive == 1)
            {
                // Gas-engine and absorption drives only raise an error here; their bin carries
                // just the common values.
                strWPType = "GasEngineDrivenHeatPump, ";
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)31, "P58_Calculator_Error_0012", "Wärmepumpe: Standardwerte gasmotorbetrieben Wärmepumpe nicht verfügbar.", true);
            }
            else if (pHeatPumpDrive == 2)
            {
                strWPType = "AbsorptionHeatPump, ";
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, (short)31, "P58_Calculator_Error_0013", "Wärmepumpe: Standardwerte Absorptionswärmepumpe nicht verfügbar.", true);
            }

            // The object ID is fixed, so every list produced here carries the same ID.
            DataPerBin.strObjectID = "StandardBoundaryBin1";
            DataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse 1 (PumpType: " + strWPType + ")";
            pDataPerBin.Add(DataPerBin);

            return pDataPerBin;
        }

        #endregion

        /// <summary>
        /// Builds one bin per tabulated class. The list of sink temperatures fixes how many blocks
        /// of classes there are and which sink each block gets.
        /// </summary>
        protected internal IBPArrayList CreateStandardHeatingBins(short cHeatPumpDrive, short cHeatPumpType, short cAbsorptionHeatPumpType,
            short cGeneratorAge, string strObjectID, string strObjectName, P58Enums.HpHeatPumpExternalDataType cControlTypeHeatPump)
        {
            // For non-electric drives, the absorption type is passed to the tables as the mode.
            short cMode = cAbsorptionHeatPumpType;
            IBPArrayList pDataPerBin = new IBPArrayList();
            int nBin = 0;

            int nQuellenSenkenkombinationen = 1;     //Ist nur für die elektrobetriebenen WP größer als eins (da separate Standardwerte je Quelle/Senke) für alle anderen WP-Typen gibt es nur je eine Quellen-Senkenkombination
            System.Collections.ArrayList v_thetax = new System.Collections.ArrayList();     //Standard-Parameter für die Senkentemperaturen der WP-Typen, P58-2015
            // Any choice other than StandardValues counts as external data and raises each COP
            // below.
            bool v_P58_Hp_Control_ExternalData = cControlTypeHeatPump == P58Enums.HpHeatPumpExternalDataType.StandardValues ? false : true;
            string strWPType = "";

            // For an electric drive, the number of sink temperatures comes from the table. A count
            // of zero reports an error and leads to no bins.
            if (cHeatPumpDrive == 0)//Elektrowärmepumpe
            {
                strWPType = "ElectricDrivenHeatPump, ";
                theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpSinks(cHeatPumpType, cAbsorptionHeatPumpType, cHeatPumpDrive, v_thetax);
                nQuellenSenkenkombinationen = v_thetax.Count;

                strWPType += cHeatPumpType.ToString();   //WP-Typ als String für die Ausgabe
                if (nQuellenSenkenkombinationen == 0 && theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(strObjectID, strObjectName, (short)31, "P58_Calculator_Error_0011", "Wärmepumpe: Standardwerte Elektrowärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Wasser, Sole-Wasser, Wasser-Wasser und Außenluft-Raumluft.", true);
            }
            else if (cHeatPumpDrive == 1)//Gasmotorwärmepumpe
            {
                strWPType = "GasEngineDrivenHeatPump, ";
                // Gas-engine air-to-water uses three fixed sinks and air-to-air uses one. Other
                // types get no sinks, so the later branch is skipped and the list stays empty.
                if (cHeatPumpType == (short)P58Enums.HpHeatPumpType.AirToWater)//Luft-Wasser
                {
                    nQuellenSenkenkombinationen = 3;
                    v_thetax.Add((float)40.0);
                    v_thetax.Add((float)50.0);
                    v_thetax.Add((float)55.0);
                    strWPType += "AirToWater";
                }
                else if (cHeatPumpType == (short)P58Enums.HpHeatPumpType.AirToAir)
                {
                    nQuellenSenkenkombinationen = 1;
                    v_thetax.Add((float)20.0);              //P58-2015
                    strWPType += "AirToWater";
                }
                else if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(strObjectID, strObjectName, (short)31, "P58_Calculator_Error_0014", "Wärmepumpe: Standardwerte gasmotorangetriebene Wärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Luft, Luft-Wasser und Luft-Luft.", true);
            }
            else if (cHeatPumpDrive == 2 && theAdditionalInterfaces.theEvents != null)                                       //Absorptionswärmepumpe
                theAdditionalInterfaces.theEvents.TriggerError(strObjectID, strObjectName, (short)31, "P58_Calculator_Error_0014", "Wärmepumpe: Bitte den Typ \"P58HeatGeneratorSorptionHeatPump\" für Absorptionswärmepumpen verwenden.", true);



            System.Collections.ArrayList veta_Pump = new System.Collections.ArrayList();
            System.Collections.ArrayList vPhi_g_i = new System.Collections.ArrayList();
            System.Collections.ArrayList vtheta_source_i = new System.Collections.ArrayList();
            //Werte je Klasse aus den P58 tabellarischen Standardwertarrays auslesen für die verschiedenen WP in P58-2015
            if (cHeatPumpDrive == 0)        //P58-2015 ElektroWP über extra fnk.
            {
                // Electric drives call the table functions once per sink, passing the lists to be
                // filled.
                for (int j = 0; j < nQuellenSenkenkombinationen; j++)       //je Schleifendurchlauf je eine Kombination aus Quelle und Senke auslesen und anschließend entsprechendes Array vergrößern
                {
                    theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpCOPorPhi(cHeatPumpType, cAbsorptionHeatPumpType, cGeneratorAge, false, (float)v_thetax[j], veta_Pump);
                    theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpCOPorPhi(cHeatPumpType, cAbsorptionHeatPumpType, cGeneratorAge, true, (float)v_thetax[j], vPhi_g_i);
                    theAdditionalInterfaces.theP58MethodParameters.GetHeatPumpSources(cHeatPumpType, cAbsorptionHeatPumpType, vtheta_source_i);
                }
                // This error is raised only when no COP was found at all.
                if (veta_Pump.Count == 0 && theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(strObjectID, strObjectName, (short)31, "P58_Calculator_Error_0011", "Wärmepumpe: Standardwerte Elektrowärmepumpe nicht verfügbar für diesen Typ.", true);
            }
            else if (v_thetax.Count > 0)    //P58-2015  für alle anderen WP
            {
                // This branch reads v_thetax[0], so it runs only with at least one sink
                // temperature in the list; otherwise no bins are made.
                veta_Pump = theAdditionalInterfaces.theP58MethodParameters.Get_COP_i_allBins(cHeatPumpDrive, cHeatPumpType, cMode, (float)v_thetax[0], cGeneratorAge);//Array holen mit alle Klassen
                vPhi_g_i = theAdditionalInterfaces.theP58MethodParameters.Get_Phi_g_i_allBins(cHeatPumpDrive, cHeatPumpType, cMode, (float)v_thetax[0]);                   //Array mit alle Klasseneinträgen
                vtheta_source_i = theAdditionalInterfaces.theP58MethodParameters.Get_theta_source_i_allBins(cHeatPumpDrive, cHeatPumpType, cMode);
                // Bins for further sinks are appended after those of the first, so the lists are
                // grouped by sink in the order of v_thetax.
                for (int j = 1; j < nQuellenSenkenkombinationen; j++)
                {
                    veta_Pump.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_COP_i_allBins(cHeatPumpDrive, cHeatPumpType, cMode, (float)v_thetax[j], cGeneratorAge));
                    vPhi_g_i.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_Phi_g_i_allBins(cHeatPumpDrive, cHeatPumpType, cMode, (float)v_thetax[j]));
                    vtheta_source_i.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_theta_source_i_allBins(cHeatPumpDrive, cHeatPumpType, cMode));     //P58-2015  für anderen WP ist das selbe immer
                }
            }

            // The bin count follows the COP list; the output and source lists are indexed with the
            // same i.
            nBin = veta_Pump.Count;
            //über alle Klassen Werte aus den Arrayslisten holen
            for (int i = 0; i < nBin; i++)
            {
                P58HeatGeneratorHeatPumpDataPerBin a_DataPerBin = new P58HeatGeneratorHeatPumpDataPerBin();
                // Example: bin 3 gets the ID "StandardBoundaryBin31".
                a_DataPerBin.strObjectID = "StandardBoundaryBin" + i.ToString() + (1).ToString();
                a_DataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + i.ToString() + "(PumpType: " + strWPType + ")";
                a_DataPerBin.fCOP_i = (float)veta_Pump[i];
                if (v_P58_Hp_Control_ExternalData) //falls externe Daten und nicht Standardwerte gewählt wurden, wird der COP um 0.3 erhöht
                    a_DataPerBin.fCOP_i += 0.3f;
                a_DataPerBin.fPhi_g_rel_i = (float)vPhi_g_i[i];
                a_DataPerBin.ftheta_source_i = (float)vtheta_source_i[i];
                // Sinks are assigned in equal blocks by integer division. Example: 30 bins and 3
                // sinks give bins 0–9 the first sink, 10–19 the second and 20–29 the third. With
                // one sink, every bin gets the first.
                if (i < (nBin / nQuellenSenkenkombinationen))
                    a_DataPerBin.ftheta_sink_i = (float)v_thetax[0];
                else if (i < (2 * nBin / nQuellenSenkenkombinationen))
                    a_DataPerBin.ftheta_sink_i = (float)v_thetax[1];
                else
                    a_DataPerBin.ftheta_sink_i = (float)v_thetax[2];
                pDataPerBin.Add(a_DataPerBin);
            }
            return pDataPerBin;
        }

        /// <summary>
        /// Returns the given temperature unchanged unless calculation is requested. It also stores
        /// fbeta_h_hp_a on the heat pump as a side effect.
        /// </summary>
        protected virtual float Standard_theta_t(float ptheta_t, bool bCalculate, P58HeatGeneratorHeatPumpComponent pHeatPump, DIN18599Building pBuilding, P5OperatingData pOp)
        {
            if (!bCalculate)
                return ptheta_t;

            int cMinTemp = -13;
            int cMaxTemp = -12;
            // The set temperature is truncated to whole degrees for the loop bound; 0 is replaced
            // by 21.
            int cStartVL = (int)pOp.ftheta_i_h_soll;

            if (cStartVL == 0)
                cStartVL = 21;
            // The load line keeps the fractional set temperature. Example: 20.5 gives a loop up to
            // 19 but a load computed with 20.5.
            float ftheta_soll = (int)pOp.ftheta_i_h_soll == 0 ? cStartVL : pOp.ftheta_i_h_soll;

            float fQdot = pOp.fQdot_x_max;

            // One slot per whole degree from −13 up to cStartVL − 1, indexed by temperature + 13.
            float[] arHeat = new float[cStartVL - cMinTemp];

            float[] vTemp = theAdditionalInterfaces.theP58MethodParameters.Get_n_year_hours_i(cMinTemp, cStartVL);

            float fsumx_heat = 0;
            for (int i = cMinTemp; i < cStartVL; i++)
            {
                // Linear load: full load at −12 and slightly more below it. Example with set
                // temperature 20: at −13 it is 33/32 of the load, and at 4 it is 16/32.
                arHeat[i - cMinTemp] = (ftheta_soll - i) / (ftheta_soll - cMaxTemp) * fQdot;
                // Hours per temperature weight the load; any negative product is dropped.
                fsumx_heat += Math.Max(0, arHeat[i - cMinTemp] * vTemp[i - cMinTemp]);
            }

            // d. P58-2015 (6)   Maß für die Leistungscharakteristik thermischer Erzeuger
            pHeatPump.fbeta_h_hp_a = pOp.fQ_x_outg / fsumx_heat;

            // Example with start 20 and ratio 0.8: 20 − 0.2 × 33 = 13.4, rounded to 13. With ratio
            // 0.4 the result is rounded to 0 and then raised to the minimum of 10. Math.Round
            // rounds halves to the even number.
            return (float)Math.Max(Math.Round(cStartVL - (1f - pHeatPump.fbeta_h_hp_a) * (cStartVL - cMinTemp)), 10);

        }

        /// <summary>
        /// With v_calculate_LT set, the source temperature per month comes from the ambient
        /// temperature or from fixed tables, depending on heat-pump type; otherwise it is a copy of
        /// vt_ref_i.
        /// </summary>
        protected P0MonthlyValue GetMonthlySourceTemperature(short cHeatPumpType, P58ResultsHeatPumpPerBin pResultsPerBin,
            P0AmbientTemperature cAmbientTemp, short cMode_forLT, bool v_calculate_LT, P0MonthlyValue vt_ref_i)
        {
            P0MonthlyValue vTemp = new P0MonthlyValue();
            if (v_calculate_LT)     //P58-2015 Senkentemperatur-Temperatur
            {
                switch (cHeatPumpType)
                {
                    // Both air-source types take the monthly ambient temperature.
                    case (short)P58Enums.HpHeatPumpType.AirToWater:
                        for (short i = 0; i < 12; i++)
                            vTemp[i] = cAmbientTemp.ftheta_i[i];
                        return vTemp;
                    case (short)P58Enums.HpHeatPumpType.AirToAir:
                        for (short i = 0; i < 12; i++)
                            vTemp[i] = cAmbientTemp.ftheta_i[i];
                        return vTemp;
                    case (short)P58Enums.HpHeatPumpType.BrineToWater:
                        // A cMode_forLT of 0 selects the first brine table, and any other value
                        // selects the second.
                        if (cMode_forLT == 0)
                            vTemp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_theta_Brine_Downhole_m());
                        else
                            vTemp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_theta_Brine_m());
                        return vTemp;
                    case (short)P58Enums.HpHeatPumpType.WaterToWater:
                        vTemp.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_theta_GroundWater_m());
                        return vTemp;
                    // Other types get a fresh P0MonthlyValue with nothing imported.
                    default:
                        return vTemp;
                }
            }
            vTemp.ImportP0MonthlyValue(vt_ref_i);
            return vTemp;
        }

        #region für P58-2015 neu

        /// <summary>
        /// With default control, the given temperature is replaced by −7 when both sides are
        /// outdoor air, and by −2 otherwise. Without default control it passes through unchanged.
        /// </summary>
        private float ApplyFrostLimit(float ftheta, bool v_P58_Hp_Control_Default, bool v_bAussenLuft_Aussenluft)
        {
            if (v_P58_Hp_Control_Default)        //P58-2015
            {
                if (v_bAussenLuft_Aussenluft)
                    return -7.0f;
                else
                    return -2.0f;
            }
            else
                return ftheta;
        }

        /// <summary>
        /// With default control the limit is always −10, whatever value is passed in.
        /// </summary>
        private float ApplyBrineFreezeLimit(float ftheta, bool v_P58_Hp_Control_Default)
        {
            if (v_P58_Hp_Control_Default)//P58-2015
                return -10;
            else
                return ftheta;
        }

        /// <summary>
        /// Heating output of the heat pump in month pMonth (kW): the largest output of its bins as
        /// CalculateHeatPumpBins has interpolated them, or the nominal output when the bins give
        /// none.
        /// </summary>
        private float P0HP_Px_i_i(P58HeatGeneratorHeatPump pLibraryValue, P58HeatGeneratorHeatPumpComponent pHeatPump, int pMonth)
        {
            float fPx = 0f;
            // The maximum starts at 0, so bins with negative or zero output never win, and with no
            // bins the nominal output is used.
            for (short n = 0; n < pHeatPump.sn_bin; n++)
            {
                fPx = Math.Max(fPx, pHeatPump.bin[n].fPhi_g_i[pMonth]);
            }
            return fPx > 0f ? fPx : pHeatPump.fQdot_N;
        }

        #endregion
    }
}
