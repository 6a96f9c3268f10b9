/*
 * Wraps one kernel instance behind IExampleKernel, and three constructor flags pick which of its
 * jobs Calculate runs. Without the supplement flag, the EnEV or KfW job for 2013 or 2016 returns
 * the reference building, and Calculate keeps it. With the flag, the supplement-2 job runs and
 * only its success is kept. PrintResults reads this stored state, so it must follow Calculate on
 * the same instance. It prints the residential and non-residential parts only where their area is
 * above 0.0001 m².
 */
using System;
using System.IO;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using DIN18599DataModel.P0GeneralModel;
using VelvaFen;

namespace Example
{
    /// <summary>
    /// EnEV 2013 or 2016 (or the KfW variant) through KernelEnEV13: the building is calculated
    /// with its reference building; with supplement 2 the kernel's supplement-2 job runs instead,
    /// which calculates the building itself.
    /// </summary>
    public class EnEVKernel : IExampleKernel
    {
        private readonly KernelEnEV13 m_Kernel = new KernelEnEV13();
        private readonly bool m_b2016;
        private readonly bool m_bKfW;
        private readonly bool m_bSupplement2;
        /// <summary>
        /// Set by the EnEV or KfW jobs and stays null on the supplement path, so with the
        /// supplement flag no reference-building line is printed.
        /// </summary>
        private DIN18599Building m_Reference;
        /// <summary>
        /// True only after a successful supplement-2 run on this instance; PrintResults prints the
        /// supplement section only then.
        /// </summary>
        private bool m_bSupplement2Done;

        public EnEVKernel(bool p2016, bool pKfW, bool pSupplement2)
        {
            m_b2016 = p2016;
            m_bKfW = pKfW;
            m_bSupplement2 = pSupplement2;
        }

        /// <summary>
        /// For example, p2016 true, pKfW true and pSupplement2 false give "KfW EnEV 2016
        /// (KernelEnEV13)".
        /// </summary>
        public string Name => (m_bKfW ? "KfW " : "") + (m_b2016 ? "EnEV 2016" : "EnEV 2013") + (m_bSupplement2 ? " with supplement 2" : "") + " (KernelEnEV13)";
        public DIN18599Building NewBuilding() => m_Kernel.NewBuilding();
        public void DistributeElementsToZones(DIN18599Building pBuilding) => m_Kernel.DistributeConstructionElementsFromBuildingToZones(pBuilding);
        public short CalculateHeatTransferToGround(DIN18599Building pBuilding) => m_Kernel.CalculateHeatTransferToGroundDIN13370(pBuilding);
        public float PrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetPrimaryEnergyFactor(pBuilding, pSource);
        public float CO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetCO2EmissionFactor(pBuilding, pSource);
        public EventHandling Events => m_Kernel.GetEventHandling();

        public short Calculate(DIN18599Building pBuilding)
        {
            if (m_bSupplement2)
            {
                // The supplement job reports only success or failure, so the result is turned into
                // 0 or -1 here.
                m_bSupplement2Done = m_b2016 ? m_Kernel.CalculateSupplement2EnEV16(pBuilding) : m_Kernel.CalculateSupplement2EnEV13(pBuilding);
                return (short)(m_bSupplement2Done ? 0 : -1);
            }
            if (m_bKfW)
            {
                m_Reference = m_b2016 ? m_Kernel.CalculateForKfW16(pBuilding) : m_Kernel.CalculateForKfW13(pBuilding);
            }
            else
            {
                m_Reference = m_b2016 ? m_Kernel.CalculateForEnEV16(pBuilding) : m_Kernel.CalculateForEnEV13(pBuilding);
            }
            // A null reference building means the job failed; -1 is what Main treats as a failed
            // calculation.
            return (short)(m_Reference == null ? -1 : 0);
        }

        /// <summary>
        /// The EnEV results of the building and of its reference building: primary energy,
        /// transmission heat loss or mean U-values, and the requirements.
        /// </summary>
        public void PrintResults(DIN18599Building pBuilding, TextWriter pOut)
        {
            ResultsEnEV09Building lResults = pBuilding.ResultsEnEV13;
            pOut.WriteLine();
            pOut.WriteLine($"{Name}, calculated according to {pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo}");
            // This area check also keeps the per-m² divisions below from dividing by zero.
            if (lResults.Residential.fA_N > 0.0001f)
            {
                ResultsEnev09BuildingResidential r = lResults.Residential;
                pOut.WriteLine($"residential part, A_N {r.fA_N:0.0} m², envelope {r.fA:0.0} m²");
                // The second column is the value per m² of A_N; for example, Q_p 15000 kWh/a over
                // A_N 150 m² prints 100.0 kWh/(m²a).
                pOut.WriteLine($"  primary energy of the building Q_p        {r.fQ_p_exist,10:0.0} kWh/a  {r.fQ_p_exist / r.fA_N,7:0.0} kWh/(m²a)");
                pOut.WriteLine($"  requirement Q_p,max (reference building)  {r.fQ_p_max,10:0.0} kWh/a  {r.fQ_p_max / r.fA_N,7:0.0} kWh/(m²a)");
                pOut.WriteLine($"  transmission heat loss H_T' of the building   {r.fH_T_exist,6:0.000} W/(m²K)");
                pOut.WriteLine($"  requirement H_T',max                          {r.fH_T_max,6:0.000} W/(m²K)");
                pOut.WriteLine($"  H_T' of the reference building                {r.fH_T_Ref_KfW,6:0.000} W/(m²K)");
                // Reported as met only if both the primary energy and H_T' are at or below their
                // maxima.
                pOut.WriteLine($"  final energy Q_f {r.Qf_tot.fValue:0.0} kWh/a; requirements {(r.fQ_p_exist <= r.fQ_p_max && r.fH_T_exist <= r.fH_T_max ? "met" : "not met")}");
            }
            // A mixed building prints both parts, each against its own area.
            if (lResults.NonResidential.fA_NGF > 0.0001f)
            {
                ResultsEnev09BuildingNonResidential n = lResults.NonResidential;
                pOut.WriteLine($"non-residential part, A_NGF {n.fA_NGF:0.0} m²");
                pOut.WriteLine($"  primary energy of the building Q_p        {n.fQ_p_exist,10:0.0} kWh/a  {n.fQ_p_exist / n.fA_NGF,7:0.0} kWh/(m²a)");
                pOut.WriteLine($"  requirement Q_p,max (reference building)  {n.fQ_p_max,10:0.0} kWh/a  {n.fQ_p_max / n.fA_NGF,7:0.0} kWh/(m²a)");
                PrintMeanU("mean U, normal temperature", n.MeanUValueNormalTemperature, pOut);
                PrintMeanU("mean U, normal temperature, not tightened", n.MeanUValueNormalTemperatureNotTightened, pOut);
                PrintMeanU("mean U, low temperature", n.MeanUValueLowTemperature, pOut);
                pOut.WriteLine($"  mean U-values within their limits: {(n.bIsMaxMeanUValueNotExceeded ? "yes" : "no")}");
            }
            if (m_Reference != null)
            {
                pOut.WriteLine($"reference building: primary energy {m_Reference.PrimaryEnergy.Q_p.fValue:0.0} kWh/a, final energy {m_Reference.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue:0.0} kWh/a, heating units: {string.Join(", ", System.Linq.Enumerable.Select(m_Reference.UnitHeating.Values, u => u.strObjectID))}");
            }
            if (m_bSupplement2Done)
            {
                // The residential result is chosen when the residential envelope area fA is above
                // 0.0001; otherwise the non-residential result is used.
                Supplement2Result s = lResults.Residential.fA > 0.0001f ? lResults.Residential.Supplement2 : lResults.NonResidential.Supplement2;
                pOut.WriteLine($"supplement 2 (renewable heat): heat and cold demand {s.fQ_outg:0.0} kWh/a, share of the obligation met {s.fEG_total:0.00}, fulfilled: {(s.bSupplement2Fulfilled ? "yes" : "no")}");
                foreach (Supplement2Measure m in s.Measures)
                {
                    // The measure's type name without "Supplement2Measure" is printed left-aligned
                    // in 20 characters, with its share fDG and required value fPA.
                    pOut.WriteLine($"  {m.GetType().Name.Replace("Supplement2Measure", ""),-20} share {m.fDG:0.000}, required {m.fPA:0.00}");
                }
            }
        }

        private static void PrintMeanU(string pName, ResultsEnEV09MeanUandA pMeanU, TextWriter pOut)
        {
            // A null category prints nothing, so the caller can pass each of the three mean-U
            // results unchecked.
            if (pMeanU == null)
            {
                return;
            }
            pOut.WriteLine($"  {pName}: opaque {pMeanU.OpaqueCEsToOutside.MeanUValue:0.00} (max {pMeanU.OpaqueCEsToOutside.MaxMeanUValue:0.00}), windows {pMeanU.TransparentFenestrationSystems.MeanUValue:0.00} (max {pMeanU.TransparentFenestrationSystems.MaxMeanUValue:0.00}), curtain walls {pMeanU.CurtainWalls.MeanUValue:0.00} (max {pMeanU.CurtainWalls.MaxMeanUValue:0.00}), rooflights {pMeanU.Rooflights.MeanUValue:0.00} (max {pMeanU.Rooflights.MaxMeanUValue:0.00})");
        }
    }
}
