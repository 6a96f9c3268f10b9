/*
 * Sizes a heat pump's nominal output and works out its monthly hot-water energy balance.
 * CalculateStandard_Qdot_N_HP sets the nominal output and mirrors it into the operating data and
 * the +7 capacity field. EstimateHeatPumpOutput derives the +7 capacity from a straight-line load
 * curve over whole-degree outside temperatures. Calculate_HeatPump_DHW runs in a fixed order:
 * reset the bins, settle capacity, load monthly source temperatures, get performance per bin,
 * split demand into back-up heat, single-mode hours and combined-mode hours, then compute final
 * energy, auxiliary energy and performance factors. All results are written onto the component
 * passed in.
 */
using System;

using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using P58eHeatPumpType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HpHeatPumpType;
using P58eHeatPumpDrive = DIN18599DataModel.DIN18599Enumerations.P58Enums.HpHeatPumpDrive;
using P58eCombinedOperationDHW = DIN18599DataModel.DIN18599Enumerations.Hp_CombinedOutput;

namespace DIN18599P58Calculator
{
    internal partial class GenerationCalculator : P58CalculatorGeneration
    {
        /// <summary>
        /// With bQdot_N_Standard set, nominal output is the maximum load times 24/22, so 11 kW
        /// becomes 12 kW. Otherwise a positive value on the generator is copied. If neither
        /// applies, fQdot_N keeps its earlier value, and that value is still mirrored below.
        /// </summary>
        protected virtual void CalculateStandard_Qdot_N_HP(P58HeatGeneratorHeatPumpComponent pHeatPump, P5OperatingData pOP)
        {
            if (pHeatPump.bQdot_N_Standard)
            {
                pHeatPump.fQdot_N = pOP.fQdot_x_max * 24.0f / 22.0f;
            }
            else if (
                (
                    (pHeatPump.Generator as P58HeatGeneratorHeatPump).fQdot_N
                    > 0.0f)
            )
            {
                pHeatPump.fQdot_N = (pHeatPump.Generator as P58HeatGeneratorHeatPump).fQdot_N;
            }

            // These two assignments run on every path, so the operating data and the +7 capacity
            // always end up equal to the component's fQdot_N.
            pOP.fQdot_N = pHeatPump.fQdot_N;
            pHeatPump.fPhi_hp_max_plus7 = pHeatPump.fQdot_N;
        }

        /// <summary>
        /// Load at each whole outside temperature from -13 up to thetaInside is linear: zero at the
        /// set point and fQdot_x_max at -12. The load times the yearly hours gives a heat sum.
        /// fbeta_h_hp_a is the delivered heat divided by that sum. The load at the bivalent
        /// temperature is then turned into a +7 capacity.
        /// </summary>
        private void EstimateHeatPumpOutput(P58HeatGeneratorHeatPumpComponent pHeatPump, P5OperatingData pOP)
        {
            int thetaMin = -13; int thetaDesign = -12;
            int thetaInside = (int)pOP.ftheta_i_h_soll;
            float thetaSetpoint = pOP.ftheta_i_h_soll;
            int thetaBivalent = (int)pHeatPump.ftheta_bp;
            // A set point of exactly zero is treated as unset and replaced by 21.
            if (thetaInside == 0)
            {
                thetaInside = 21;
                thetaSetpoint = 21f;
            }
            // Raising thetaInside past thetaBivalent makes the loop below reach the bivalent
            // index. For example, bivalent 22 and set point 21 give thetaInside 23.
            if (thetaInside <= thetaBivalent)
            {
                thetaInside = thetaBivalent + 1;
            }

            float loadMax = pOP.fQdot_x_max;
            // Index 0 is -13, so a set point of 21 gives 34 entries. The hours array from the next
            // line is read with the same offset.
            float[] loads = new float[thetaInside - thetaMin];
            float[] hours = theAdditionalInterfaces.theP58MethodParameters.Get_n_year_hours_i(thetaMin, thetaInside);
            float sumEnergy = 0f;
            for (int theta = thetaMin; theta < thetaInside; theta++)
            {
                // With set point 20, theta -12 gives the full loadMax and theta 0 gives 20/32 of
                // it. Temperatures above the set point give negative loads, which the Max below
                // keeps out of the sum.
                loads[theta - thetaMin] = (thetaSetpoint - theta) / (thetaSetpoint - thetaDesign) * loadMax;
                sumEnergy += System.Math.Max(0f, loads[theta - thetaMin] * hours[theta - thetaMin]);
            }
            // If sumEnergy is zero, the float division yields Infinity or NaN and does not throw.
            pHeatPump.fbeta_h_hp_a = pOP.fQ_x_outg / sumEnergy;
            float loadBivalent = loads[thetaBivalent - thetaMin];
            // Capacity at the bivalent point is the load there minus the design-point load share
            // the heat pump does not cover (1 - fbeta_h_hp_a), floored at zero. If thetaBivalent
            // is below thetaMin, the index falls outside loads and this throws.
            float capacity = System.Math.Max(loadBivalent - loads[thetaDesign - thetaMin] * (1f - pHeatPump.fbeta_h_hp_a), 0f);
            // Example: a bivalent point of -2 divides the capacity by 1 + 0.035 × 5 = 1.175. Only
            // fPhi_hp_max_plus7 is written; fQdot_N is left alone.
            float capacityPlus7 = capacity / (1f + 0.035f * (thetaBivalent + 7f));
            pHeatPump.fPhi_hp_max_plus7 = capacityPlus7 * 1.49f;
        }

        protected internal override void Calculate_HeatPump_DHW(P58HeatGeneratorHeatPumpComponent pHeatPump, P8OperatingData pOP, DIN18599Building pBuilding)
        {
            P58HeatGeneratorHeatPump generator = (P58HeatGeneratorHeatPump)pHeatPump.Generator;
            // Four heating bins are used, and the combined-hours sum further down reads exactly
            // sn_bin of them.
            pHeatPump.sn_bin = 4;
            // Clearing the hot-water bin keeps values from an earlier pass out of this one.
            pHeatPump.binDHW.Reset();
            // With standard per-bin data, the hot-water data is reset. For combined heat pumps,
            // the heating bins are also rebuilt from drive, type, age and control type.
            if (generator.bDataPerBin_Standard)
            {
                this.ResetDhwDataClass(generator);
                if (pHeatPump.bCombinedHeatPump)
                {
                    generator.DataPerBinHeating = this.CreateStandardHeatingBins(
                        generator.enumHeatPumpDrive, generator.enumHeatPumpType, generator.enumAirToAirHeatPumpType,
                        generator.sGeneratorAge, generator.strObjectID, generator.strName, generator.enControlTypeHeatPump);
                }
            }
            // When output is relative to the lowest class, the +7 capacity is the output divided
            // by 0.64, so 6.4 becomes 10. In the standard case, fQdot_N is also overwritten with
            // that value.
            if (pHeatPump.bCombinedHeatPump)
            {
                if (pHeatPump.bQdot_N_Standard)
                {
                    if (pHeatPump.bQDotNIsRelativeToLowestClass)
                    {
                        pHeatPump.fPhi_hp_max_plus7 = pOP.fQdot_N / 0.64f;
                        pHeatPump.fQdot_N = pHeatPump.fPhi_hp_max_plus7;
                    }
                    else
                    {
                        pHeatPump.fPhi_hp_max_plus7 = pHeatPump.fQdot_N;
                    }
                }
                else if (pHeatPump.bQDotNIsRelativeToLowestClass)
                {
                    pHeatPump.fPhi_hp_max_plus7 = pHeatPump.fQdot_N / 0.64f;
                }
                else
                {
                    pHeatPump.fPhi_hp_max_plus7 = pHeatPump.fQdot_N;
                }
            }
            else if (pHeatPump.bQdot_N_Standard)
            {
                pHeatPump.fQdot_N = pOP.fQdot_N;
            }

            // These monthly hours are the divisor in the operating-time formula below.
            pHeatPump.fHH_t.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_n_theta_x(50f, 50f));
            // Air sources take the monthly outside temperatures as input to
            // CalcAirSourceTemperature.
            if (generator.enumHeatPumpType == P58eHeatPumpType.Luft_Wasser || generator.enumHeatPumpType == P58eHeatPumpType.Luft_Luft)
            {
                for (short i = 0; i < 12; i++)
                {
                    pHeatPump.AirSourceTemperature.ft_h[i] = pOP.Monthly[i].ft_x;
                }
                this.CalcAirSourceTemperature(pHeatPump.AirSourceTemperature, pBuilding, pHeatPump.bAirSourceIsOutsideTemperature);
                if (pHeatPump.bHeatExchangerBeforeHeatPump)
                {
                    pHeatPump.feta_WUET = this.Standard_eta_WUET(pHeatPump.beta_WUET_Standard, pHeatPump.feta_WUET, pHeatPump.bGroundAirHeatExchange);
                    for (short j = 0; j < 12; j++)
                    {
                        // The exhaust-air temperature moves from the source temperature toward the
                        // outside temperature by the fraction feta_WUET. For example, 20 and 0
                        // with 0.6 give 12. It overwrites ftheta_i, so the bin uses the cooled
                        // value.
                        pHeatPump.ftheta_Fortluft[j] = pHeatPump.AirSourceTemperature.ftheta_i[j] - (pHeatPump.AirSourceTemperature.ftheta_i[j] - pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[(int)j]) * pHeatPump.feta_WUET[j];
                        pHeatPump.AirSourceTemperature.ftheta_i[j] = pHeatPump.ftheta_Fortluft[j];
                    }
                }
                pHeatPump.binDHW.ftheta_source_i.ImportFloatArray(pHeatPump.AirSourceTemperature.ftheta_i.fValues);
            }
            else
            {
                // Other source types take the monthly temperature from the type, the first heating
                // bin, the brine source type and either the standard or the entered source value.
                pHeatPump.binDHW.ftheta_source_i = this.GetMonthlySourceTemperature(generator.enumHeatPumpType, pHeatPump.bin[0], pHeatPump.AirSourceTemperature, generator.enumBrineSourceType, pHeatPump.bThetaSource_Standard, pHeatPump.fThetaSource);
            }
            // Parallel operation with heat-pump priority first gets combined performance from data
            // set 4. Otherwise the combined COP is fixed at 1. The heating data set then falls
            // back from 3 to 2 to 0, whichever is present first.
            if (pHeatPump.bCombinedHeatPump)
            {
                IBPArrayList iBPArrayList = null;
                if (pHeatPump.enumCombinedOperation == P58eCombinedOperationDHW.Parallele_Priorisierung_WP)
                {
                    iBPArrayList = generator.GetDataPerBin(4);
                    this.CalculateCombiPerformance(pHeatPump, iBPArrayList, pOP, generator.bOutputCapacityIsRelative, true);
                }
                else
                {
                    pHeatPump.binDHW.fCOP_combi_i.SetConstantValues(1f);
                }
                iBPArrayList = generator.GetDataPerBin(0);
                if (generator.GetDataPerBin(2) != null)
                {
                    iBPArrayList = generator.GetDataPerBin(2);
                }
                if (generator.GetDataPerBin(3) != null)
                {
                    iBPArrayList = generator.GetDataPerBin(3);
                }
                this.CalculateCombiPerformance(pHeatPump, iBPArrayList, pOP, generator.bOutputCapacityIsRelative, false);
            }
            else
            {
                // Heat pumps that are not combined get their performance from a fixed exergetic
                // efficiency applied to fQdot_N.
                CalculateCorrectionWithFixedExergeticEfficiency(pHeatPump, pHeatPump.fQdot_N);
            }
            // A mean storage temperature near zero counts as unset and is replaced by the standard
            // value.
            if (pOP.ftheta_w_m < 0.0001f)
            {
                pOP.ftheta_w_m = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage_2018(true);
            }
            // Back-up heat is the share of the cold-to-thetaMax range above the heat pump's upper
            // limit. With storage 55 (thetaMax 60), cold water 10 and upper limit 55, this is
            // 5/50, so 10 %. If thetaMax is not above the cold-water temperature, this block is
            // skipped and the earlier values remain.
            float thetaMax = pOP.ftheta_w_m + 5f;
            float thetaCold = theAdditionalInterfaces.theP58MethodParameters.Get_theta_k();
            if (thetaMax - thetaCold > 0f)
            {
                for (short i = 0; i < 12; i++)
                {
                    pHeatPump.fQ_w_outg_bu[i] = pOP.Monthly[i].fQ_w_outg * ((thetaMax - System.Math.Min(generator.ftheta_upper_hp, thetaMax)) / (thetaMax - thetaCold));
                    if (pOP.Monthly[i].fQ_w_outg > 0f)
                    {
                        // fQ_w_f_bu_t still holds its value from before this call, because it is
                        // only recomputed further down.
                        pHeatPump.fp_bu_w[i] = (pHeatPump.fQ_w_outg_bu[i] + pHeatPump.fQ_w_f_bu_t[i]) / pOP.Monthly[i].fQ_w_outg;
                    }
                    else
                    {
                        pHeatPump.fp_bu_w[i] = 0f;
                    }
                }
            }
            for (short i = 0; i < 12; i++)
            {
                // Example: 744 hours, 62 blocked hours and 31 use days give 682 × 744 / 744 = 682
                // hours.
                pHeatPump.binDHW.t_op_max[i] = (pHeatPump.fHH_t[i] - pHeatPump.t_off_hp[i]) * pOP.Monthly[i].fd_nutz * 24.0f / pHeatPump.fHH_t[i];
                if (pHeatPump.bCombinedHeatPump && pHeatPump.enumCombinedOperation == P58eCombinedOperationDHW.Parallele_Priorisierung_WP)
                {
                    // First the combined mode alone is tried. If that needs more than the allowed
                    // hours, the combined hours are solved so that single mode at maximum hours
                    // plus combined mode cover the demand. The result is clamped between 0 and the
                    // summed bin limit, or 744 when that limit is zero.
                    pHeatPump.binDHW.t_w_gen_op_combi[i] = (pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i]) / pHeatPump.binDHW.P_gen_combi[i];
                    float tCombiMax = 0f;
                    for (short k = 0; k < pHeatPump.sn_bin; k++)
                    {
                        tCombiMax += pHeatPump.bin[(int)k].t_gen_op_combi_max_i[i];
                    }
                    if (tCombiMax <= 0.0001f)
                    {
                        tCombiMax = 744f;
                    }
                    if (pHeatPump.binDHW.t_w_gen_op_combi[i] > pHeatPump.binDHW.t_op_max[i])
                    {
                        float tCombi = (pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i] - pHeatPump.binDHW.P_gen_sng[i] * pHeatPump.binDHW.t_op_max[i]) / (pHeatPump.binDHW.P_gen_combi[i] - pHeatPump.binDHW.P_gen_sng[i]);
                        pHeatPump.binDHW.t_w_gen_op_combi[i] = System.Math.Min(System.Math.Max(tCombi, 0f), tCombiMax);
                    }
                    // Single-mode hours cover the remainder. Tiny values are zeroed and the result
                    // is capped at the maximum hours. fQ_w_f_bu_t is not updated on this path.
                    float tSng = (pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i] - pHeatPump.binDHW.P_gen_combi[i] * pHeatPump.binDHW.t_w_gen_op_combi[i]) / pHeatPump.binDHW.P_gen_sng[i];
                    if (tSng < 0.0001f)
                    {
                        tSng = 0f;
                    }
                    pHeatPump.binDHW.t_w_gen_op_sng[i] = System.Math.Min(tSng, pHeatPump.binDHW.t_op_max[i]);
                }
                else
                {
                    pHeatPump.binDHW.t_w_gen_op_sng[i] = System.Math.Min((pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i]) / pHeatPump.binDHW.P_gen_sng[i], pHeatPump.binDHW.t_op_max[i]);
                    pHeatPump.binDHW.t_w_gen_op_combi[i] = 0f;
                    // Whatever single mode cannot cover becomes the shortfall, which feeds fp_bu_w
                    // on a later pass. Amounts below 0.005 are dropped.
                    pHeatPump.fQ_w_f_bu_t[i] = System.Math.Max(0f, pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i] - pHeatPump.binDHW.P_gen_sng[i] * pHeatPump.binDHW.t_w_gen_op_sng[i] - pHeatPump.binDHW.P_gen_combi[i] * pHeatPump.binDHW.t_w_gen_op_combi[i]);
                    if (pHeatPump.fQ_w_f_bu_t[i] < 0.005)
                    {
                        pHeatPump.fQ_w_f_bu_t[i] = 0f;
                    }
                }
                pHeatPump.binDHW.ft_i[i] = pHeatPump.binDHW.t_w_gen_op_sng[i] + pHeatPump.binDHW.t_w_gen_op_combi[i];
                pHeatPump.ft_ON_w_aux[i] = pHeatPump.binDHW.t_w_gen_op_sng[i] + pHeatPump.binDHW.t_w_gen_op_combi[i];
            }
            pHeatPump.fQ_w_g.Reset();
            pHeatPump.fQ_outg_w_WP.Reset();
            for (short i = 0; i < 12; i++)
            {
                switch (generator.enumHeatPumpDrive)
                {
                    case P58eHeatPumpDrive.Elektromotor:
                        // Electric drives: final energy is the heat of each mode divided by that
                        // mode's COP.
                        pHeatPump.fQ_w_f_1[i] = pHeatPump.binDHW.P_gen_sng[i] * pHeatPump.binDHW.t_w_gen_op_sng[i] / pHeatPump.binDHW.fCOP_sin_i[i] + pHeatPump.binDHW.P_gen_combi[i] * pHeatPump.binDHW.t_w_gen_op_combi[i] / pHeatPump.binDHW.fCOP_combi_i[i];
                        break;
                    case P58eHeatPumpDrive.Gasmotor:
                        // Gas drives read fQ_x_aux before it is rewritten below, so it still holds
                        // the values from before this call. Any other drive type leaves fQ_w_f_1
                        // as it was.
                        pHeatPump.fQ_w_f_1[i] = ((1f - generator.fp_rd_mot) * pOP.Monthly[i].fQ_w_outg - pHeatPump.fk_rd_g * pHeatPump.ResultsEnergyDHW.fQ_x_aux[i]) / pHeatPump.binDHW.fCOP_sin_i[i] * pHeatPump.ff_HsHi;
                        break;
                }
                pHeatPump.fQ_outg_w_WP[i] = pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i];
            }
            if (generator.enumHeatPumpType == P58eHeatPumpType.Luft_Luft)
            {
                generator.fPhi_prim_aux = 0f;
            }
            else
            {
                // Air-to-air units have no primary-side auxiliary power.
                generator.fPhi_prim_aux = base.Standard_Phi_aux(generator.bPhi_prim_aux_Standard, generator.fPhi_prim_aux, generator.fdeltap_prim, generator.fVdot_prim, generator.feta_aux);
            }
            float sumOutput = 0f;
            float sumInput = 0f;
            for (short i = 0; i < 12; i++)
            {
                pHeatPump.fQ_w_g_aux[i] = generator.fPhi_prim_aux * pHeatPump.ft_ON_w_aux[i];
                // Back-up heat is recomputed from fp_bu_w, replacing the first estimate so that it
                // now includes the shortfall. AddUp refreshes fValue, which the check below reads.
                pHeatPump.fQ_w_outg_bu[i] = pOP.Monthly[i].fQ_w_outg * pHeatPump.fp_bu_w[i];
                pHeatPump.fQ_w_outg_bu.AddUp();
                // Integrated back-up, or a monovalent system that needs back-up heat, counts that
                // heat directly as final energy. The warning fires once, for month 0 on the last
                // iteration. The bivalent case without an integrated system leaves fQ_w_f_bu
                // untouched.
                if (pHeatPump.bIntegratedBackupSystemDHW)
                {
                    pHeatPump.fQ_w_f_bu[i] = pHeatPump.fQ_w_outg_bu[i];
                }
                else if (!pHeatPump.bBivalentOperationDHW && pHeatPump.fQ_w_outg_bu.fValue > 0.0001f)
                {
                    pHeatPump.fQ_w_f_bu[i] = pHeatPump.fQ_w_outg_bu[i];
                    if (bLastIteration && i == 0 && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, 30, "P58_Calculator_Warning_0003", "Wärmepumpe: monovalenter Betrieb reicht nicht aus (TWW). Bitte prüfen Sie die obere Temperaturgrenze, die Leistung der Wärmepumpe und die Sperrzeiten, oder welchseln Sie in bivalenten Betrieb. Es wird zur korrekten Berechnung ein Heizstab angenommen.");
                    }
                }
                pHeatPump.fQ_w_f[i] = pHeatPump.fQ_w_f_1[i] + pHeatPump.fQ_w_f_bu[i];
                pHeatPump.fQ_w_in[i] = pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g[i];
                // A monthly SPF exists only when there is input. Bivalent systems with a separate
                // back-up leave its heat out of the output. Both sums feed the annual value.
                if (pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g_aux[i] > 0f)
                {
                    float output;
                    if (pHeatPump.bBivalentOperationDHW && !pHeatPump.bIntegratedBackupSystemDHW)
                    {
                        output = pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i];
                    }
                    else
                    {
                        output = pOP.Monthly[i].fQ_w_outg;
                    }
                    pHeatPump.fSPF_w[i] = output / (pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g_aux[i]);
                    sumOutput += output;
                    sumInput += pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g_aux[i];
                }
                pHeatPump.ResultsEnergyDHW.fQ_x[i] = pHeatPump.fQ_w_g[i];
                pHeatPump.ResultsEnergyDHW.fQ_x_aux[i] = pHeatPump.fQ_w_g_aux[i];
                pHeatPump.ResultsEnergyDHW.fQ_I_x[i] = pHeatPump.fQ_w_g[i];
                // fQ_outg_g adds to its existing value, while fQ_outg_w_g is overwritten.
                pHeatPump.fQ_outg_g[i] += pOP.Monthly[i].fQ_w_outg;
                pHeatPump.fQ_outg_w_g[i] = pOP.Monthly[i].fQ_w_outg;
            }
            if (sumInput > 0f)
            {
                // With no input at all, the annual SPF keeps its previous value.
                pHeatPump.fSPF_w.fValue = sumOutput / sumInput;
            }
            pHeatPump.fQ_w_in.AddUp();
            pHeatPump.AddUp();
        }
    }
}
