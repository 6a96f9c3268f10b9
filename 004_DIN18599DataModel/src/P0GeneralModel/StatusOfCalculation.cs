/*
 * Holds four float arrays per iteration step, each sized by
 * P1CalculationStatus.MaxNumberOfIterationSteps (20), as a plain record without the adding methods
 * that P1CalculationStatus has.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class StatusOfCalculation
    {
        /// <summary>
        /// Valid indices run from 0 to 19; a higher step throws IndexOutOfRangeException unless a
        /// longer array is assigned through the setter.
        /// </summary>
        public float[] fDeltaQ_c_b_stepwise { get; set; } = new float[DIN18599DataModel.P1Navigator.P1CalculationStatus.MaxNumberOfIterationSteps];
        public float[] fDeltaQ_h_b_stepwise { get; set; } = new float[DIN18599DataModel.P1Navigator.P1CalculationStatus.MaxNumberOfIterationSteps];
        public float[] fQ_c_b_stepwise { get; set; } = new float[DIN18599DataModel.P1Navigator.P1CalculationStatus.MaxNumberOfIterationSteps];
        public float[] fQ_h_b_stepwise { get; set; } = new float[DIN18599DataModel.P1Navigator.P1CalculationStatus.MaxNumberOfIterationSteps];
    }
}
