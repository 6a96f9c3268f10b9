/*
 * Sums primary energy into the inherited fValue: heating, cooling, hot water, lighting,
 * ventilation and production, less a PV deduction. Callers fill the parts, may clamp them, and
 * then call AddUp.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVPrimaryEnergy : P0ResultsBaseClass
    {
        /// <summary>
        /// Example: uses totalling 120, fProd -20 and a deduction of 10 give 120-20-10 = 90.
        /// </summary>
        public override void AddUp()
        {
            // The total of the uses plus the production (which carries a negative sign), less the
            // PV deduction.
            fValue = fHeating + fCooling + fDHW + fLighting + fVentilation + fProd - fDeductionPVFromAdditionalCalculationOfGEG;
        }

        public float fCooling { get; set; }
        public float fDHW { get; set; }
        public float fHeating { get; set; }
        public float fLighting { get; set; }
        public float fProd { get; set; }
        public float fVentilation { get; set; }
        /// <summary>
        /// Clamps only the five uses. fProd and the deduction keep their sign, so production can
        /// still lower the total that AddUp computes.
        /// </summary>
        public void RemoveValuesBelowZero()
        {
            fCooling = Math.Max(0f, fCooling);
            fDHW = Math.Max(0f, fDHW);
            fHeating = Math.Max(0f, fHeating);
            fLighting = Math.Max(0f, fLighting);
            fVentilation = Math.Max(0f, fVentilation);
        }

        public float fDeductionPVFromAdditionalCalculationOfGEG { get; set; }
    }
}
