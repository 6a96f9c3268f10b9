/*
 * Holds the heating-case results of an unconditioned zone. These are coefficient floats, two
 * monthly float arrays, one P2TemperatureUnheatedZone per month, and one extra temperature result
 * for the peak-heating-power case. It mirrors the cooling-case class, which has two peak results
 * instead of one.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsUnconditionedZoneCaseHeating
    {
        public float[] H_V_ue { get; set; } = new float[12];
        public float fH_T_iu { get; set; }
        public float fH_T_ue { get; set; }
        public float fH_T_us { get; set; }
        public float fH_V_iu { get; set; }
        public float fLs { get; set; }
        public float[] n_ue { get; set; } = new float[12];
        public P2TemperatureUnheatedZone[] theta_u_h { get; set; } = Utilities.NewArray<P2TemperatureUnheatedZone>(P0MonthlyValue.NoOfMonths);
        public P2TemperatureUnheatedZone theta_u_h_MaxHeatingPower { get; set; } = new P2TemperatureUnheatedZone();
    }
}
