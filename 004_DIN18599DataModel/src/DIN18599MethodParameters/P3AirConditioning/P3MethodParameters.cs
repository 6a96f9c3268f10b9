using System;
using System.Runtime.InteropServices;
using BeldeRen;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning
{
    /// <summary>
    /// Method parameters of air conditioning (part 3).
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class P3MethodParameters
    {
        protected AdditionalInterfaces theAdditionalInterfaces;

        public P3MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        /// <summary>
        /// The database with the tables of DIN V 18599-3; set by MethodParameters.SetDataBaseobject,
        /// which also takes the design values of the air states from it.
        /// </summary>
        protected DataTablesAndStructures m_Data;

        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
            m_Data = pData;
            DesignValuesOutdoorAirACWinter = NewDesignValuesAir(pData.m_Part3_DesignValuesOutdoorAir, 0);
            DesignValuesOutdoorAirACSummer = NewDesignValuesAir(pData.m_Part3_DesignValuesOutdoorAir, 1);
            DesignValuesExtractAirACWinter = new P3DesignValuesAir[pData.m_Part3_DesignValuesExtractAir.GetLength(1)];
            DesignValuesExtractAirACSummer = new P3DesignValuesAir[pData.m_Part3_DesignValuesExtractAir.GetLength(1)];
            for (int i = 0; i < DesignValuesExtractAirACWinter.Length; i++)
            {
                DesignValuesExtractAirACWinter[i] = NewDesignValuesAir(pData.m_Part3_DesignValuesExtractAir, 0, i);
                DesignValuesExtractAirACSummer[i] = NewDesignValuesAir(pData.m_Part3_DesignValuesExtractAir, 1, i);
            }
        }

        /// <summary>
        /// A design air state (temperature, humidity ratio, enthalpy) from a row of a table.
        /// </summary>
        private static P3DesignValuesAir NewDesignValuesAir(float[,] pTable, int pSeason)
        {
            return new P3DesignValuesAir { ftheta = pTable[pSeason, 0], fx = pTable[pSeason, 1], fh = pTable[pSeason, 2] };
        }

        private static P3DesignValuesAir NewDesignValuesAir(float[,,] pTable, int pSeason, int pType)
        {
            return new P3DesignValuesAir { ftheta = pTable[pSeason, pType, 0], fx = pTable[pSeason, pType, 1], fh = pTable[pSeason, pType, 2] };
        }

        public P3DesignValuesAir[] DesignValuesExtractAirACSummer { get; set; }
        public P3DesignValuesAir[] DesignValuesExtractAirACWinter { get; set; }
        public P3DesignValuesAir DesignValuesOutdoorAirACSummer { get; set; } = new P3DesignValuesAir();
        public P3DesignValuesAir DesignValuesOutdoorAirACWinter { get; set; } = new P3DesignValuesAir();

        /// <summary>
        /// The default configuration of an air-conditioning system (DIN V 18599-3, Anhang) with its
        /// specific annual and monthly energy characteristics. The ID reads
        /// "v_[adiabatic humidification]_[humidification]_[heat recovery]_[heat recovery class]";
        /// an ID outside the table gives null (the caller then uses the lower bound alone) and,
        /// for the lower bound, an error event.
        /// </summary>
        public P3ACDefaultConfiguration GetDefaultConfigurationByID(string pStrObjectID, string pStrObjectID2, string pStrName, object pStrSystemIDLowerBound, bool pValue5)
        {
            string strID = Convert.ToString(pStrSystemIDLowerBound);
            string[] arParts = strID == null ? new string[0] : strID.Split('_');
            float[,,,,,] arCharacteristics = m_Data.m_Part3_ACDefaultCharacteristics;
            int[] arIndex = new int[4];
            bool bFound = arParts.Length == 5 && arParts[0] == "v";
            for (int i = 0; bFound && i < 4; i++)
            {
                bFound = int.TryParse(arParts[i + 1], out arIndex[i]) && arIndex[i] >= 0 && arIndex[i] < arCharacteristics.GetLength(i);
            }
            if (!bFound)
            {
                if (!pValue5 && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pStrObjectID, pStrObjectID2, pStrName, (short)40, "MethodParameters_Error_0007", "P3MethodParameters.GetDefaultConfigurationByID - unknown system " + strID, true);
                }
                return null;
            }
            P3ACDefaultConfiguration pConfiguration = new P3ACDefaultConfiguration();
            pConfiguration.strID = strID;
            pConfiguration.enumHumidificationRequirement = (short)arIndex[0];
            pConfiguration.enumTypeHumidification = (short)arIndex[1];
            pConfiguration.enumTypeHeatRecovery = (short)arIndex[2];
            pConfiguration.enumHeatRecoveryRate = (short)arIndex[3];
            for (int iMonth = 0; iMonth <= 12; iMonth++)
            {
                P3ACSpecificEnergyCharacteristics pValues = iMonth == 0 ? pConfiguration.AnnualCharacteristics : pConfiguration.MonthlyCharacteristics[iMonth - 1];
                float[] arValues = new float[7];
                for (int k = 0; k < 7; k++)
                {
                    arValues[k] = arCharacteristics[arIndex[0], arIndex[1], arIndex[2], arIndex[3], iMonth, k];
                }
                pValues.sq_H_18C_12h = (short)arValues[0];
                pValues.sg_H_u = (short)arValues[1];
                pValues.sg_H_o = (short)arValues[2];
                pValues.sq_St_18C_12h = (short)arValues[3];
                pValues.sq_C_18C_12h = (short)arValues[4];
                pValues.sg_C_u = (short)arValues[5];
                pValues.sg_C_o = (short)arValues[6];
            }
            float[,,,,] arParameters = m_Data.m_Part3_ACDefaultParameters;
            Func<int, float> Parameter = k => arParameters[arIndex[0], arIndex[1], arIndex[2], arIndex[3], k];
            pConfiguration.t_H_r_14C_12h = Parameter(0);
            pConfiguration.t_St_r_14C_12h = Parameter(1);
            pConfiguration.t_C_r_14C_12h = Parameter(2);
            pConfiguration.t_Wrg_r_14C_12h = Parameter(3);
            pConfiguration.t_VB_r_14C_12h = Parameter(4);
            pConfiguration.t_H_r_22C_12h = Parameter(5);
            pConfiguration.t_St_r_22C_12h = Parameter(6);
            pConfiguration.t_C_r_22C_12h = Parameter(7);
            pConfiguration.t_Wrg_r_22C_12h = Parameter(8);
            pConfiguration.t_VB_r_22C_12h = Parameter(9);
            pConfiguration.ff_IEC_18 = Parameter(10);
            pConfiguration.fg_IEC_u = Parameter(11);
            pConfiguration.fg_IEC_o = Parameter(12);
            return pConfiguration;
        }

        /// <summary>
        /// Interpolates linearly in a table [x, y, month] between its tabulated x and y values,
        /// holding the end values outside.
        /// </summary>
        private static float Interpolate2D(float[] pX, float[] pY, float[,,] pTable, float px, float py, int pMonth)
        {
            s22DPoint[] arRows = new s22DPoint[pX.Length];
            for (int i = 0; i < pX.Length; i++)
            {
                arRows[i].fx = pX[i];
                arRows[i].fy = new s21DPoint[pY.Length];
                for (int k = 0; k < pY.Length; k++)
                {
                    arRows[i].fy[k] = new s21DPoint(pY[k], pTable[i, k, pMonth]);
                }
            }
            return Interpolation.Get_2DInterpolation(px, py, arRows);
        }

        /// <summary>
        /// Monthly mean supply air temperature of a system whose supply air is conditioned to a set
        /// point (DIN V 18599-3 Tab. 3), by set point and daily operating hours.
        /// </summary>
        public float GetTheta_V_mechFromTable3(object pValue1, float pLfVolumeFlow, short pI)
        {
            return Interpolate2D(m_Data.m_Part3_SupplySetpoints, m_Data.m_Part3_OperatingHours, m_Data.m_Part3_theta_V_mech_Table3, Convert.ToSingle(pValue1), pLfVolumeFlow, pI);
        }

        /// <summary>
        /// Monthly mean supply air temperatures of a system with heat recovery only (DIN V 18599-3
        /// Tab. 4), by heat recovery rate and daily operating hours.
        /// </summary>
        public float[] GetTheta_V_mechFromTable4(float pFHeatRecoveryRate, float pLfVolumeFlow)
        {
            float[] arValues = new float[12];
            for (short i = 0; i < arValues.Length; i++)
            {
                arValues[i] = Interpolate2D(m_Data.m_Part3_HeatRecoveryRates, m_Data.m_Part3_OperatingHours, m_Data.m_Part3_theta_V_mech_Table4, pFHeatRecoveryRate, pLfVolumeFlow, i);
            }
            return arValues;
        }

    }
}
