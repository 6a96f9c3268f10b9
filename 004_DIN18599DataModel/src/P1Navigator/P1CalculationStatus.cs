using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1CalculationStatus
    {
        public float[] fDeltaQ_c_b_stepwise { get; set; }
        public float[] fDeltaQ_h_b_stepwise { get; set; }
        public short sNumberOfIterations { get; set; }
        public void AddToNetEnergyCoolingForIterationStep(int pIterationStep, float pFSumValues)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void AddToNetEnergyHeatingForIterationStep(int pIterationStep, float pFSumValues)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] fQ_c_b_stepwise { get; set; }
        public float[] fQ_h_b_stepwise { get; set; }
    }
}
