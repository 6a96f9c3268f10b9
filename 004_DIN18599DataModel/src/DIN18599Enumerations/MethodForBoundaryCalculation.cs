using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class MethodForBoundaryCalculation
    {
        /// <summary>
        /// Pump categories of the simplified cooling distribution (row of the fZ table); the
        /// 2018 calculator uses the same numbers for the same circuit cases.
        /// </summary>
        public enum CategoryPump
        {
            Regulated = 0,
            SeasonalClosedShutOff = 2,
            mOnlyCheckedOperationTime = 3,
            mOnlySelectedOperationTime = 4,
        }
    }
}
