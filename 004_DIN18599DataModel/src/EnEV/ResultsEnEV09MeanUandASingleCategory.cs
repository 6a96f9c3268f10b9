/*
 * Holds one category's mean U-value check: the sums of area and of U times area, the mean, the
 * maximum allowed, a pass flag and the element rows that entered the sums.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEV09MeanUandASingleCategory
    {
        public float MaxMeanUValue { get; set; }
        /// <summary>
        /// Nothing here derives the mean from fSumUmultA and fSumA; callers set both.
        /// </summary>
        public float MeanUValue { get; set; }
        public float fSumA { get; set; }
        public IBPArrayList<P0LineOfResultsHTorUQuer> ElementsConsideredInThisGroup { get; set; } = new IBPArrayList<P0LineOfResultsHTorUQuer>();
        public bool bIsMaxMeanUValueNotExceeded { get; set; }
        public float fSumUmultA { get; set; }
    }
}
