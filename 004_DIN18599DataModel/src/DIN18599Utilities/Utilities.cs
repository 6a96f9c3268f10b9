using System;

namespace DIN18599DataModel.DIN18599Utilities
{
    /// <summary>
    /// Small numeric helpers of the calculation.
    /// </summary>
    public static class Utilities
    {
        private static readonly int[] m_DaysPerMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        /// <summary>
        /// Days of each month of the standard year, January first.
        /// </summary>
        public static int[] GetDaysPerMonth()
        {
            return (int[])m_DaysPerMonth.Clone();
        }

        public static int GetDaysPerMonth(int pMonth)
        {
            return m_DaysPerMonth[pMonth];
        }

        /// <summary>
        /// True where the two values agree to three decimals.
        /// </summary>
        public static bool CompareFloats3(float pValue1, float pValue2)
        {
            return Math.Abs(pValue1 - pValue2) < 0.001f;
        }

        public static float RoundF2ValueDigits(float pValue)
        {
            return (float)Math.Round(pValue, 2, MidpointRounding.AwayFromZero);
        }

        public static float GetMax2Vals(float pValue1, float pValue2)
        {
            return Math.Max(pValue1, pValue2);
        }

        public static float GetMax3Vals(float pValue1, float pValue2, float pValue3)
        {
            return Math.Max(Math.Max(pValue1, pValue2), pValue3);
        }

        public static float GetMin2Vals(float pValue1, float pValue2)
        {
            return Math.Min(pValue1, pValue2);
        }

        public static float GetMin3Vals(float pValue1, float pValue2, float pValue3)
        {
            return Math.Min(Math.Min(pValue1, pValue2), pValue3);
        }

        public static float Pow(float pBase, float pExponent)
        {
            return (float)Math.Pow(pBase, pExponent);
        }

        /// <summary>
        /// Expenditure factor of a step: the energy put in over the energy delivered. Without
        /// delivered energy it is 1 when nothing was put in either, otherwise 0.
        /// </summary>
        public static float ExpenditureFactor(float pInput, float pOutput)
        {
            return pOutput > 0 ? pInput / pOutput : (pInput > 0 ? 0 : 1);
        }

        /// <summary>
        /// An array of new objects, one per element (for instance per month).
        /// </summary>
        public static T[] NewArray<T>(int pLength) where T : new()
        {
            T[] theArray = new T[pLength];
            for (int i = 0; i < pLength; i++)
            {
                theArray[i] = new T();
            }
            return theArray;
        }

        /// <summary>
        /// Orientation class of an azimuth in degrees from south: 0 south, 1 south-east or
        /// south-west, 2 east or west, 3 north-east or north-west, 4 north.
        /// </summary>
        public static short GetOrientation(float pOrientation)
        {
            float fDeviation = Math.Abs(pOrientation) % 360f;
            if (fDeviation > 180f)
            {
                fDeviation = 360f - fDeviation;
            }
            return (short)Math.Round(fDeviation / 45f, MidpointRounding.AwayFromZero);
        }
    }
}
