/*
 * Extends P0FenestrationSystem with a short code enumOrientationRoofLightWindow and three float
 * inputs; it holds data only and computes nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0RoofLightShed : P0FenestrationSystem
    {
        public short enumOrientationRoofLightWindow { get; set; }
        public float fgamma_f { get; set; }
        public float fh_g { get; set; }
        public float fh_w { get; set; }
    }
}
