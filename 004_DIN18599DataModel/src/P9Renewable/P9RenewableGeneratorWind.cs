/*
 * Holds wind generator inputs and results: monthly production and wind speed, a list of wind speed
 * bins, and four floats. The two _design monthly values start null, while the other monthly values
 * are created with the object.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P9Renewable
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P9RenewableGeneratorWind : P9RenewableGenerator
    {
        public P0MonthlyValue Q_f_prod_WEA { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_f_prod_WEA_design { get; set; }
        public P0MonthlyValue WindSpeed { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Starts empty, so code that loops over the bins must handle a list with none.
        /// </summary>
        public IBPArrayList<P9WindSpeedBin> WindSpeedBins { get; set; } = new IBPArrayList<P9WindSpeedBin>();
        public P0MonthlyValue WindSpeed_design { get; set; }
        public float fA_Rotor { get; set; }
        public float fHubHeight { get; set; }
        public float fP_WEA { get; set; }
        public float fReferenceHeight { get; set; }
    }
}
