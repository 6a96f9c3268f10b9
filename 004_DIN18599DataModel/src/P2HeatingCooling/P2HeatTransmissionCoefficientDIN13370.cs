/*
 * Plain data: three twelve-element float arrays (Phi_m_cooling, Phi_m_heating, Phi_m_heating_we)
 * and the scalars fL_s, fPhi_G_jul and fPhi_G_sept; the class has no logic.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2HeatTransmissionCoefficientDIN13370
    {
        public float[] Phi_m_cooling { get; set; } = new float[12];
        public float[] Phi_m_heating { get; set; } = new float[12];
        public float[] Phi_m_heating_we { get; set; } = new float[12];
        public float fL_s { get; set; }
        public float fPhi_G_jul { get; set; }
        public float fPhi_G_sept { get; set; }
    }
}
