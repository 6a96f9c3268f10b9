/*
 * Computes a zone's internal heat sources and sinks from persons, facilities, goods and lighting,
 * and writes them into the zone's P2 result objects for the twelve months and for the July and
 * September maximum cooling cases. Each zone method first calls DetermineInternalSourcesLighting,
 * which stores the monthly lighting share. It then sets the person, facility and goods shares on
 * the same objects and calls AddUp, so the totals include lighting. Conditioned zones write to the
 * heating and cooling balance results, and unconditioned zones to the Theta_u_h and Theta_u_c
 * results. Apart from lighting, each month receives the same values.
 */
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P2HeatingCooling;


namespace DIN18599P2Calculator
{
    /// <summary>
    /// Has no fields; every method reads its inputs from, and writes its results to, the P0Zone it
    /// is given.
    /// </summary>
    class P2CalculatorSinkSource 
    {

        /// <summary>
        /// First all mandatory inputs such as operating times and ventilation flows must be provided before they can be calculated 
        /// DIN V 18599-2;2011-12;   Chapter 6.2.1.2 & 6.2.2.2, Diagrams A.2 & A.4
        /// </summary>
        protected internal void DetermineInternalSinksAndSources_UnconditionedZones(DIN18599Building pBuild, P0Zone pZone )
        {
            // Without a user profile the method returns before writing anything, so the zone's
            // source and sink objects keep their earlier values.
            if (pZone.BoundaryCondition.UserProfile == null)
            {
                return;
            }

            // Sources and sinks are collected separately, so that each stored amount is zero or
            // positive.
            float lq_I_l = 0;
            float lqdot_I_fac_pos = 0;
            float lqdot_I_goods_pos = 0;
            float lq_I_fac_neg = 0;
            float lq_I_goods_neg = 0;
            float lqdot_fac = 0;
            P2ResultsUnconditionedZoneCaseHeating    un_h = pZone.P2Results.Theta_u_h;
            P2ResultsUnconditionedZoneCaseCooling    un_c = pZone.P2Results.Theta_u_c;
            P10BoundaryCondition builtInUserProfile = pZone.BoundaryCondition;
            // Operating hours per day, taken from the ventilation profile. The lighting step
            // divides the July and September cooling values by it only for cooled zones, so it has
            // no effect on the values written below.
            float lt_c_op_d = pZone.BoundaryCondition.UserProfile.ft_v_op_d; // h/d;
            DetermineInternalSourcesLighting(pZone, lt_c_op_d);

            // Person share scaled by area, e.g. fq_I_p 50 and fA_B 200 give 50 * 200 * 0.001 = 10.
            lq_I_l = pZone.ResultsParameterZone.fq_I_p * pZone.ResultsParameterZone.fA_B * 0.001f;
            lqdot_fac = pZone.ResultsParameterZone.fq_I_fac * pZone.ResultsParameterZone.fA_B * 0.001f;

            // A negative facility value is treated as a sink and its sign is flipped. Zero or
            // positive values go to the source side.
            if (lqdot_fac < 0)
            {
                lq_I_fac_neg = -1 * lqdot_fac;
            }
            else
            {
                lqdot_I_fac_pos = lqdot_fac;
            }

            foreach (P2Goods vGood in pZone.BoundaryCondition.Goods)
            {
                // lqdot_fac is reused here as the temperature difference of the good, in minus
                // out.
                lqdot_fac = vGood.ftheta_in - vGood.ftheta_out;

                if (lqdot_fac > 0)
                {
                    // Example: fC 4, fMassflow 10, ftheta_in 20, ftheta_out 15 gives 4 * 10 * 5 *
                    // 0.001 = 0.2 added to the goods source.
                    lqdot_I_goods_pos += vGood.fC * vGood.fMassflow * lqdot_fac * 0.001f;
                }
                else
                {
                    // The negative factor turns a negative difference into a positive sink amount.
                    // Equal temperatures land here and add zero.
                    lq_I_goods_neg += vGood.fC * vGood.fMassflow * lqdot_fac * -0.001f;
                }
            }

            // Every month gets identical person, facility and goods values; only the lighting
            // share written earlier differs by month.
            for (int i = 0; i < 12; i++)
            {
                // Heating case
                if (un_h != null)
                {
                    un_h.theta_u_h[i].Phi_U.Phi_I_Source.fQ_I_source_p = lq_I_l;
                    un_h.theta_u_h[i].Phi_U.Phi_I_Source.fQ_I_source_fac = lqdot_I_fac_pos;
                    un_h.theta_u_h[i].Phi_U.Phi_I_sink.fQ_I_sink_fac = lq_I_fac_neg;
                    un_h.theta_u_h[i].Phi_U.Phi_I_Source.fQ_I_source_goods = lqdot_I_goods_pos;
                    un_h.theta_u_h[i].Phi_U.Phi_I_sink.fQ_I_sink_goods = lq_I_goods_neg;

                    // AddUp runs after every component is set, so the total includes the lighting
                    // value that DetermineInternalSourcesLighting stored for zones that are
                    // neither heated nor cooled.
                    un_h.theta_u_h[i].Phi_U.Phi_I_Source.AddUp();
                    un_h.theta_u_h[i].Phi_U.Phi_I_sink.AddUp();

                }

                // Cooling Case
                if (un_c != null)
                {
                    un_c.theta_u_c[i].Phi_U.Phi_I_Source.fQ_I_source_p = lq_I_l;
                    un_c.theta_u_c[i].Phi_U.Phi_I_Source.fQ_I_source_fac = lqdot_I_fac_pos;
                    un_c.theta_u_c[i].Phi_U.Phi_I_sink.fQ_I_sink_fac = lq_I_fac_neg;
                    un_c.theta_u_c[i].Phi_U.Phi_I_Source.fQ_I_source_goods = lqdot_I_goods_pos;
                    un_c.theta_u_c[i].Phi_U.Phi_I_sink.fQ_I_sink_goods = lq_I_goods_neg;

                    un_c.theta_u_c[i].Phi_U.Phi_I_Source.AddUp();
                    un_c.theta_u_c[i].Phi_U.Phi_I_sink.AddUp();

                }
            }

            // Both maximum cooling cases take the daily values unchanged; unlike conditioned
            // zones, nothing is divided by operating hours here.
            if (un_c != null)
            {
                un_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_Source.fQ_I_source_p = lq_I_l;
                un_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_Source.fQ_I_source_p = lq_I_l;

                un_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_Source.fQ_I_source_fac = lqdot_I_fac_pos;
                un_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_Source.fQ_I_source_fac = lqdot_I_fac_pos;

                un_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_sink.fQ_I_sink_fac = lq_I_fac_neg;
                un_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_sink.fQ_I_sink_fac = lq_I_fac_neg;

                un_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_Source.fQ_I_source_goods = lqdot_I_goods_pos;
                un_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_Source.fQ_I_source_goods = lqdot_I_goods_pos;

                un_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_sink.fQ_I_sink_goods = lq_I_goods_neg;
                un_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_sink.fQ_I_sink_goods = lq_I_goods_neg;

                un_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_Source.AddUp();
                un_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_sink.AddUp();
                un_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_Source.AddUp();
                un_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_sink.AddUp();
            }
        }

        /// <summary>
        /// First all mandatory inputs such as operating times and ventilation flows must be provided before they can be calculated 
        /// DIN V 18599-2;2011-12;   Chapter 6.2.1.2 & 6.2.2.2, Diagrams A.2 & A.4
        /// </summary>
        protected internal void DetermineInternalSinksAndSources_ConditionedZones( DIN18599Building pBuild, P0Zone pZone )
        {

            if (pZone.BoundaryCondition.UserProfile == null)
            {
                return;
            }

            float lq_I_l = 0;
            float lqdot_I_fac_pos = 0;
            float lqdot_I_goods_pos = 0;
            float lq_I_fac_neg = 0;
            float lq_I_goods_neg = 0;
            float lqdot_fac = 0;

            P2ResultsSources res_source;
            P2ResultsSinks res_sink;

            P10BoundaryCondition builtInUserProfile = pZone.BoundaryCondition;
            float lt_c_op_d = pZone.BoundaryCondition.UserProfile.ft_v_op_d; // h/d;

            DetermineInternalSourcesLighting(pZone, lt_c_op_d);

            // Non-residential zones receive person, facility and goods shares. Other zones get
            // only the person share, so their facility and goods values stay zero.
            if (pZone.ResultsParameterZone.bIsNonResidentialZone == true)
            {
                lq_I_l = pZone.ResultsParameterZone.fq_I_p * pZone.ResultsParameterZone.fA_B * 0.001f;
                lqdot_fac = pZone.ResultsParameterZone.fq_I_fac * pZone.ResultsParameterZone.fA_B * 0.001f;

                // The small tolerance keeps values that are negative only by rounding on the
                // source side.
                if (lqdot_fac < -0.0001f)
                {
                    lq_I_fac_neg = -1 * lqdot_fac;
                }
                else
                {
                    lqdot_I_fac_pos = lqdot_fac;
                }

                foreach (P2Goods vGood in pZone.BoundaryCondition.Goods)
                {
                    lqdot_fac = vGood.ftheta_in - vGood.ftheta_out;

                    if (lqdot_fac > 0)
                    {
                        // Goods use the factor 0.024 here instead of the 0.001 used for
                        // unconditioned zones. With fC 4, fMassflow 10 and a 5 K difference this
                        // gives 4.8.
                        lqdot_I_goods_pos += vGood.fC * vGood.fMassflow * lqdot_fac * 0.024f;
                    }
                    else
                    {
                        lq_I_goods_neg += vGood.fC * vGood.fMassflow * lqdot_fac * -0.024f;
                    }
                }
            }
            else
            {
                lq_I_l = pZone.ResultsParameterZone.fq_I_p * pZone.ResultsParameterZone.fA_B * 0.001f;
                lqdot_fac = 0;
            }

            for (int t = 0; t < 12; t++)
            {
                if (pZone.ResultsParameterZone.IsHeated)
                {
                    // These references point into the zone's results, so the assignments below
                    // change the stored month directly.
                    res_source = pZone.P2Results.Q_h_b_a.Q_b_mth[t].Q_b_nutz.Q_source;
                    res_sink = pZone.P2Results.Q_h_b_a.Q_b_mth[t].Q_b_nutz.Q_sink;

                    res_source.Q_I_source.fQ_I_source_p = lq_I_l;
                    res_source.Q_I_source.fQ_I_source_fac = lqdot_I_fac_pos;
                    res_sink.Q_I_sink.fQ_I_sink_fac = lq_I_fac_neg;
                    res_source.Q_I_source.fQ_I_source_goods = lqdot_I_goods_pos;
                    res_sink.Q_I_sink.fQ_I_sink_goods = lq_I_goods_neg;

                    res_source.Q_I_source.AddUp();
                    res_sink.Q_I_sink.AddUp();
                }

                // None of the components in the non-operating-time objects are set in this method;
                // AddUp only totals the values they already hold.
                if (pZone.ResultsParameterZone.IsHeated && pZone.bHasNonOperatingTimes)
                {
                    pZone.P2Results.Q_h_b_a.Q_b_mth[t].Q_b_we.Q_source.AddUp();
                    pZone.P2Results.Q_h_b_a.Q_b_mth[t].Q_b_we.Q_sink.AddUp();
                }


                if (pZone.ResultsParameterZone.IsCooled)
                {
                    res_source = pZone.P2Results.Q_c_b_a.Q_b_mth[t].Q_b_nutz.Q_source;
                    res_sink = pZone.P2Results.Q_c_b_a.Q_b_mth[t].Q_b_nutz.Q_sink;

                    res_source.Q_I_source.fQ_I_source_p = lq_I_l;
                    res_source.Q_I_source.fQ_I_source_fac = lqdot_I_fac_pos;
                    res_sink.Q_I_sink.fQ_I_sink_fac = lq_I_fac_neg;
                    res_source.Q_I_source.fQ_I_source_goods = lqdot_I_goods_pos;
                    res_sink.Q_I_sink.fQ_I_sink_goods = lq_I_goods_neg;

                    res_source.Q_I_source.AddUp();
                    res_sink.Q_I_sink.AddUp();
                }


                if (pZone.ResultsParameterZone.IsCooled && pZone.bHasNonOperatingTimes)
                {
                    pZone.P2Results.Q_c_b_a.Q_b_mth[t].Q_b_we.Q_source.AddUp();
                    pZone.P2Results.Q_c_b_a.Q_b_mth[t].Q_b_we.Q_sink.AddUp();
                }
            }


            // Maximum cooling cases store per-hour values. For example, a daily person share of 10
            // with lt_c_op_d 10 becomes 1.
            if (pZone.ResultsParameterZone.IsCooled )
            {
                P2ResultsSources res_source_max = pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max;
                P2ResultsSinks res_sink_max = pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_sink_max;

                res_source_max.Q_I_source.fQ_I_source_p = lq_I_l / lt_c_op_d;
                res_source_max.Q_I_source.fQ_I_source_fac = lqdot_I_fac_pos / lt_c_op_d;
                res_sink_max.Q_I_sink.fQ_I_sink_fac = lq_I_fac_neg / lt_c_op_d;
                res_source_max.Q_I_source.fQ_I_source_goods = lqdot_I_goods_pos / lt_c_op_d;
                res_sink_max.Q_I_sink.fQ_I_sink_goods = lq_I_goods_neg / lt_c_op_d;
                // Month index 6 is July in the zero-based month array. This rewrites the lighting
                // share that DetermineInternalSourcesLighting already set in the same way.
                res_source_max.Q_I_source.fQ_I_source_L = pZone.P2Results.Q_c_b_a.Q_b_mth[6].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_L / lt_c_op_d;

                res_source_max.Q_I_source.AddUp();
                res_sink_max.Q_I_sink.AddUp();


                res_source_max = pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max;
                res_sink_max = pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_sink_max;
                
                res_source_max.Q_I_source.fQ_I_source_p = lq_I_l / lt_c_op_d;
                res_source_max.Q_I_source.fQ_I_source_fac = lqdot_I_fac_pos / lt_c_op_d;
                res_sink_max.Q_I_sink.fQ_I_sink_fac = lq_I_fac_neg / lt_c_op_d;
                res_source_max.Q_I_source.fQ_I_source_goods = lqdot_I_goods_pos / lt_c_op_d;
                res_sink_max.Q_I_sink.fQ_I_sink_goods = lq_I_goods_neg / lt_c_op_d;
                // Month index 8 is September.
                res_source_max.Q_I_source.fQ_I_source_L = pZone.P2Results.Q_c_b_a.Q_b_mth[8].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_L / lt_c_op_d;

                res_source_max.Q_I_source.AddUp();
                res_sink_max.Q_I_sink.AddUp();
            }
        }

        /// <summary>
        /// Fills the lighting share of the internal sources per month. Both zone methods must call
        /// it before they call AddUp.
        /// </summary>
        protected internal void DetermineInternalSourcesLighting(P0Zone pZone, float pt_c_op_d) 
        {
            // With no lighting domains the method returns, and the lighting fields keep their
            // earlier values.
            if (pZone.LightingDomains == null)
            {
                return;
            }

            if (pZone.LightingDomains.Count == 0)
            {
                return;
            }

            float lq_l = 0;
            for (int t = 0; t < 12; t++)
            {
                // Reset for each month so that totals do not carry over from the month before.
                lq_l = 0;
                foreach (P4LightingDomain vDomain in pZone.LightingDomains.Values)
                {
                    // Sums the monthly lighting energy of every domain, each weighted by its
                    // fmu_L.
                    lq_l += vDomain.ResultsParameterLightingDomain.ResultEnergy.Q_l_f[t] * vDomain.fmu_L;
                }

                // A month with zero d_nutz gets no lighting share instead of a division by zero.
                // Example: domains giving 300 * 0.5 and 200 * 1.0 sum to 350, and d_nutz 20 yields
                // 17.5.
                if (pZone.ResultsParameterZone.d_nutz[t] == 0)
                {
                    lq_l = 0;
                }
                else
                {
                    lq_l = lq_l / pZone.ResultsParameterZone.d_nutz[t];
                }

                // A zone that is both heated and cooled receives the same value in both balances.
                if (pZone.ResultsParameterZone.IsHeated)
                {
                    pZone.P2Results.Q_h_b_a.Q_b_mth[t].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_L = lq_l;
                }

                if (pZone.ResultsParameterZone.IsCooled)
                {
                    pZone.P2Results.Q_c_b_a.Q_b_mth[t].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_L = lq_l;
                }


                // Unconditioned zones divide further by ft_nutz_d and multiply by 1000, e.g. 17.5
                // / 10 * 1000 = 1750. The heated and cooled values were already written, and lq_l
                // is reset for the next month.
                if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
                {
                    // Very small or zero daily use times give a zero share rather than a huge or
                    // undefined value.
                    if (pZone.BoundaryCondition.UserProfile.ft_nutz_d < 0.0001f)
                    {
                        lq_l = 0;
                    }
                    else
                    {
                        lq_l = lq_l / (pZone.BoundaryCondition.UserProfile.ft_nutz_d) * 1000;
                    }

                    pZone.P2Results.Theta_u_h.theta_u_h[t].Phi_U.Phi_I_Source.fQ_I_source_L = lq_l;

                    // Theta_u_c is optional and is skipped when null.
                    if (pZone.P2Results.Theta_u_c != null)
                    {
                        pZone.P2Results.Theta_u_c.theta_u_c[t].Phi_U.Phi_I_Source.fQ_I_source_L = lq_l;
                    }
                }

            }

            // Converts the July and September daily lighting values to per-hour values for the
            // maximum cooling cases.
            if (pZone.ResultsParameterZone.IsCooled)
            {
                pZone.P2Results.Qdot_c_max.Qdot_c_max_july.Qdot_source_max.Q_I_source.fQ_I_source_L = pZone.P2Results.Q_c_b_a.Q_b_mth[6].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_L / pt_c_op_d;
                pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.Qdot_source_max.Q_I_source.fQ_I_source_L = pZone.P2Results.Q_c_b_a.Q_b_mth[8].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_L / pt_c_op_d;
            }

            // Unconditioned zones copy the July and September monthly values into the maximum
            // cooling cases without dividing them.
            if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled && pZone.P2Results.Theta_u_c != null)
            {
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_July.Phi_U.Phi_I_Source.fQ_I_source_L = pZone.P2Results.Theta_u_c.theta_u_c[6].Phi_U.Phi_I_Source.fQ_I_source_L;
                pZone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_September.Phi_U.Phi_I_Source.fQ_I_source_L = pZone.P2Results.Theta_u_c.theta_u_c[8].Phi_U.Phi_I_Source.fQ_I_source_L;
            }

        }
    }
}
