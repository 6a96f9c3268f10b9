/*
 * Computes monthly domestic hot water results for two DIN 18599 generator types, a boiler and a
 * solar thermal system. Both methods read the operating data pOP, loop over twelve months and
 * write losses, delivered output and auxiliary energy into the component's result arrays. The
 * boiler path derives full-load hours per day from monthly demand and splits its losses into a
 * full-load part and a standby part. The solar path either takes external simulation values or
 * estimates an annual yield, spreads it over the months and caps each month at that month's
 * demand.
 */
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using BeldeRen;

namespace QuavoNix.P58Calculator2011
{
    internal partial class P58Calc2011Generation : DIN18599P58Calculator.P58CalculatorGeneration
    {
        internal P58Calc2011Generation(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
        }

        protected internal override void Calculate_Boiler_DHW(P58HeatGeneratorBoilerComponent pBoiler, P8OperatingData pOP)
        {
            // fill base data
            Parameter_BoilerHeatingDHW(pBoiler);

            // A combined boiler or no fz hours keeps the mean generator temperature at 40.
            // Otherwise fz hours count at 50 and the rest of the day at 40: for fz = 6, (300 +
            // 720) / 24 = 42.5.
            if (pBoiler.bCombinedBoiler || pOP.fz <= 0)
            {
                pBoiler.ftheta_g_m = 40;
            }
            else
            {
                pBoiler.ftheta_g_m = (50 * pOP.fz + 40 * (24 - pOP.fz)) / 24.0f;
            }

            for (short s = 0; s < 12; s++)
            {
                // A zero or negative product skips the month and leaves its arrays untouched. This
                // also keeps fQdot_N, fd_nutz and feta_k_Pn away from the divisions below.
                if (pBoiler.feta_k_Pn * pOP.Monthly[s].fd_nutz * pBoiler.fQdot_N > 0)
                {
                    // Full-load hours per usage day are the month's output divided by nominal
                    // power times usage days.
                    pBoiler.ft_w_100[s] = pOP.Monthly[s].fQ_w_outg / (pBoiler.fQdot_N * pOP.Monthly[s].fd_nutz);
                    // Scales fq_B70 from its 50 K reference difference (70 minus 20) to the actual
                    // generator-to-ambient difference, clamped at zero. With ftheta_g_m = 40 and
                    // ftheta_i = 20, it is 0.4 × fq_B70.
                    pBoiler.fq_B_theta_w[s] = pBoiler.fq_B70 * (float)System.Math.Max(0, pBoiler.ftheta_g_m - pBoiler.AmbientTemperature.ftheta_i[s]) / (70 - 20);
                    // Standby loss per day covers only the usage hours not spent at full load.
                    pBoiler.fQ_B_w[s] = pBoiler.fq_B_theta_w[s] * pBoiler.fQdot_N / pBoiler.feta_k_Pn * (pOP.ft_nutz_d - pBoiler.ft_w_100[s]) * pBoiler.ff_HsHi;
                    // Daily loss at full load: the (f_HsHi - eta) / eta excess applied to the
                    // output of a usage day.
                    pBoiler.fQ_w_g_100[s] = (pBoiler.ff_HsHi - pBoiler.feta_k_Pn) / pBoiler.feta_k_Pn * pOP.Monthly[s].fQ_w_outg / pOP.Monthly[s].fd_nutz;

                    // Full-load losses count on every usage day. Standby losses count only on
                    // usage days beyond fd_h_rB, and that difference is clamped at zero.
                    pBoiler.ResultsEnergy.fQ_x[s] = pBoiler.fQ_w_g_100[s] * pOP.Monthly[s].fd_nutz + pBoiler.fQ_B_w[s] * (float)System.Math.Max(0, pOP.Monthly[s].fd_nutz - pOP.Monthly[s].fd_h_rB);
                    pBoiler.fQ_outg_g[s] = pOP.Monthly[s].fQ_w_outg;
                    pBoiler.fQ_outg_w_g[s] = pOP.Monthly[s].fQ_w_outg;

                    // fq_s_theta_w is half of the standby loss factor for atmospheric gas boilers
                    // and three quarters otherwise.
                    if (pBoiler.bAtmosphericGasBoiler)
                    {
                        pBoiler.fq_s_theta_w[s] = 0.5f * pBoiler.fq_B_theta_w[s];
                    }
                    else
                    {
                        pBoiler.fq_s_theta_w[s] = 0.75f * pBoiler.fq_B_theta_w[s];
                    }

                    // Unlike fQ_x, this has no ff_HsHi factor. The full-load hours count on every
                    // usage day, while the remaining hours count only on days beyond fd_h_rB.
                    pBoiler.ResultsEnergy.fQ_I_x[s] = pBoiler.fq_s_theta_w[s] * pBoiler.fQdot_N / pBoiler.feta_k_Pn * ((pOP.ft_nutz_d - pBoiler.ft_w_100[s]) * (float)System.Math.Max(0, pOP.Monthly[s].fd_nutz - pOP.Monthly[s].fd_h_rB) + pBoiler.ft_w_100[s] * pOP.Monthly[s].fd_nutz);
                    // Auxiliary energy is full-load power for the full-load hours on all usage
                    // days, plus standby power for the other 24 - t hours on days beyond fd_h_rB.
                    pBoiler.ResultsEnergy.fQ_x_aux[s] = pBoiler.fP_aux_Pn * pBoiler.ft_w_100[s] * pOP.Monthly[s].fd_nutz + pBoiler.fP_aux_P0 * (24 - pBoiler.ft_w_100[s]) * (float)System.Math.Max(0, pOP.Monthly[s].fd_nutz - pOP.Monthly[s].fd_h_rB);
                }
            }
        }

        protected internal override void Calculate_Solar_DHW(P58HeatGeneratorSolarComponent pSolar, P8OperatingData pOP, DIN18599Building pBuilding, bool bCombinedHeatingDHW = false)
        {
            // Generator Zuweisen
            P58HeatGeneratorSolar pSolarGeneratorData = (P58HeatGeneratorSolar)pSolar.Generator;
            if (pSolar.ExternalDataFromSimulation_DHW != null)
            {
                pSolar.ExternalDataFromSimulation_DHW.AddUp();
            }
            // External monthly yields are used only when the data exists and its fValue is
            // positive. Each month is capped at that month's demand.
            if (pSolar.ExternalDataFromSimulation_DHW != null && pSolar.ExternalDataFromSimulation_DHW.fValue > 0)
            {
                for (short i = 0; i < 12; i++)
                {
                    pSolar.fQ_w_sol[i] = System.Math.Min(pSolar.ExternalDataFromSimulation_DHW[i], pOP.Monthly[i].fQ_w_outg);
                }
            }
            else
            {
                int[] DaysPerMonth = new int[12];
                DaysPerMonth = Utilities.GetDaysPerMonth();
                P58StorageComponent pStorage = null;

                if (pSolar.strLinkedStorageDHWID != null)
                {
                    pStorage = pSolar.LinkedStorageDHW;
                }

                // The second argument is the inverse of bCombinedHeatingDHW.
                Parameter_Solar(pSolar, !bCombinedHeatingDHW, pOP.bIsNonResidential, pOP.fQ_w_b_d, pOP.fd_op_a);

                if (pSolar.bQ_sys_ExternalData)
                {
                    pSolar.fQ_sys = pSolar.fQ_sys_External;
                }
                else
                {
                    // Without an external value, the system yield is a linear expression in the
                    // collector parameters, multiplied by the collector area fA_c.
                    pSolar.fQ_sys = (271.0f * pSolarGeneratorData.feta_0 - 18.8f * pSolarGeneratorData.fk_1 - 653 * pSolarGeneratorData.fk_2 + 172 * pSolarGeneratorData.fIAM_50 - 0.792f * pSolarGeneratorData.fc - 20.7f) * pSolar.fA_c;
                }
                // With zero demand, fslr and ff_slr are not set here and keep whatever values they
                // already hold. Example: fA_c = 5 and fQ_w_outg = 2500 give fslr = 0.002 and
                // ff_slr ≈ 3.145 - 2.166 ≈ 0.979.
                if (pOP.fQ_w_outg > 0)
                {
                    pSolar.fQ_w_outg_a = pOP.fQ_w_outg;
                    pSolar.fslr = pSolar.fA_c / pSolar.fQ_w_outg_a;
                    pSolar.ff_slr = 0.000697f * (float)System.Math.Log(pSolar.fslr) / pSolar.fslr + 0.00629f / pSolar.fslr;
                }
                // Requiring a positive product of demand and aux volume avoids using a zero demand
                // in the division.
                if (pStorage != null && (pOP.fQ_w_outg) * pStorage.fV_s_aux > 0)
                {
                    pSolar.ff_s_V_aux = 1.12f - (2.36f * pStorage.fV_s_aux) / (pOP.fQ_w_outg);
                }
                else
                {
                    pSolar.ff_s_V_aux = 1.12f;
                }

                if (pStorage != null && (pOP.fQ_w_outg) * pStorage.fV_s_aux > 0)
                {
                    pSolar.ff_s_loss = 1.22f - 0.464f * (float)System.Math.Sqrt(pOP.fQ_w_outg) * pStorage.fq_B_s / (pStorage.fV_s_aux);
                }
                else
                {
                    pSolar.ff_s_loss = 1.22f;
                }
                // A storage aux volume above 1000 overrides both storage factors to 1, whatever
                // the formulas above gave.
                if (pStorage != null && pStorage.fV_s_aux > 1000)
                {
                    pSolar.ff_s_loss = 1;
                    pSolar.ff_s_V_aux = 1;
                }

                pSolar.ff_NA = theAdditionalInterfaces.theP58MethodParameters.Get_f_NA_P8(pSolar.fSlope, pSolar.fOrientation);
                // Verwendeter Store muss berechnet werden
                pSolar.fQ_w_s_a = 0;

                // Sums the linked storage's monthly fQ_x values. The sum stays 0 when no storage
                // is linked.
                for (short s = 0; s < 12; s++)
                {
                    if (pStorage != null)
                    {
                        pSolar.fQ_w_s_a = pSolar.fQ_w_s_a + pStorage.ResultsEnergy.fQ_x[s];
                    }
                }
                pSolar.fQ_w_sol_a = pSolar.fQ_sys * pSolar.ff_NA * pSolar.ff_slr * pSolar.ff_s_V_aux * pSolar.ff_s_loss + pSolar.fQ_w_s_a;
                // A negative annual yield raises an error, except for reference buildings or when
                // no event handler is set. The yield is then clamped to zero in every case.
                if (pSolar.fQ_w_sol_a < 0 && !pBuilding.IsReferenceBuilding && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError("", 31, "P58_Calculator_Error_0036", pSolar.strName, true);
                }
                pSolar.fQ_w_sol_a = (float)System.Math.Max(0, pSolar.fQ_w_sol_a);

                // Monthly Solar Data
                pSolar.ff_M.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_f_M_P8());

                // Climate data may replace the default monthly fractions before they are summed.
                if (pSolar.bUseClimateForMonthlyContribution)
                {
                    UseClimateForMonthlyContribution(pSolar, pBuilding.ResultsParameterBuilding.ClimaticZone);
                }

                pSolar.ff_M.AddUp();
                for (short s = 0; s < 12; s++)
                {
                    // Each month receives its fraction of the annual yield, capped at that month's
                    // demand.
                    pSolar.fQ_w_sol[s] = System.Math.Min(pSolar.ff_M[s] * pSolar.fQ_w_sol_a, pOP.Monthly[s].fQ_w_outg);
                }
            }
            // Both branches reach this sum over the monthly solar output.
            pSolar.fQ_w_sol.AddUp();

            for (short s = 0; s < 12; s++)
            {
                if (pSolar.ExternalDataFromSimulation_Aux_DHW != null)
                {
                    pSolar.fQ_w_g_aux[s] = pSolar.ExternalDataFromSimulation_Aux_DHW[s];
                }
                else
                {
                    // Without external aux data, auxiliary energy is either 5% of the monthly
                    // solar output or pump power times monthly pump hours divided by 1000.
                    if (pSolarGeneratorData.bQ_w_g_aux_Standard)
                    {
                        pSolar.fQ_w_g_aux[s] = 0.05f * pSolar.fQ_w_sol[s];
                    }
                    else
                    {
                        // laut DINTS, änderung
                        pSolar.fQ_w_g_aux[s] = pSolar.fP_P_sol * pSolar.ft_P_sol[s] / 1000;
                    }
                }

                // In combined heating and DHW mode, only fQ_w_sol and fQ_w_g_aux are filled. The
                // result and output arrays are left for the caller.
                if (!bCombinedHeatingDHW)
                {
                    pSolar.ResultsEnergy.fQ_x[s] = pSolar.fQ_w_sol[s];
                    pSolar.fQ_outg_g[s] = pOP.Monthly[s].fQ_w_outg;
                    pSolar.fQ_outg_w_g[s] = pOP.Monthly[s].fQ_w_outg;
                    pSolar.ResultsEnergy.fQ_x_aux[s] = pSolar.fQ_w_g_aux[s];
                }
            }
        }
    }
}
