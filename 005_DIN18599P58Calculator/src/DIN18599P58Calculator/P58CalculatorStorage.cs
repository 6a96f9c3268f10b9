/*
 * Sizes a heat storage tank and works out its standby losses and pump auxiliary energy, for either
 * space heating or hot water, writing every result into the storage component passed in.
 * CalculateStorage is the entry point. Each volume, loss factor and pump power comes from a
 * Standard_* helper, which returns either a default formula or the user's value, chosen by a
 * boolean flag on the component. The total volume is split into sn_s units no larger than
 * fV_s_max, and per-unit loss factors are summed into fq_B_s and fUA_sb_s. Monthly losses are
 * accumulated into ResultsEnergy.fQ_x over 12 months; the only shared state is
 * theAdditionalInterfaces, which the hot water path reads.
 */
namespace DIN18599P58Calculator
{
    using System;

    internal class P58CalculatorStorage
    {
        /// <summary>
        /// Read only in the DHW branch, for the mean storage water temperature and the cold water
        /// temperature, so it must be set before a DHW calculation runs.
        /// </summary>
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;

        /// <summary>
        /// Stores the reference as given; nothing is checked here.
        /// </summary>
        protected internal P58CalculatorStorage(BeldeRen.AdditionalInterfaces pAdditionalInterfaces)
        {
            this.theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Casts pOperatingData to P5OperatingData for HEATING and to P8OperatingData for DHW, so a
        /// mismatched object throws InvalidCastException. Any other pType only sets ff_Verbindung.
        /// fq_B_s, fUA_sb_s and fQ_x are reset and rebuilt on each call, and fQ_I_x ends up as a
        /// copy of fQ_x. In some cases fQ_x_aux, ft_P and feta_s are left with their earlier values
        /// (see below).
        /// </summary>
        protected internal virtual void
            CalculateStorage(DIN18599DataModel.P58HeatingDHWSystems.P58StorageComponent pStorage,
                             DIN18599DataModel.P58HeatingDHWSystems.P58OperatingData pOperatingData,
                             DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW pType)
        {
            // Per-month ft_x divided by 24. It is filled inside the unit loop and read again by
            // the pump loop afterwards, so if sn_s is 0 it stays all zero and pump time is zero.
            float[]
                ft_x                =
                    new
                        float[12];
            float fV_s_aux      = 0;
            float fUA_sb_norm   = 0;
            float fV_s_aux_norm = 0;
            float fV_s_sol_norm = 0;
            float fq_B_s_norm   = 0;
            // The factor scales the heating loss and the DHW_LOW_TEMP and DHW_PLUS_AUX losses;
            // DHW_HIGH_TEMP and DHW_INSTANT ignore it.
            if (pStorage.bStorageGeneratorSameRoom)
                pStorage.ff_Verbindung = 1.2f;
            else
                pStorage.ff_Verbindung = 1.0f;

            switch (pType)
            {
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.HEATING:
                    DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData
                        OperatingDataHeating = (DIN18599DataModel.P58HeatingDHWSystems.P5OperatingData)pOperatingData;
                    pStorage.fV_s = Standard_V_s(pStorage.bV_s_Standard, pStorage.Storage.fV_s,
                                                 OperatingDataHeating.fQdot_N,
                                                 OperatingDataHeating.Configuration);
                    // Each heating unit holds at most this volume, e.g. fV_s = 3200 gives
                    // ceil(2.13) = 3 units, while fV_s = 0 gives 0 units and skips the loss loop
                    // entirely.
                    pStorage.fV_s_max = 1500.0f;
                    pStorage.sn_s     = (short)Math.Ceiling(pStorage.fV_s / pStorage.fV_s_max);
                    pStorage.fq_B_s    = 0;
                    pStorage.fUA_sb_s = 0;
                    // Must be cleared before the unit loop, because each unit adds its share to
                    // the same monthly totals.
                    pStorage.ResultsEnergy.fQ_x.SetConstantValues(0f);
                    for (short sz = 1; sz <= pStorage.sn_s; sz++)
                    {
                        // Full units get fV_s_max and the last one takes the rest, e.g. 3200
                        // splits into 1500, 1500 and 200.
                        if (sz == pStorage.sn_s)
                            fV_s_aux = pStorage.fV_s - (sz - 1) * pStorage.fV_s_max;
                        else
                            fV_s_aux = pStorage.fV_s_max;
                        // With a user value, Standard_q_B_s divides it by sn_s, so summing over
                        // all units gives back the user's total.
                        fq_B_s_norm = Standard_q_B_s(pStorage.bq_B_s_Standard, pStorage.Storage.fq_B_s, fV_s_aux,
                                                     pStorage.sn_s);
                        pStorage.fq_B_s += fq_B_s_norm;
                        // UA is derived from the daily loss, e.g. fq_B_s_norm = 1.5 gives 1.5 *
                        // 1000 * 24 / 45 = 800.
                        fUA_sb_norm = fq_B_s_norm * 1000.0f * 24.0f / 45.0f;
                        pStorage.fUA_sb_s += fUA_sb_norm;
                        for (short m = 0; m < 12; m++)
                        {
                            // Recomputed identically for every unit; only the last pass matters to
                            // the pump loop below.
                            ft_x[m]                           = OperatingDataHeating.Monthly[m].ft_x / 24;
                            // The loss grows with the gap between heating circuit and ambient
                            // temperature. With ff_Verbindung 1.0, 55 and 20, Monthly ft_x = 12
                            // (so ft_x[m] = 0.5) and q = 1.5, it adds 35 / 45 * 0.5 * 1.5 = 0.583.
                            pStorage.ResultsEnergy.fQ_x[m] += pStorage.ff_Verbindung *
                                                                        (OperatingDataHeating.Monthly[m].ftheta_HK -
                                                                         pStorage.AmbientTemperature.ftheta_i[m]) /
                                                                        45.0f *
                                                                        ft_x[m] *
                                                                        fq_B_s_norm;
                            // The clamp applies to the running total after each unit, so a
                            // negative contribution can only pull the sum down to zero.
                            if (pStorage.ResultsEnergy.fQ_x[m] < 0)
                                pStorage.ResultsEnergy.fQ_x[m] = 0;
                            pStorage.ResultsEnergy.fQ_I_x[m] = pStorage.ResultsEnergy.fQ_x[m];
                        }
                    }
                    // Pump power is from the building footprint or the user's value; it is worked
                    // out even when there is no circulation pump.
                    pStorage.fP_Pumpe  = Standard_P_Pump(pStorage.bP_Pumpe_Standard, pStorage.Storage.fP_Pumpe,
                                                         pStorage.Geometry);
                    for (short m = 0; m < 12; m++)
                    {
                        // Without a circulation pump ft_P[m] is not written and keeps its previous
                        // contents, while the auxiliary energy is forced to zero.
                        if (pStorage.Storage.bCirculationPump)
                        {
                            // ft_P equals fbeta_h times the monthly ft_x, since ft_x[m] was
                            // divided by 24. With P = 40 and ft_P = 300, the auxiliary energy is
                            // 40 * 300 / 1000 = 12.
                            pStorage.ft_P[m]                      = OperatingDataHeating.Monthly[m].fbeta_h * 24
                                                                             * ft_x[m];
                            pStorage.ResultsEnergy.fQ_x_aux[m]
                                = pStorage.fP_Pumpe * pStorage.ft_P[m] / 1000;
                        }
                        else
                            pStorage.ResultsEnergy.fQ_x_aux[m] = 0;
                    }
                    break;
                case DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.DHW:
                    DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData OperatingDataDHW =
                        (DIN18599DataModel.P58HeatingDHWSystems.P8OperatingData)pOperatingData;

                    pStorage.ftheta_w_m = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
                    pStorage.ftheta_k   = theAdditionalInterfaces.theP58MethodParameters.Get_theta_k();
                    // Non-residential: ff_N is the reciprocal of daily use time times fn_Sp. A
                    // zero or negative product gives 0, which in turn makes the default DHW volume
                    // 0.
                    if (OperatingDataDHW.bIsNonResidential == true)
                    {
                        if ((OperatingDataDHW.ft_nutz_d * OperatingDataDHW.fn_Sp) > 0)
                            pStorage.ff_N = 1 / (OperatingDataDHW.ft_nutz_d * OperatingDataDHW.fn_Sp);
                        else
                            pStorage.ff_N = 0;
                    }
                    else
                    {
                        // Residential: a volume from geometry, floored at 1 so ff_N never exceeds
                        // 1.85. For example fV_d = 10 gives 1.85 * 10^-0.42 = 0.703.
                        float fV_d = 0.0032f * pStorage.Geometry.fL * pStorage.Geometry.fB * pStorage.Geometry.fh_G *
                               pStorage.Geometry.sn_G;
                        if (fV_d < 1)
                            fV_d = 1;
                        pStorage.ff_N = 1.85f * (float)Math.Pow(fV_d, -0.42);
                    }

                    // If enumPositioningType matches neither case, feta_s keeps whatever value it
                    // already had.
                    switch (pStorage.enumPositioningType)
                    {
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.StorageTypes.NOT_EXPOSED:
                            pStorage.feta_s = 0.95f;
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.StorageTypes.EXPOSED:
                            pStorage.feta_s = 0.9f;
                            break;
                    }

                    // With an auxiliary-plus-solar tank the solar part is sized separately into
                    // fV_s_sol, and fV_s holds only the auxiliary volume.
                    if (pStorage.Storage.enumDHWStorageType ==
                        (short)DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX)
                    {
                        pStorage.fV_s_sol =
                            Standard_V_s_sol(pStorage.bV_s_sol_Standard, pStorage.Storage.fV_s_sol, pStorage.Geometry);

                        pStorage.fV_s_aux = Standard_V_s_DHW(pStorage.bV_s_Standard, pStorage.Storage.fV_s_aux,
                                                             pStorage.Storage.enumDHWStorageType,
                                                             pStorage.Storage.enumDHWElectricStorageType,
                                                             OperatingDataDHW.fQ_w_b_d,
                                                             pStorage.ff_N, pStorage.ftheta_w_m, pStorage.ftheta_k,
                                                             pStorage.feta_s);

                        pStorage.fV_s = pStorage.fV_s_aux;
                    }
                    else
                    {
                        // Every other DHW type has one volume, mirrored into fV_s_aux so later
                        // code can read either field.
                        pStorage.fV_s = Standard_V_s_DHW(pStorage.bV_s_Standard, pStorage.Storage.fV_s,
                                                         pStorage.Storage.enumDHWStorageType,
                                                         pStorage.Storage.enumDHWElectricStorageType,
                                                         OperatingDataDHW.fQ_w_b_d, pStorage.ff_N,
                                                         pStorage.ftheta_w_m, pStorage.ftheta_k,
                                                         pStorage.feta_s);

                        pStorage.fV_s_aux = pStorage.fV_s;
                    }

                    // Standard_V_s_max returns 0 for DHW_LOW_TEMP, which is why that type gets
                    // sn_s = 1 directly instead of a division.
                    pStorage.fV_s_max = Standard_V_s_max(pStorage.Storage.enumDHWStorageType);
                    if (pStorage.Storage.enumDHWStorageType ==
                        (short)DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP)
                        pStorage.sn_s = 1;
                    else if (pStorage.Storage.enumDHWStorageType ==
                             (short)DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX)
                        pStorage.sn_s = (short)Math.Ceiling((pStorage.fV_s_aux + pStorage.fV_s_sol) / pStorage.fV_s_max);
                    else
                        pStorage.sn_s = (short)Math.Ceiling(pStorage.fV_s / pStorage.fV_s_max);
                    // Cleared here because the loop below accumulates into these totals and into
                    // fQ_x.
                    pStorage.fq_B_s    = 0;
                    pStorage.fUA_sb_s = 0;
                    for (short i = 0; i < 12; i++)
                        pStorage.ResultsEnergy.fQ_x[i] = 0;

                    for (short sz = 1; sz <= pStorage.sn_s; sz++)
                    {
                        if (pStorage.Storage.enumDHWStorageType ==
                            (short)DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX)
                        {
                            // Each unit is split in the overall auxiliary-to-solar ratio. With 300
                            // / 900 and a maximum of 1000, unit 1 gets 250 / 750 and the last unit
                            // gets 300 - 250 = 50 and 900 - 750 = 150.
                            if (sz == pStorage.sn_s)
                            {
                                fV_s_aux_norm = pStorage.fV_s_aux - (sz - 1) * pStorage.fV_s_max *
                                                pStorage.fV_s_aux / (pStorage.fV_s_aux + pStorage.fV_s_sol);
                                fV_s_sol_norm = pStorage.fV_s_sol - (sz - 1) * pStorage.fV_s_max *
                                                pStorage.fV_s_sol / (pStorage.fV_s_aux + pStorage.fV_s_sol);
                            }
                            else
                            {
                                fV_s_aux_norm = pStorage.fV_s_max * pStorage.fV_s_aux /
                                                (pStorage.fV_s_aux + pStorage.fV_s_sol);
                                fV_s_sol_norm = pStorage.fV_s_max * pStorage.fV_s_sol /
                                                (pStorage.fV_s_aux + pStorage.fV_s_sol);
                            }

                            // This path uses the UA flag and the user's fUA_sb_s rather than
                            // fq_B_s. The volume argument is 0 because the formula for this type
                            // works only from the split volumes.
                            fq_B_s_norm = Standard_q_B_s_DHW(pStorage.bUA_sb_s_Standard,
                                                             pStorage.Storage.fUA_sb_s,
                                                             pStorage.Storage.enumDHWStorageType,
                                                             0, /*dummy*/
                                                             pStorage.Storage.sAgeStorage,
                                                             fV_s_aux_norm, fV_s_sol_norm);
                            pStorage.fq_B_s += fq_B_s_norm;
                            // This reverses the * 1080 / 1000 scaling used for a user value, so
                            // fUA_sb_norm equals the user's UA for each unit; a standard q of 1.08
                            // gives UA 1.
                            fUA_sb_norm = fq_B_s_norm * 1000.0f / 1080.0f;
                            pStorage.fUA_sb_s += fUA_sb_norm;
                        }
                        else
                        {
                            // Same remainder split as the heating branch. For DHW_LOW_TEMP, sn_s
                            // is 1, so the whole fV_s goes to the single unit and fV_s_max is
                            // never used.
                            if (sz == pStorage.sn_s)
                                fV_s_aux = pStorage.fV_s - (sz - 1) * pStorage.fV_s_max;
                            else
                                fV_s_aux = pStorage.fV_s_max;

                            // Standard losses depend on the unit volume and the tank age. A user
                            // value comes back unchanged for each unit.
                            fq_B_s_norm = Standard_q_B_s_DHW(pStorage.bq_B_s_Standard,
                                                             pStorage.Storage.fq_B_s,
                                                             pStorage.Storage.enumDHWStorageType, fV_s_aux,
                                                             pStorage.Storage.sAgeStorage,
                                                             0, /*dummy*/
                                                             0); /*dummy*/
                            pStorage.fq_B_s += fq_B_s_norm;
                            fUA_sb_norm = fq_B_s_norm * 1000.0f * 24.0f / 45.0f;
                            pStorage.fUA_sb_s += fUA_sb_norm;
                        }

                        for (short m = 0; m < 12; m++)
                        {
                            // The loss formula depends on tank type. A type outside these four
                            // adds nothing, so fQ_x stays zero.
                            switch (pStorage.Storage.enumDHWStorageType)
                            {
                                case (short)
                                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP:
                                    pStorage.ResultsEnergy.fQ_x[m] += pStorage.ff_Verbindung * (50 -
                                                                            pStorage.AmbientTemperature.ftheta_i[m]) /
                                                                            45.0f *
                                                                            OperatingDataDHW.Monthly[m].fd_nutz *
                                                                            fq_B_s_norm;
                                    break;
                                case (short)
                                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX:
                                    pStorage.ResultsEnergy.fQ_x[m] += pStorage.ff_Verbindung * fUA_sb_norm *
                                                                            (65 - 18) / (1000.0f * 24.0f) *
                                                                            OperatingDataDHW.Monthly[m].fd_nutz *
                                                                            fV_s_aux_norm / (fV_s_aux_norm + fV_s_sol_norm);
                                    break;
                                case (short)
                                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_HIGH_TEMP:
                                    pStorage.ResultsEnergy.fQ_x[m] += (55 -
                                                                       pStorage.AmbientTemperature.ftheta_i[m]) /
                                                                      45.0f *
                                                                      OperatingDataDHW.Monthly[m].fd_nutz * fq_B_s_norm;
                                    break;
                                case (short)
                                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_INSTANT:
                                    pStorage.ResultsEnergy.fQ_x[m] += (55 -
                                                                       pStorage.AmbientTemperature.ftheta_i[m]) /
                                                                      50.0f *
                                                                      OperatingDataDHW.Monthly[m].fd_nutz * fq_B_s_norm;
                                    break;
                            }

                            pStorage.ResultsEnergy.fQ_I_x[m] = pStorage.ResultsEnergy.fQ_x[m];
                        }
                    }

                    // Only DHW_LOW_TEMP and DHW_PLUS_AUX have a pump, and only when fQdot_N is
                    // positive. Otherwise fQ_x_aux and ft_P are left as they were; DHW_HIGH_TEMP
                    // and DHW_INSTANT zero the auxiliary energy.
                    switch (pStorage.Storage.enumDHWStorageType)
                    {
                        case (short)
                            DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX:
                        case (short)
                            DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP:
                            if (OperatingDataDHW.fQdot_N > 0)
                            {
                                switch (pStorage.Storage.enumDHWStorageType)
                                {
                                    case (short)
                                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP:
                                        pStorage.fP_Pumpe = Standard_P_Pump_DHW(pStorage.bP_Pumpe_Standard,
                                                                           pStorage.Storage.fP_Pumpe,
                                                                           pStorage.fV_s);
                                        break;
                                    case (short)
                                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX:
                                        pStorage.fP_Pumpe = Standard_P_Pump_DHW(pStorage.bP_Pumpe_Standard,
                                                                           pStorage.Storage.fP_Pumpe,
                                                                           pStorage.fV_s_aux);
                                        break;
                                }

                                for (short m = 0; m < 12; m++)
                                {
                                    // Pump running time is the heat leaving the generator
                                    // (outgoing heat plus this month's storage loss) times 1.1,
                                    // divided by the rated output. For example (200 + 30) * 1.1 /
                                    // 20 = 12.65, then aux = 0.001 * P * 12.65.
                                    float fQ_w_gen_99 = OperatingDataDHW.Monthly[m].fQ_w_outg +
                                                  pStorage.ResultsEnergy.fQ_x[m];
                                    pStorage.ft_P[m] =
                                        (fQ_w_gen_99 * 1.1f) / OperatingDataDHW.fQdot_N;
                                    pStorage.ResultsEnergy.fQ_x_aux[m] = 0.001f * pStorage.fP_Pumpe *
                                                                         pStorage.ft_P[m];
                                }
                            }

                            break;
                        case (short)
                            DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_HIGH_TEMP:
                        case (short)
                            DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_INSTANT:
                            for (short m = 0; m < 12; m++)
                                pStorage.ResultsEnergy.fQ_x_aux[m] = 0;
                            break;
                    }

                    break;
            }
        }

        /// <summary>
        /// With the default, the loss rises with the square root of volume, e.g. V = 1500 gives 0.4
        /// + 0.14 * 38.73 = 5.82. Otherwise the user's total is divided evenly over snStorage
        /// units; the caller passes sn_s only from inside its loop, so it is at least 1.
        /// </summary>
        protected internal float Standard_q_B_s(bool pStandard,
                                                float pq_B_s,
                                                float pV,
                                                short snStorage)
        {
            if (pStandard)
                return 0.4f + 0.14f * (float)Math.Pow(pV, 1.0f / 2);
            else
                return pq_B_s / snStorage;
        }

        /// <summary>
        /// Defaults depend on tank type, age band and volume. User values are returned as given,
        /// except for DHW_PLUS_AUX, where they are scaled by 1080 / 1000, which the caller divides
        /// back out. Unknown types give 0. For example, DHW_LOW_TEMP with age 2000 and V = 300
        /// gives 0.8 + 0.02 * 80.8 = 2.42.
        /// </summary>
        protected internal virtual
            float Standard_q_B_s_DHW(bool pStandard, float pq_B_s, short pType, float pV, short pAge, float pV_s_aux,
                                     float pV_s_sol)
        {
            if (pStandard)
            {
                switch (pType)
                {
                    // The age bands cover every value, so the final return 0 is only a fallback;
                    // above 1994 the formula also switches at 1000.
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP:
                        if (pAge > 1994 && pV <= 1000)
                            return 0.8f + 0.02f * (float)Math.Pow(pV, 0.77);
                        else if (pAge > 1994 && pV > 1000)
                            return 0.5f + 0.39f * (float)Math.Pow(pV, 0.35);
                        else if (pAge <= 1994 && pAge > 1986)
                            return 0.4f + 0.21f * (float)Math.Pow(pV, 0.4);
                        else if (pAge <= 1986 && pAge >= 1978)
                            return 0.4f + 0.23f * (float)Math.Pow(pV, 0.4);
                        else if (pAge < 1978)
                            return 0.4f + 0.27f * (float)Math.Pow(pV, 1.0f / 2);
                        else
                            return 0;

                    // The loss of the whole combined volume is charged only in the auxiliary
                    // share. Auxiliary 250 with solar 750 gives (0.4 + 0.2 * 15.85) * 0.25 = 0.89.
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX:
                        if (pV_s_aux + pV_s_sol > 0)
                            return (0.4f + 0.2f * (float)Math.Pow(pV_s_aux + pV_s_sol, 0.40000002f)) * pV_s_aux / (pV_s_aux + pV_s_sol);
                        else
                            return 0;

                    // Older bands use the same base formula, raised by 1.4 for ages 1989 to 1994
                    // and by 1.25 before 1989.
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_HIGH_TEMP:
                        if (pAge > 1994)
                            return 0.29f + 0.019f * (float)Math.Pow(pV, 0.8);
                        else if (pAge <= 1994 && pAge >= 1989)
                            return 1.4f * (0.29f + 0.019f * (float)Math.Pow(pV, 0.8));
                        else if (pAge < 1989)
                            return 1.25f * (0.29f + 0.019f * (float)Math.Pow(pV, 0.8));
                        else
                            return 0;

                    // Only the 1985 to 1994 band is raised, by 1.4; tanks from before 1985 get the
                    // same value as those after 1994.
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_INSTANT:
                        if (pAge > 1994)
                            return 2.0f + 0.033f * (float)Math.Pow(pV, 1.1);
                        else if (pAge <= 1994 && pAge >= 1985)
                            return 1.4f * (2.0f + 0.033f * (float)Math.Pow(pV, 1.1));
                        else if (pAge < 1985)
                            return 2.0f + 0.033f * (float)Math.Pow(pV, 1.1);
                        else
                            return 0;

                    default:
                        return 0;
                }
            }
            else
            {
                switch (pType)
                {
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP:
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_HIGH_TEMP:
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_INSTANT:
                        return pq_B_s;

                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX:
                        return pq_B_s / 1000 * 1080;

                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Biomass is checked first, then solar, and both give 50 times the rated output. Heat
        /// pumps and everything else give 9.5 times, e.g. 20 gives 1000 or 190.
        /// </summary>
        protected internal
            float Standard_V_s(bool pStandard,
                               float pV_s,
                               float pQdot,
                               DIN18599DataModel.P58HeatingDHWSystems.P5OperatingConfiguration pConfiguration)
        {
            if (pStandard)
            {
                if (pConfiguration.bBiomassBoiler == true)
                    return 50 * pQdot;
                else if (pConfiguration.bSolarGeneration == true)
                    return 50 * pQdot;
                else if (pConfiguration.bHeatPump == true)
                    return 9.5f * pQdot;
                else
                    return 9.5f * pQdot;
            }
            else
                return pV_s;
        }

        /// <summary>
        /// The default volume is daily demand times ff_N times 860, over the temperature difference
        /// times feta_s. With 10, 0.7, 60, 10 and 0.95 this gives 6020 / 47.5 = 126.7.
        /// DHW_HIGH_TEMP then scales by 1.42 or 0.67 depending on the heater type (0 for others),
        /// and DHW_INSTANT scales by 0.67.
        /// </summary>
        protected internal
            float Standard_V_s_DHW(bool pStandard, float V_s, short pType,
                                   short pElectricType, float pQ_w_b_d, float pf_N, float ptheta_w_m, float ptheta_k,
                                   float peta_s)
        {
            if (pStandard)
            {
                switch (pType)
                {
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP:
                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX:
                        return pQ_w_b_d * pf_N * 860 / ((ptheta_w_m - ptheta_k) * peta_s);

                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_HIGH_TEMP:
                        switch (pElectricType)
                        {
                            case (short)DIN18599DataModel.DIN18599Enumerations.P8Enums.StorageTypeByEnergyCarrier.ELECTRIC_DIP:
                                return 1.42f * pQ_w_b_d * pf_N * 860 / ((ptheta_w_m - ptheta_k) * peta_s);
                            case (short)DIN18599DataModel.DIN18599Enumerations.P8Enums.StorageTypeByEnergyCarrier.ELECTRIC_FLANGE:
                                return 0.67f * pQ_w_b_d * pf_N * 860 / ((ptheta_w_m - ptheta_k) * peta_s);
                            default:
                                return 0;
                        }

                    case (short)
                        DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_INSTANT:
                        return 0.67f * pQ_w_b_d * pf_N * 860 / ((ptheta_w_m - ptheta_k) * peta_s);

                    default:
                        return 0;
                }
            }
            else
                return V_s;
        }

        /// <summary>
        /// A value of 0 for DHW_LOW_TEMP and unknown types is never divided by, since the caller
        /// fixes sn_s to 1 for DHW_LOW_TEMP.
        /// </summary>
        protected internal float Standard_V_s_max(short pType)
        {
            switch (pType)
            {
                case (short)
                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_LOW_TEMP:
                    return 0;

                case (short)
                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_PLUS_AUX:
                case (short)
                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_HIGH_TEMP:
                    return 1000;

                case (short)
                    DIN18599DataModel.DIN18599Enumerations.P8Enums.DHWStorageType.DHW_INSTANT:
                    return 500;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Default pump power grows with floor area times storeys, e.g. 10 * 12 * 3 = 360 gives 40
        /// + 10.8 = 50.8.
        /// </summary>
        protected internal
            float Standard_P_Pump(bool pStandard, float pP_Pump,
                                  DIN18599DataModel.P0GeneralModel.P0Geometry pGeometry)
        {
            if (pStandard)
                return 40 + 0.03f * pGeometry.fL * pGeometry.fB * pGeometry.sn_G;
            else
                return pP_Pump;
        }

        /// <summary>
        /// Default DHW pump power grows with volume, e.g. V = 200 gives 44 + 0.005 * 1953 = 53.8.
        /// </summary>
        protected internal float Standard_P_Pump_DHW(bool pStandard, float pP_Pump, float pV)
        {
            if (pStandard)
                return 44 + 0.005f * (float)Math.Pow(pV, 1.43);
            else
                return pP_Pump;
        }

        /// <summary>
        /// Default solar volume grows with floor area times storeys, e.g. 360 gives 2 * 199.8 =
        /// 399.6.
        /// </summary>
        protected internal float Standard_V_s_sol(bool pStandard, float V_sol,
                                                  DIN18599DataModel.P0GeneralModel.P0Geometry pGeometry)
        {
            if (pStandard)
                return 2 * (float)Math.Pow(pGeometry.fL * pGeometry.fB * pGeometry.sn_G, 0.9);
            else
                return V_sol;
        }
    }
}
