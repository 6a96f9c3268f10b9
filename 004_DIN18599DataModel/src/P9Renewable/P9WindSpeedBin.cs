/*
 * One wind speed bin with four monthly values created with it. The parameterless constructor
 * leaves fWindSpeed at 0, and the other sets it from an int.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P9Renewable
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P9WindSpeedBin
    {
        public P9WindSpeedBin()
        {
        }

        /// <summary>
        /// The bin of a wind speed in m/s.
        /// </summary>
        public P9WindSpeedBin(int pWindSpeed)
        {
            // The int is widened to a float, so 5 gives 5.0; fractional speeds need the setter.
            fWindSpeed = pWindSpeed;
        }

        public float fWindSpeed { get; set; }

        public P0MonthlyValue P_WEA { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue P_Wind { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue f { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t { get; set; } = new P0MonthlyValue();
    }
}
