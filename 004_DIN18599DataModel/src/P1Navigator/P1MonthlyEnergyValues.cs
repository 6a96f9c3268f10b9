/*
 * A monthly value that adds twelve named month fields. Nothing in this class fills them, and
 * P1EnergyTotalValues.AddUp sets only its own month fields, not those of these parts.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1MonthlyEnergyValues : P0MonthlyValue
    {
        public float fApr { get; set; }
        public float fAug { get; set; }
        public float fDec { get; set; }
        public float fFeb { get; set; }
        public float fJan { get; set; }
        public float fJul { get; set; }
        public float fJun { get; set; }
        public float fMar { get; set; }
        public float fMay { get; set; }
        public float fNov { get; set; }
        public float fOct { get; set; }
        public float fSep { get; set; }
    }
}
