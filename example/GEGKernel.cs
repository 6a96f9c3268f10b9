/*
 * Adapts one GEG kernel instance to IExampleKernel. The job that calculates the building is
 * supplied as a delegate, so one class serves every GEG and BEG variant chosen in Program.
 * Calculate stores what the job returns, and PrintResults reads it afterwards. A null return is a
 * failure, and a return equal to the building itself means only the building was calculated: the
 * comparison with a reference building is then left out and A_N and A_NGF are labelled as the
 * extension's. The renewables flag adds the renewable-energy section.
 */
using System;
using System.IO;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using GalriMex;

namespace Example
{
    /// <summary>
    /// A job of the GEG kernels (KernelGEG20, KernelGEG23): the calculation of the building, of
    /// its reference building and, where the job asks for it, of the use of renewable energies.
    /// </summary>
    public class GEGKernel : IExampleKernel
    {
        private readonly KernelGEG20 m_Kernel;
        /// <summary>
        /// Receives the kernel and the building and returns the reference building, the building
        /// itself, or null on failure.
        /// </summary>
        private readonly Func<KernelGEG20, DIN18599Building, DIN18599Building> m_Job;
        private readonly bool m_bRenewables;
        /// <summary>
        /// Set by Calculate and read by PrintResults; it is compared to the building by reference,
        /// not by content.
        /// </summary>
        private DIN18599Building m_Reference;

        /// <summary>
        /// pJob runs the calculation and returns the reference building (null on failure);
        /// pRenewables tells whether it evaluates the use of renewable energies.
        /// </summary>
        public GEGKernel(string pName, KernelGEG20 pKernel, Func<KernelGEG20, DIN18599Building, DIN18599Building> pJob, bool pRenewables)
        {
            Name = pName;
            m_Kernel = pKernel;
            m_Job = pJob;
            m_bRenewables = pRenewables;
        }

        public string Name { get; }
        public DIN18599Building NewBuilding() => m_Kernel.NewBuilding();
        public void DistributeElementsToZones(DIN18599Building pBuilding) => m_Kernel.DistributeConstructionElementsFromBuildingToZones(pBuilding);
        public short CalculateHeatTransferToGround(DIN18599Building pBuilding) => m_Kernel.CalculateHeatTransferToGroundDIN13370(pBuilding);
        public float PrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetPrimaryEnergyFactor(pBuilding, pSource);
        public float CO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetCO2EmissionFactor(pBuilding, pSource);
        public EventHandling Events => m_Kernel.GetEventHandling();

        public short Calculate(DIN18599Building pBuilding)
        {
            // Whatever the job returns is stored unchanged, so PrintResults can tell the three
            // outcomes apart.
            m_Reference = m_Job(m_Kernel, pBuilding);
            return (short)(m_Reference == null ? -1 : 0);
        }

        /// <summary>
        /// The GEG results of the building against its reference building, the limits of the mean
        /// U-values, the reference building's systems and energy, and the renewable-energy verdict.
        /// </summary>
        public void PrintResults(DIN18599Building pBuilding, TextWriter pOut)
        {
            ResultsGEG20Building r = pBuilding.ResultsGEG20;
            pOut.WriteLine();
            pOut.WriteLine($"GEG results ({pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo}{(pBuilding.InputEnEV.bIsExistingBuilding ? ", existing building" : "")}), kWh per year");
            pOut.WriteLine($"  A_N {r.Residential.fA_N:0.0} m², A_NGF (non-residential) {r.NonResidential.fA_NGF:0.0} m²{(m_Reference == pBuilding ? " of the extension" : "")}");
            // Primary energy, limit and CO2 lines appear only when a separate reference building
            // exists.
            if (m_Reference != pBuilding)
            {
                pOut.WriteLine($"  primary energy of the building{"",-14} {r.fQ_p_exist,12:0.0}");
                pOut.WriteLine($"  primary energy of the reference building{"",-4} {r.fQ_p_ReferenceBuilding,12:0.0}");
                // Met when the building's Q_p is at or below Q_p_max; for example, 120.0 against a
                // limit of 130.0 prints "met".
                pOut.WriteLine($"  limit (new building {r.fQ_p_max_NewBuildings:0.0}, existing {r.fQ_p_max_ExistingBuildings:0.0}) {r.Q_p_max.fValue,7:0.0}   {(r.fQ_p_exist <= r.Q_p_max.fValue ? "met" : "exceeded")}");
                pOut.WriteLine($"  CO2 (kg per year): building {r.fCO2_exist:0.0}, reference building {r.fCO2_max:0.0}");
            }
            pOut.WriteLine($"  H_T' (W/(m²K)): building {r.Residential.fH_T_exist:0.000}, limit {r.Residential.fH_T_max:0.000}");
            // Read from the non-residential normal-temperature results, whether or not the
            // building has a non-residential part.
            ResultsEnEV09MeanUandASingleCategory lOpaque = r.NonResidential.MeanUValueNormalTemperature.OpaqueCEsToOutside, lWindows = r.NonResidential.MeanUValueNormalTemperature.TransparentFenestrationSystems;
            pOut.WriteLine($"  mean U-values, normal temperatures (W/(m²K)): opaque {lOpaque.MeanUValue:0.00} (limit {lOpaque.MaxMeanUValue:0.00}), windows {lWindows.MeanUValue:0.00} (limit {lWindows.MaxMeanUValue:0.00})");
            // The kernel is asked for the limits with the building's existing-building flag, so a
            // new and an existing building can get different limits.
            ResultsEnEV09MeanUandA lLimits = m_Kernel.GetMaxMeanU(true, pBuilding.InputEnEV.bIsExistingBuilding, false);
            pOut.WriteLine($"  limits of the mean U-values for this building (W/(m²K)): opaque {lLimits.OpaqueCEsToOutside.MaxMeanUValue:0.00}, windows {lLimits.TransparentFenestrationSystems.MaxMeanUValue:0.00}, curtain walls {lLimits.CurtainWalls.MaxMeanUValue:0.00}, rooflights {lLimits.Rooflights.MaxMeanUValue:0.00}");
            // A null reference or the extension case skips the whole reference-building section.
            if (m_Reference != null && m_Reference != pBuilding)
            {
                pOut.WriteLine();
                pOut.WriteLine("reference building");
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit lUnit in m_Reference.UnitHeating.Values)
                {
                    pOut.WriteLine($"  heating {lUnit.strObjectID}: {lUnit.strName}");
                }
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit lUnit in m_Reference.UnitDHW.Values)
                {
                    pOut.WriteLine($"  hot water {lUnit.strObjectID}: {lUnit.strName}");
                }
                pOut.WriteLine($"  net energy heating{"",-26} {m_Reference.NetEnergy.Q_h_b.fValue,12:0.0}");
                foreach (P1FinalEnergyValues e in m_Reference.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    // Sources whose final energy is 0.005 or less in magnitude are left out; they
                    // would print as 0.0 at one decimal.
                    if (Math.Abs(e.Q_f.fValue) > 0.005f)
                    {
                        // The source ID stands in when the source has no name.
                        pOut.WriteLine($"  final energy {e.strEnergySourceName ?? e.strEnergySourceID,-30} {e.Q_f.fValue,12:0.0}");
                    }
                }
                pOut.WriteLine($"  primary energy{"",-30} {m_Reference.PrimaryEnergy.Q_p.fValue,12:0.0}");
            }
            if (m_bRenewables)
            {
                // The residential result is used when A_N is above 0.0001, otherwise the
                // non-residential one.
                PrintRenewables(r.Residential.fA_N > 0.0001f ? r.Residential.UseOfRenewableEnergies : r.NonResidential.UseOfRenewableEnergies, pOut);
            }
        }

        private static void PrintRenewables(Supplement2Result pResult, TextWriter pOut)
        {
            pOut.WriteLine();
            pOut.WriteLine($"use of renewable energies (heat and cold demand {pResult.fQ_outg:0.0} kWh per year)");
            foreach (Supplement2Measure m in pResult.Measures)
            {
                // Each measure is printed with its type name without "Supplement2Measure",
                // left-aligned in 22 characters.
                pOut.WriteLine($"  {m.GetType().Name.Replace("Supplement2Measure", ""),-22} share {m.fDG,7:0.000}");
            }
            pOut.WriteLine($"  fulfilment {pResult.fEG_total:0.00}: {(pResult.bSupplement2Fulfilled ? "fulfilled" : "not fulfilled")}");
        }
    }
}
