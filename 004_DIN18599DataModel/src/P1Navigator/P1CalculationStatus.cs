/*
 * Records net heating and cooling energies and their deltas per iteration step in arrays of
 * MaxNumberOfIterationSteps entries, together with the iteration count. The two Add methods
 * accumulate into a step's slot, so that slot holds the sum of everything added for that step.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1CalculationStatus
    {
        /// <summary>
        /// Room for the net energies of the pre-test and of the iteration steps.
        /// </summary>
        public const int MaxNumberOfIterationSteps = 20;

        public float[] fDeltaQ_c_b_stepwise { get; set; } = new float[MaxNumberOfIterationSteps];
        public float[] fDeltaQ_h_b_stepwise { get; set; } = new float[MaxNumberOfIterationSteps];
        /// <summary>
        /// Kept separately from the arrays; nothing here ties it to how many slots are filled.
        /// </summary>
        public short sNumberOfIterations { get; set; }
        public void AddToNetEnergyCoolingForIterationStep(int pIterationStep, float pFSumValues)
        {
            // pIterationStep must be 0 to 19, or IndexOutOfRangeException is thrown; += adds to
            // what is already there, so two calls of 300 and 200 leave 500 in that step.
            fQ_c_b_stepwise[pIterationStep] += pFSumValues;
        }

        public void AddToNetEnergyHeatingForIterationStep(int pIterationStep, float pFSumValues)
        {
            fQ_h_b_stepwise[pIterationStep] += pFSumValues;
        }

        public float[] fQ_c_b_stepwise { get; set; } = new float[MaxNumberOfIterationSteps];
        public float[] fQ_h_b_stepwise { get; set; } = new float[MaxNumberOfIterationSteps];
    }
}
