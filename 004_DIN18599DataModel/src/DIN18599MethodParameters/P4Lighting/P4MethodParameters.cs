/*
 * Answers the lighting method's parameter queries by looking up values in tables held by a
 * DataTablesAndStructures object. Continuous inputs such as illuminance, room index, angles and
 * ratios are first sorted into class indices, or interpolated with Lookup2D, before the tables are
 * indexed. Orientation codes go through CheckAndConvertOrientation, which reports unknown codes
 * through the AdditionalInterfaces event sink. The string parameters carried by many methods are
 * used only in that report. SetDataTablesAndStructuresObject must be called before any lookup,
 * since every table access goes through m_Data.
 */
namespace DIN18599DataModel.DIN18599MethodParameters.P4Lighting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using DIN18599DataModel.P4Lighting;
    using BeldeRen;
    using DIN18599DataModel.P0GeneralModel;
    
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class P4MethodParameters : IP4MethodParameters
    {
        /// <summary>
        /// Set only through SetDataTablesAndStructuresObject and null until then, so a lookup made
        /// earlier throws NullReferenceException.
        /// </summary>
        private DataTablesAndStructures m_Data;
        internal AdditionalInterfaces m_AdditionalInterfaces;

        public P4MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            m_AdditionalInterfaces = pAdditionalInterfaces;
        }
        
        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData) 
        {
            m_Data = pData;
        }

        /// <summary>
        /// Exposes the monthly table by reference. The setter replaces it inside the data object,
        /// and fny_mth then reads the new table.
        /// </summary>
        public float [,] P4Table20_Table21_arny_mth
        {
            get
            {
                return m_Data.m_Part4_arny_mth;
            }
            set
            {
                m_Data.m_Part4_arny_mth = value;
            }
        }

        public float fp_lx(short pIlluminationType)
        {
            return m_Data.m_Part4_arfp_lx[pIlluminationType];
        }
        public float fp_lx2018(short pIlluminationType, float pk)
        {
            s2DPoint[] arpoi = new s2DPoint[12];
            // Copies the 12 points of the row for this illumination type, so Lookup2D can
            // interpolate on pk.
            for (int i = 0; i < 12; i++) arpoi[i] = m_Data.m_Part4_arfp_lx2018[pIlluminationType, i];
            return Lookup2D(arpoi, pk);
        }
        public float fk_L(short pLampType, P4ArtificialLighting pAL)
        {
            // A per-object value above 0.001 overrides the table. For example, pAL.fk_L = 0.0005
            // falls through to the lamp-type entry.
            if(pAL != null && pAL.fk_L > 1e-3f) return pAL.fk_L;
            return m_Data.m_Part4_arfk_L[pLampType];
        }
        public float fk_R(short pIlluminationType, float pk)
        {
            s2DPoint[] arpoi = new s2DPoint[12];
            for (int i = 0; i < 12; i++) arpoi[i] = m_Data.m_Part4_arfk_R[pIlluminationType, i];
            return Lookup2D(arpoi, pk);
        }
        public float feta_R(short pIlluminationType, float pk)
        {
            s2DPoint[] arpoi = new s2DPoint[10];
            for (int i = 0; i < 10; i++) arpoi[i] = m_Data.m_Part4_arfeta_R[pIlluminationType, i];
            return Lookup2D(arpoi, pk);
        }
        public float ft_rel_TL_SNA(short pOrientation)
        {
            // The empty strings are used only in the error report for an unknown orientation.
            return ft_rel_TL_SNA("", "", "", pOrientation);
        }
        public float ft_rel_TL_SNA(string pLD_ID, string pFs_id, string pFs_Name, short pOrientation)
        {
            return m_Data.m_Part4_arft_rel_TL_SNA[(int)CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation)];
        }
        public float ft_rel_TL_SA(short pOrientation)
        {
            return ft_rel_TL_SA("", "", "", pOrientation);
        }
        public float ft_rel_TL_SA(string pLD_ID, string pFs_id, string pFs_Name, short pOrientation)
        {
            return m_Data.m_Part4_arft_rel_TL_SA[(int)CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation)];
        }
        public string strDaylightPenetrationClassification(float pD_RB)
        {
            return "Good";
        }
        public float fC_TL_Vers_SNA(short pOrientation, short pDaylightPenetrationClassification, short pE_M, float ptau_eff_SNA)
        {
            return fC_TL_Vers_SNA("", "", "", pOrientation, pDaylightPenetrationClassification, pE_M, ptau_eff_SNA);
        }
        public float fC_TL_Vers_SNA(string pLD_ID, string pFs_id, string pFs_Name, short pOrientation, short pDaylightPenetrationClassification, short pE_M, float ptau_eff_SNA)
        {
            // Class 0 returns 0 without a lookup. Classes from 1 upward are stored from slot 0,
            // hence the minus one in the index below.
            if (pDaylightPenetrationClassification == 0) 
                return 0.0f;
            // A tau below 0.1 truncates to 0 and returns 0. Otherwise the last index rounds to the
            // nearest tenth: 0.64 gives 6.9 and slot 6, while 0.66 gives 7.1 and slot 7.
            if ((int)(10.0f * ptau_eff_SNA) == 0)
                return 0.0f;
            return m_Data.m_Part4_arC_TL_Vers_SNA[(int)CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation), pDaylightPenetrationClassification - 1, pE_M, (int)(10.0f * ptau_eff_SNA + 0.5f)].fy;
        }
        public float fa_1(short pE_M)
        {
            return m_Data.m_Part4_arfa_1[pE_M];
        }
        public float fa_1(float pE_M)
        {
            // Buckets the illuminance: below 400 gives 0, below 625 gives 1, anything else gives
            // 2. For example, 500 selects slot 1.
            short iE_M = MapE_M(pE_M);
            return m_Data.m_Part4_arfa_1[iE_M];
        }
        public float fa_2(short pE_M)
        {
            return m_Data.m_Part4_arfa_2[pE_M];
        }
        public float fa_2(float pE_M)
        {
            short iE_M = MapE_M(pE_M);
            return m_Data.m_Part4_arfa_2[iE_M];
        }
        public float fa_3(short pOrientation)
        {
            return fa_3("", "", "", pOrientation);
        }
        public float fa_3(string pLD_ID, string pFs_id, string pFs_Name, short pOrientation)
        {
            return m_Data.m_Part4_arfa_3[(int)CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation)];
        }
        public float fC_TL_Vers_Sa(short pShadingType)
        {
            return m_Data.m_Part4_arC_TL_Vers_SA[pShadingType];
        }
        public float fD_a(float pIncline)
        {
            // Interpolates over the whole incline table, clamped to its end values.
            return Lookup2D(m_Data.m_Part4_arfD_a, pIncline);
        }
        public float feta_R_LB(float pratio_hs_bs, float pratio_as_bs, float pgamma_W, float pk)
        {
            // Each input is sorted into a fixed class. hs/bs is split at 0.375; as/bs at 1.5 and
            // 3; gamma at 45 and 75; pk goes through MapSI. For example, inputs 0.5, 2, 60 and 1.2
            // select [1,1,1,3].
            short iratio_hs_bs;
            if (pratio_hs_bs < 0.375) 
                iratio_hs_bs = 0;
            else
                iratio_hs_bs = 1;
            short iratio_as_bs;
            if (pratio_as_bs < 1.5) 
                iratio_as_bs = 0;
            else if(pratio_as_bs < 3) 
                iratio_as_bs = 1;
            else 
                iratio_as_bs = 2;
            short igamma_W;
            if (pgamma_W < 45) 
                igamma_W = 0;
            else if (pgamma_W < 75) 
                igamma_W = 1;
            else 
                igamma_W = 2;
            return m_Data.m_Part4_arfeta_R_LB[iratio_hs_bs, iratio_as_bs, igamma_W, MapSI(pk)].fy;
        }
        public float feta_R_SD(float pratio_hG_hW, float pgamma_F, float pgamma_W, float pk)
        {
            short iratio_hG_hW;
            if (pratio_hG_hW < 0.75) 
                iratio_hG_hW = 0;
            else
                iratio_hG_hW = 1;
            short igamma_F;
            if (pgamma_F < 45) 
                igamma_F = 0;
            else if (pgamma_F < 75) 
                igamma_F = 1;
            else 
                igamma_F = 2;
            short igamma_W;
            // The window angle uses four classes split at 37.5, 52.5 and 67.5, unlike the three
            // classes in feta_R_LB.
            if (pgamma_W < 37.5) 
                igamma_W = 0;
            else if (pgamma_W < 52.5) 
                igamma_W = 1;
            else if (pgamma_W < 67.5) 
                igamma_W = 2;
            else
                igamma_W = 3;
            return m_Data.m_Part4_arfeta_R_SD[iratio_hG_hW, igamma_F, igamma_W, MapSI(pk)].fy;
        }
        public float fC_TL_Vers_RL(string pLD_ID, string pFs_id, string pFs_Name, short pOrientation, short pDaylightPenetrationClassification, short pE_M, float pincline)
        {
            if (pDaylightPenetrationClassification == 0) 
                return 0.0f;
            // Raw code 0 is tested before conversion, so it selects row 0, slot 0 without reaching
            // the unknown-code report.
            if (pOrientation == 0) 
                return m_Data.m_Part4_arC_TL_Vers_RL[0, pDaylightPenetrationClassification - 1, pE_M, 0].fy;
            short iincline;
            if (pincline < 37.5f) 
                iincline = 0;
            else if (pincline < 52.5f) 
                iincline = 1;
            else if (pincline < 75f)
                iincline = 2;
            else 
                iincline = 3;
            short ires;
            // A converted value of 2 uses row 1, 1 or 3 uses row 2, and anything else uses row 3.
            // An unknown code raises the error event once per conversion call, so up to three
            // times here.
            if (CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation) == 2) 
                ires = 1;
            else if ((CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation) == 1) || (CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation) == 3))
                ires = 2;
            else 
                ires = 3;
            // Inclines below 15 fall back to row 0, slot 0. The orientation has already been
            // converted above, so an unknown code is reported even in this case.
            if(pincline < 15) 
                return m_Data.m_Part4_arC_TL_Vers_RL[0, pDaylightPenetrationClassification - 1, pE_M, 0].fy;
            return m_Data.m_Part4_arC_TL_Vers_RL[ires, pDaylightPenetrationClassification - 1, pE_M, iincline].fy;
        }
        public float fC_TL_kon(short pDaylightPenetrationClassification, short pE_M, short pDaylightControlType)
        {
            if (pDaylightPenetrationClassification == 0) 
                return 0.0f;
            // Any exception in the lookup, such as an index outside the table, gives 0.
            try
            {
                return m_Data.m_Part4_arC_TL_kon[pDaylightPenetrationClassification - 1, pE_M, pDaylightControlType];
            }
            catch
            {
                return 0.0f;
            }
        }
        public float fny_mth(string pLD_ID, string pFs_id, string pFs_Name, bool bIsRooflight, short pShadingType, short pOrientation, short pMonth)
        {
            // Column choice: rooflights use column 3, and shading types 0, 1 and 3 use column 0.
            // Otherwise a converted orientation of 2 uses column 1, 1 or 3 uses column 2, and
            // anything else uses column 0. pMonth is used directly as the row.
            if (bIsRooflight) 
                return m_Data.m_Part4_arny_mth[pMonth, 3];
            if ((pShadingType == 3) || (pShadingType == 0) || (pShadingType == 1)) 
                return m_Data.m_Part4_arny_mth[pMonth, 0];
            if (CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation) == 2)
                return m_Data.m_Part4_arny_mth[pMonth, 1];
            if ((CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation) == 1) || (CheckAndConvertOrientation(pLD_ID, pFs_id, pFs_Name, pOrientation) == 3)) 
                return m_Data.m_Part4_arny_mth[pMonth, 2];
            return m_Data.m_Part4_arny_mth[pMonth, 0];
        }

        /// <summary>
        /// Linear interpolation over points whose x values must ascend. Inputs outside the range
        /// clamp to the end y values, and the scan keeps the last segment that contains the input.
        /// For example, points (1,10) and (2,20) with input 1.5 give fk 0.5 and a result of 15. An
        /// input equal to an inner x takes the segment starting there, with fk 0, giving that
        /// point's y.
        /// </summary>
        private float Lookup2D(s2DPoint[] apo, float app)
        {
            float fk;
            int isi1 = 0;
            int isi2 = 1;
            if (app < apo[0].fx)
                return apo[0].fy;
            if (app > apo[apo.Length - 1].fx)
                return apo[apo.Length - 1].fy;
            for (int i = 0; i < apo.Length - 1; i++)
            {
                if (app >= apo[i].fx && app <= apo[i + 1].fx)
                {
                    isi1 = i;
                    isi2 = i + 1;
                }
            }
            fk = (app - apo[isi1].fx) / (apo[isi2].fx - apo[isi1].fx);
            return apo[isi1].fy + fk * (apo[isi2].fy - apo[isi1].fy);
        }

        public short MapE_M(float pE_M)
        {
            if (pE_M < 400)
                return 0;
            else if(pE_M < 625) 
                return 1;
            return 2;
        }
        /// <summary>
        /// Returns the representative illuminance for the same three classes MapE_M returns: 300,
        /// 500 or 750.
        /// </summary>
        public float fMapE_M(float pE_M)
        {
            if (pE_M < 400)
                return 300;
            else if (pE_M < 625)
                return 500;
            return 750;
        }

        /// <summary>
        /// Sorts pk into ten room-index classes split at 0.7, 0.9, 1.125, 1.375, 1.75, 2.25, 2.75,
        /// 3.5 and 4.5. For example, pk 1.2 gives 3 and pk 5 gives 9.
        /// </summary>
        private short MapSI(float pk)
        {
            if (pk < 0.7f)
                return 0;
            if (pk < 0.9f)
                return 1;
            if (pk < 1.125)
                return 2;
            if (pk < 1.375)
                return 3;
            if (pk < 1.75)
                return 4;
            if (pk < 2.25)
                return 5;
            if (pk < 2.75)
                return 6;
            if (pk < 3.5)
                return 7;
            if (pk < 4.5)
                return 8;
            return 9;
        }
        
        public short CheckAndConvertOrientation(string pLD_ID, string pFs_id, string pFs_Name, short pOrientation)
        {
            // Codes 6 and 8 map to 0, codes 4 and 7 to 1, codes 1 and 2 to 2, and codes 3 and 5 to
            // 3.
            switch (pOrientation)
            {
                case 8:
                    return 0;
                case 7:
                    return 1;
                case 4:
                    return 1;
                case 2:
                    return 2;
                case 1:
                    return 2;
                case 3:
                    return 3;
                case 5:
                    return 3;
                case 6:
                    return 0;
                // Other codes raise the error event when an event sink is present and then map to
                // 0, so the caller still gets a table value.
                default:
                    if (m_AdditionalInterfaces.theEvents != null)
                        m_AdditionalInterfaces.theEvents.TriggerError(pLD_ID, pFs_id, pFs_Name, (short)40, "MethodParameters_Error_0007", "P4MethodParameters.CheckAndConvertOrientation", true);
                    return 0;
            }
        }
        public float fC_Prae_kon(short pPresenceControlType, float pC_A, string pUserProfileID)
        {
            switch (pPresenceControlType)
            {
                case 0:
                    // The order of the condition matters: the profile ID is read only when pC_A is
                    // at least 0.9, and in that case it must not be null. For example, pC_A 0.95
                    // with profile "u16_x" takes slot 0, while any other prefix takes slot 1.
                    if (pC_A >= 0.9f && pUserProfileID.StartsWith("u16_") == false)
                        return m_Data.m_Part4_fC_Prae_kon[1];
                    else
                        return m_Data.m_Part4_fC_Prae_kon[0];
                case 1:
                    return m_Data.m_Part4_fC_Prae_kon[1];
            }
            // Any type other than 0 or 1 reports an error and yields 0.
            if (m_AdditionalInterfaces.theEvents != null)
                m_AdditionalInterfaces.theEvents.TriggerError((short)40, "MethodParameters_Error_0007", "P4MethodParameters.fC_Prae_kon - unknown Control system", true);
            return 0.0f;
        }
        public float fk_BG(short pEnumLampReadingBallastType)
        {
            // Ballast type 6 returns 1.0 without a table lookup; other values index the table
            // directly.
            if (pEnumLampReadingBallastType == 6)
                return 1.0f;
            return m_Data.m_Part4_fk_BG[pEnumLampReadingBallastType];
        }
    }
}
