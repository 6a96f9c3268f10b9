/*
 * Holds one float array of twelve slots; P7HeatRecovery uses it as its result set.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnergyHeat
    {
        public float[] fQ_x_aux { get; set; } = new float[12];
    }
}
