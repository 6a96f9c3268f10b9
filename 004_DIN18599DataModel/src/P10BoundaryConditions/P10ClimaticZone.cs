using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P10BoundaryConditions
{
    /// <summary>
    /// A climate after DIN V 18599-10: monthly outside temperatures and wind speeds, the monthly
    /// mean solar radiation and the peak radiation of the cooling design days by orientation and
    /// incline, and the design temperatures.
    /// Orientation codes: 0 horizontal, 1 south, 2 south-east, 3 south-west, 4 east, 5 west,
    /// 6 north-west, 7 north-east, 8 north. Incline codes: 0, 30, 45, 60 and 90 degrees.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10ClimaticZone
    {
        public string strObjectID { get; set; } = "";
        public string strName { get; set; } = "";
        public Dimensioning_Cooling_July Dimensioning_Cooling_July { get; set; } = new Dimensioning_Cooling_July();
        public Dimensioning_Cooling_September Dimensioning_Cooling_September { get; set; } = new Dimensioning_Cooling_September();
        public Dimensioning_Heating Dimensioning_Heating { get; set; } = new Dimensioning_Heating();

        /// <summary>
        /// Monthly mean solar radiation in W/m², [orientation, incline, month].
        /// </summary>
        public float[,,] Radiation { get; set; } = new float[9, 5, P0MonthlyValue.NoOfMonths];
        /// <summary>
        /// Peak radiation of the July and September cooling design days in W/m², [orientation, incline].
        /// </summary>
        public float[,] MaxRadiationJuly { get; set; } = new float[9, 5];
        public float[,] MaxRadiationSeptember { get; set; } = new float[9, 5];

        /// <summary>
        /// A horizontal surface has no orientation, and incline 0 is horizontal whatever the orientation.
        /// </summary>
        private static short OrientationRow(short pEnumOrientation, int pEnumIncline)
        {
            return pEnumIncline == 0 ? (short)0 : pEnumOrientation;
        }

        public float GetMaxRadiationJuly(short pEnumOrientation, int pEnumIncline)
        {
            return MaxRadiationJuly[OrientationRow(pEnumOrientation, pEnumIncline), pEnumIncline];
        }

        public float GetMaxRadiationSeptember(short pEnumOrientation, int pEnumIncline)
        {
            return MaxRadiationSeptember[OrientationRow(pEnumOrientation, pEnumIncline), pEnumIncline];
        }

        public float[] GetRadiation(short pEnumOrientation, int pEnumIncline)
        {
            short sOrientation = OrientationRow(pEnumOrientation, pEnumIncline);
            float[] fValues = new float[P0MonthlyValue.NoOfMonths];
            for (int i = 0; i < fValues.Length; i++)
            {
                fValues[i] = Radiation[sOrientation, pEnumIncline, i];
            }
            return fValues;
        }

        /// <summary>
        /// Radiation for an orientation and a slope in degrees (0 south, as for solar collectors):
        /// the nearest tabulated orientation (by deviation from south) and incline.
        /// </summary>
        public float[] GetRadiation(float pOrientation, float pSlope)
        {
            short[] arOrientationByDeviation = { 1, 2, 4, 7, 8 };
            float[] arInclines = { 0f, 30f, 45f, 60f, 90f };
            int iIncline = 0;
            for (int i = 1; i < arInclines.Length; i++)
            {
                if (Math.Abs(pSlope - arInclines[i]) < Math.Abs(pSlope - arInclines[iIncline])) iIncline = i;
            }
            return GetRadiation(arOrientationByDeviation[Utilities.GetOrientation(pOrientation)], iIncline);
        }

        public P0MonthlyValue OutsideTemperatures { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue WindSpeed { get; set; } = new P0MonthlyValue();
    }
}
