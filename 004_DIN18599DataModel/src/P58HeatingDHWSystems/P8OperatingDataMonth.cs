using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8OperatingDataMonth
    {
        public float fQ_w_b { get; set; }
        public float fQ_w_outg { get; set; }
        /// <summary>
        /// The hot-water need and output of an operating data over its months.
        /// </summary>
        public static explicit operator P8OperatingDataMonth(P58OperatingData pOperatingData)
        {
            P8OperatingDataMonth theTotals = new P8OperatingDataMonth();
            foreach (P5Results theMonth in pOperatingData.Monthly)
            {
                theTotals.fQ_w_b += theMonth.fQ_w_b;
                theTotals.fQ_w_outg += theMonth.fQ_w_outg;
            }
            return theTotals;
        }
    }
}
