/*
 * Sums one energy quantity over heating, cooling, hot water, lighting and ventilation, plus a
 * production term and minus a PV deduction, into the inherited fValue. Callers set the components,
 * may clamp them with RemoveValuesBelowZero, and then call AddUp. That order matters because AddUp
 * reads the values as they stand. The copy constructor takes every component of an existing
 * summary.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVEnergySummary : P0ResultsBaseClass
    {
        /// <summary>
        /// Example: heating 100, cooling 20, DHW 30, lighting 10, ventilation 5, production -15 and
        /// a deduction of 10 give 100+20+30+10+5-15-10 = 140.
        /// </summary>
        public override void AddUp()
        {
            // The total of the uses plus the production (which carries a negative sign), less the
            // PV deduction.
            fValue = fHeating + fCooling + fDHW + fLighting + fVentilation + fQ_prod_x - fDeductionPVFromAdditionalCalculationOfGEG;
        }

        public float fCooling { get; set; }
        public float fDHW { get; set; }
        public float fHeating { get; set; }
        public float fLighting { get; set; }
        public float fQ_prod_x { get; set; }
        public float fVentilation { get; set; }
        /// <summary>
        /// Clamps the five uses and fQ_f_x to at least zero. fQ_prod_x and the PV deduction keep
        /// their sign, so a negative production still lowers the total. AddUp does not read fQ_f_x.
        /// </summary>
        public void RemoveValuesBelowZero()
        {
            fCooling = Math.Max(0f, fCooling);
            fDHW = Math.Max(0f, fDHW);
            fHeating = Math.Max(0f, fHeating);
            fLighting = Math.Max(0f, fLighting);
            fVentilation = Math.Max(0f, fVentilation);
            fQ_f_x = Math.Max(0f, fQ_f_x);
        }

        public float fDeductionPVFromAdditionalCalculationOfGEG { get; set; }
        public float fQ_f_x { get; set; }

        public ResultsEnEVEnergySummary()
        {
        }

        /// <summary>
        /// Copies each float component; the inherited part is left to the base copy constructor.
        /// </summary>
        public ResultsEnEVEnergySummary(ResultsEnEVEnergySummary pExist)
            : base(pExist)
        {
            fCooling = pExist.fCooling;
            fDHW = pExist.fDHW;
            fHeating = pExist.fHeating;
            fLighting = pExist.fLighting;
            fQ_prod_x = pExist.fQ_prod_x;
            fVentilation = pExist.fVentilation;
            fDeductionPVFromAdditionalCalculationOfGEG = pExist.fDeductionPVFromAdditionalCalculationOfGEG;
            fQ_f_x = pExist.fQ_f_x;
        }
    }
}
