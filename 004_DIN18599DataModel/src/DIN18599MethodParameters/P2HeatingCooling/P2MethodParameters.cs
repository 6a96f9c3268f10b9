using System;
using System.Runtime.InteropServices;
using BeldeRen;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599MethodParameters.P2HeatingCooling
{
    /// <summary>
    /// Method parameters of heating and cooling (part 2).
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class P2MethodParameters
    {
        protected AdditionalInterfaces theAdditionalInterfaces;

        public P2MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        /// <summary>
        /// The database with the tables of DIN V 18599-2; set by MethodParameters.SetDataBaseobject.
        /// </summary>
        protected DataTablesAndStructures m_Data;

        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
            m_Data = pData;
        }

        /// <summary>
        /// Temperature correction factor Fx (DIN V 18599-2 Tab. 5) by construction element type,
        /// the characteristic dimension B' of a floor (below 5 m, up to 10 m, above) and its
        /// thermal resistance (up to 1 m²K/W, above), R taken as 1/U less the surface resistances.
        /// </summary>
        public float GetFx(DIN18599Building pBuilding, P0ConstructionElement pCE, object pEnumConstructionElementType, object pFB, object pFU, string pStrObjectID)
        {
            float fB = Convert.ToSingle(pFB);
            float fU = Convert.ToSingle(pFU);
            int iB = fB < 5f ? 0 : (fB <= 10f ? 1 : 2);
            int iR = (fU > 0f && 1f / fU - 0.17f > 1f) ? 1 : 0;
            return m_Data.m_Part2_Fx[Convert.ToInt32(pEnumConstructionElementType), iB, iR];
        }

        /// <summary>
        /// Reads a shading factor [orientation class, angle, season] at the obstruction angle,
        /// interpolated between the tabulated angles: summer into pTemp, winter into pTempWinter.
        /// Orientation classes: 0 south (S, SE, SW), 1 east and west, 2 north (N, NE, NW); a
        /// horizontal surface (incline 0 or orientation 0) is not shaded by the obstruction.
        /// </summary>
        private void GetShadingFactor(float[] pAngles, float[,,] pTable, float pGamma, object pEnumIncline, object pEnumOrientation, ref float pTemp, ref float pTempWinter)
        {
            int iOrientation = Convert.ToInt32(pEnumOrientation);
            if (Convert.ToInt32(pEnumIncline) == 0 || iOrientation == 0)
            {
                pTemp = 1f;
                pTempWinter = 1f;
                return;
            }
            int iClass = iOrientation <= 3 ? 0 : (iOrientation <= 5 ? 1 : 2);
            for (int iSeason = 0; iSeason < 2; iSeason++)
            {
                s21DPoint[] arPoints = new s21DPoint[pAngles.Length];
                for (int i = 0; i < pAngles.Length; i++)
                {
                    arPoints[i] = new s21DPoint(pAngles[i], pTable[iClass, i, iSeason]);
                }
                float fValue = Interpolation.InterpolateNonAequidistantArray(arPoints, pGamma);
                if (iSeason == 0) pTemp = fValue; else pTempWinter = fValue;
            }
        }

        /// <summary>
        /// Partial shading factor of an overhang (DIN V 18599-2, Anhang A).
        /// </summary>
        public void Get_fF_0(object pFgamma_V_hA, object pEnumIncline, object pEnumOrientation, ref float pTemp, ref float pTempWinter)
        {
            GetShadingFactor(m_Data.m_Part2_gamma_F_o, m_Data.m_Part2_F_o, Convert.ToSingle(pFgamma_V_hA), pEnumIncline, pEnumOrientation, ref pTemp, ref pTempWinter);
        }

        /// <summary>
        /// Partial shading factor of side fins (DIN V 18599-2, Anhang A).
        /// </summary>
        public void Get_fF_f(float pMax, object pEnumIncline, object pEnumOrientation, ref float pTemp, ref float pTempWinter)
        {
            GetShadingFactor(m_Data.m_Part2_gamma_F_f, m_Data.m_Part2_F_f, pMax, pEnumIncline, pEnumOrientation, ref pTemp, ref pTempWinter);
        }

        /// <summary>
        /// Partial shading factor of the horizon (DIN V 18599-2, Anhang A).
        /// </summary>
        public void Get_fF_h(object pFgamma_V_lV, object pEnumIncline, object pEnumOrientation, ref float pTemp, ref float pTempWinter)
        {
            GetShadingFactor(m_Data.m_Part2_gamma_F_h, m_Data.m_Part2_F_h, Convert.ToSingle(pFgamma_V_lV), pEnumIncline, pEnumOrientation, ref pTemp, ref pTempWinter);
        }

        /// <summary>
        /// Share of time in which an internal solar protection is active, for summer (pFa) and
        /// winter (pFC_s), by orientation and incline (DIN V 18599-2).
        /// </summary>
        public void Get_fa(P0FenestrationSystem pFS, object pEnumIncline, object pEnumOrientation, ref float pFa, ref float pFC_s)
        {
            int iIncline = Convert.ToInt32(pEnumIncline);
            int iOrientation = iIncline == 0 ? 0 : Convert.ToInt32(pEnumOrientation);
            pFa = m_Data.m_Part2_fa[iOrientation, iIncline, 0];
            pFC_s = m_Data.m_Part2_fa[iOrientation, iIncline, 1];
        }

        /// <summary>
        /// Air change rate at 50 Pa by air tightness category (DIN V 18599-2 Tab. 4), without or
        /// with a mechanical ventilation system.
        /// </summary>
        public float Get_fn_50(object pEnumAirTightness, object pIsVentilated)
        {
            return m_Data.m_Part2_n_50[Convert.ToInt32(pEnumAirTightness), Convert.ToBoolean(pIsVentilated) ? 1 : 0];
        }

        /// <summary>
        /// Air permeability at 50 Pa by air tightness category (DIN V 18599-2:2018), without or
        /// with a mechanical ventilation system.
        /// </summary>
        public float Get_fq_50(object pEnumAirTightness, object pIsVentilated)
        {
            return m_Data.m_Part2_q_50[Convert.ToInt32(pEnumAirTightness), Convert.ToBoolean(pIsVentilated) ? 1 : 0];
        }

    }
}
