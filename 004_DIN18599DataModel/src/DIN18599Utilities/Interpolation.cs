using System;

namespace DIN18599DataModel.DIN18599Utilities
{
    /// <summary>
    /// Linear interpolation in the tables of the method parameters.
    /// </summary>
    public static class Interpolation
    {
        /// <summary>
        /// Linear interpolation between the points, sorted by x; outside the points the end value holds.
        /// </summary>
        public static float InterpolateNonAequidistantArray(s21DPoint[] pPoints, float px)
        {
            return Interpolate(pPoints.Length, i => pPoints[i].fx, i => pPoints[i].fy, px, false);
        }

        public static float InterpolateNonAequidistantArray(s20DPoint[] pPoints, float px)
        {
            return Interpolate(pPoints.Length, i => pPoints[i].fx, i => pPoints[i].fy, px, false);
        }

        /// <summary>
        /// Linear interpolation between the points; outside the points the end segments are extended.
        /// </summary>
        public static float InterAndExtrapolateArray(s21DPoint[] pPoints, float px)
        {
            return Interpolate(pPoints.Length, i => pPoints[i].fx, i => pPoints[i].fy, px, true);
        }

        /// <summary>
        /// Interpolation in a table of rows: first along each row's curve at py, then between the rows at px.
        /// </summary>
        public static float Get_2DInterpolation(float px, float py, s22DPoint[] pTable)
        {
            return Interpolate(pTable.Length, i => pTable[i].fx, i => InterpolateNonAequidistantArray(pTable[i].fy, py), px, false);
        }

        private static float Interpolate(int pCount, Func<int, float> pX, Func<int, float> pY, float px, bool pExtrapolate)
        {
            if (pCount == 0)
            {
                return 0;
            }
            if (pCount == 1)
            {
                return pY(0);
            }
            int i = 1;
            while (i < pCount - 1 && px > pX(i))
            {
                i++;
            }
            float x0 = pX(i - 1), x1 = pX(i);
            if (!pExtrapolate)
            {
                if (px <= x0) return pY(i - 1);
                if (px >= x1) return pY(i);
            }
            if (x1 == x0)
            {
                return pY(i - 1);
            }
            float y0 = pY(i - 1);
            return y0 + (pY(i) - y0) * (px - x0) / (x1 - x0);
        }
    }
}
