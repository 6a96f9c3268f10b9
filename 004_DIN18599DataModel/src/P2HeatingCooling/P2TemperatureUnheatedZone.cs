/*
 * Holds one temperature result for an unheated zone, with the heat flows behind it in Phi_U and
 * the float fSum_theta_i_mult_H.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2TemperatureUnheatedZone : P0ResultsBaseClass
    {
        public P2ResultsHeatFlowUnheatedZone Phi_U { get; set; } = new P2ResultsHeatFlowUnheatedZone();
        public float fSum_theta_i_mult_H { get; set; }
    }
}
