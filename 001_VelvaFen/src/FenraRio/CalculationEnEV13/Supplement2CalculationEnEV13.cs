/*
 * Runs the Supplement 2 evaluation under EnEV13 or EnEV16 rules. Supplement2CalculatorEnEV13 is
 * the COM entry point: InitFenraRio builds a Supplement2CalculationEnEV13 from the navigator, and
 * the two Calculate methods pass a building to it with a flag that is false for EnEV13 and true
 * for EnEV16. The calculation class works on the building's ResultsEnEV13 and runs the building
 * through a kernel with errors and warnings muted. It rates each measure by how far its fQP and
 * fHT values undercut their references or limits, with separate rules for public, residential and
 * other buildings.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using BeldeRen.DIN13370Calculator;
using BeldeRen;
using FenraRio.Calculation;

namespace FenraRio.CalculationEnEV13
{
    internal class Supplement2CalculationEnEV13 : Supplement2Calculation
    {
        protected internal Supplement2CalculationEnEV13(AdditionalInterfaces pAIF, IBeldeRenBase pNav) 
            : base(pAIF, pNav)
        {
            // Null when the navigator does not implement IVelvaFen; SetKernel can supply the
            // kernel afterwards.
            this.EnEV13Kernel = (pNav as VelvaFen.IVelvaFen);
        }

        /// <summary>
        /// Supplies the kernel when the navigator given to the constructor did not implement
        /// IVelvaFen; a later call replaces any kernel set earlier.
        /// </summary>
        protected internal void SetKernel(VelvaFen.KernelEnEV13 pKernel)
        {
            this.EnEV13Kernel = pKernel;
        }

        protected internal override void SetEnEVResults(DIN18599Building pBuilding)
        {
            this.m_EnEVResults = pBuilding.ResultsEnEV13;
        }

        protected internal override ResultsEnEV09Building GetEnEVResults(DIN18599Building pBuilding)
        {
            ResultsEnEV09Building result = pBuilding.ResultsEnEV13;
            return result;
        }

        /// <summary>
        /// EnEV13Kernel must be non-null here, set either by the constructor cast or by SetKernel.
        /// Errors and warnings are switched off before each kernel run and switched back on after
        /// it returns.
        /// </summary>
        protected internal override void CalculateBuildingAccordingEnEV(DIN18599Building pBuilding, bool pCalculateAccordingToEnEV16)
        {
            if (pCalculateAccordingToEnEV16)
            {
                this.EnEV13Kernel.GetEventHandling().SwitchOffErrorsAndWarnings(true);
                this.EnEV13Kernel.CalculateForEnEV16(pBuilding);
                this.EnEV13Kernel.GetEventHandling().SwitchOffErrorsAndWarnings(false);
            }
            else
            {
                this.EnEV13Kernel.GetEventHandling().SwitchOffErrorsAndWarnings(true);
                this.EnEV13Kernel.CalculateForEnEV13(pBuilding);
                this.EnEV13Kernel.GetEventHandling().SwitchOffErrorsAndWarnings(false);
            }
        }

        protected internal override void CalculateMeasureEnEV(Supplement2MeasureEnEV pMeasure, Supplement2Result pResult)
        {
            // Public buildings, whether existing or new, must improve on both the fQP and the fHT
            // reference. Each ratio DG = 1 - Ist/Ref is divided by its factor, fPA or fPA_HT, to
            // give EG.
            if (this.m_Input.bIsExistingPublicBuilding || this.m_Input.bIsNewPublicBuilding)
            {
                // Example: fQP_Ist 80 and fQP_Ref 100 give fDG_QP 0.2; with fPA 0.1, fEG_QP is 2.
                pMeasure.fDG_QP = 1f - pMeasure.fQP_Ist / pMeasure.fQP_Ref;
                pMeasure.fEG_QP = pMeasure.fDG_QP / pMeasure.fPA;
                if (this.m_Input.bIsExistingPublicBuilding)
                {
                    // Existing public buildings get 40 percent headroom on the fHT reference:
                    // fHT_Ist 0.56 against fHT_Ref 0.5 gives a limit of 0.7 and fDG_HT 0.2.
                    pMeasure.fDG_HT = 1f - pMeasure.fHT_Ist / (pMeasure.fHT_Ref * 1.4f);
                }
                else
                {
                    pMeasure.fDG_HT = 1f - pMeasure.fHT_Ist / pMeasure.fHT_Ref;
                }
                pMeasure.fEG_HT = pMeasure.fDG_HT / pMeasure.fPA_HT;
                // fDG and pResult.fEG_EnEV are set, each to the smaller of its two values, only
                // when both ratios are positive. Otherwise pResult is left unchanged.
                if (pMeasure.fDG_QP > 0f && pMeasure.fDG_HT > 0f)
                {
                    pMeasure.fDG = Math.Min(pMeasure.fDG_QP, pMeasure.fDG_HT);
                    pResult.fEG_EnEV = Math.Min(pMeasure.fEG_QP, pMeasure.fEG_HT);
                    return;
                }
            }
            else if (this.m_bResidential)
            {
                pMeasure.fDG_QP = 1f - pMeasure.fQP_Ist / pMeasure.fQP_Ref;
                pMeasure.fEG_QP = pMeasure.fDG_QP / pMeasure.fPA;
                float fHT_Limit = pMeasure.fHT_Max;
                // Residential buildings measure fHT against fHT_Max. When m_b2016 is set, the
                // stricter of fHT_Max and fHT_Ref applies, so 0.4 and 0.35 give 0.35.
                if (this.m_b2016)
                {
                    fHT_Limit = Math.Min(pMeasure.fHT_Max, pMeasure.fHT_Ref);
                }
                pMeasure.fDG_HT = 1f - pMeasure.fHT_Ist / fHT_Limit;
                pMeasure.fEG_HT = pMeasure.fDG_HT / pMeasure.fPA_HT;
                if (pMeasure.fDG_QP > 0f && pMeasure.fDG_HT > 0f)
                {
                    pMeasure.fDG = Math.Min(pMeasure.fDG_QP, pMeasure.fDG_HT);
                    pResult.fEG_EnEV = Math.Min(pMeasure.fEG_QP, pMeasure.fEG_HT);
                    return;
                }
            }
            else
            {
                pMeasure.fDG_QP = 1f - pMeasure.fQP_Ist / pMeasure.fQP_Ref;
                pMeasure.fEG_QP = pMeasure.fDG_QP / pMeasure.fPA;
                // fRatio starts as fQP_Ist / fQP_Ref because 1 - (1 - Ist/Ref) cancels out; 80
                // against 100 gives 0.8.
                float fRatio = 1f - pMeasure.fDG_QP;
                // The twelve calls pass fRatio through GetBetterRatio with each mean U-value group
                // (low temperature, normal temperature, and normal temperature over 4 m with
                // decentral hall heating), each split by element kind.
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueLowTemperature.OpaqueCEsToOutside);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueLowTemperature.Rooflights);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueLowTemperature.TransparentFenestrationSystems);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueLowTemperature.CurtainWalls);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperature.OpaqueCEsToOutside);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperature.Rooflights);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperature.TransparentFenestrationSystems);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperature.CurtainWalls);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.OpaqueCEsToOutside);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.Rooflights);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.TransparentFenestrationSystems);
                fRatio = this.GetBetterRatio(fRatio, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.CurtainWalls);
                // Only a ratio below 1 counts. fDG becomes 1 - fRatio, and fDG / fPA is added to
                // fEG_EnEV rather than assigned as in the other branches; fRatio 0.8 with fPA 0.1
                // adds 2.
                if (fRatio < 1f)
                {
                    pMeasure.fDG = 1f - fRatio;
                    pResult.fEG_EnEV += pMeasure.fDG / pMeasure.fPA;
                }
            }
        }

        /// <summary>
        /// The kernel used by CalculateBuildingAccordingEnEV; it stays null until the constructor
        /// cast succeeds or SetKernel is called.
        /// </summary>
        internal VelvaFen.IVelvaFen EnEV13Kernel;
    }

    /// <summary>
    /// Exposed to COM with an automatically generated dual interface, so COM clients can call the
    /// public members.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Supplement2CalculatorEnEV13 : Supplement2Calculator
    {
        /// <summary>
        /// A pNav that is not an IBeldeRenBase reaches the calculation as null, which also leaves
        /// its kernel null.
        /// </summary>
        public override void InitFenraRio(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces, object pNav)
        {
            this.theAdditionalInterfaces = pAdditionalInterfaces;
            this.theCalculatorsInterfaces = pCalculatorsInterfaces;
            this.m_Calculator = new Supplement2CalculationEnEV13(this.theAdditionalInterfaces, (pNav as IBeldeRenBase));
        }

        public bool CalculateSupplement2EnEV13(DIN18599Building pBuilding)
        {
            bool result;
            // Checks the building first, then the calculator. If either is missing, error 42 is
            // raised through theEvents and false is returned without calculating.
            if (pBuilding == null)
            {
                this.theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Building not set", true);
                result = false;
            }
            else if (this.m_Calculator == null)
            {
                this.theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Calculator EnEV 09 not set", true);
                result = false;
            }
            else
            {
                // False marks the EnEV13 run; CalculateSupplement2EnEV16 below passes true.
                result = this.m_Calculator.CalculateSupplement2(pBuilding, false);
            }
            return result;
        }

        public bool CalculateSupplement2EnEV16(DIN18599Building pBuilding)
        {
            bool result;
            if (pBuilding == null)
            {
                this.theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Building not set", true);
                result = false;
            }
            else if (this.m_Calculator == null)
            {
                this.theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Calculator EnEV 09 not set", true);
                result = false;
            }
            else
            {
                result = this.m_Calculator.CalculateSupplement2(pBuilding, true);
            }
            return result;
        }
    }
}
