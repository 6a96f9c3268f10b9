/*
 * Writes a plain-text yearly energy report of an already calculated building to a TextWriter. It
 * reads results stored on the building and its units rather than computing them. Print walks the
 * zones, then the ground-contact elements, then the building totals, and asks the kernel only for
 * each source's primary-energy and CO2 factors. PrintSystems and PrintVentilation are separate
 * entry points that each append their own section. PrintNet and PrintUnit are the shared line
 * formatters.
 */
using System;
using System.IO;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace Example
{
    /// <summary>
    /// Prints the yearly net, final and primary energy per zone and for the building.
    /// </summary>
    public static class ResultPrinter
    {
        public static void Print(DIN18599Building pBuilding, IExampleKernel pKernel, TextWriter pOut)
        {
            pOut.WriteLine($"{pBuilding.strName} ({pBuilding.strObjectID}), {pKernel.Name}");
            pOut.WriteLine("all values in kWh per year");
            // Both zone loops enumerate pBuilding.Zones, so the zone section and the
            // ground-element section follow the same zone order.
            foreach (P0Zone z in pBuilding.Zones.Values)
            {
                pOut.WriteLine();
                pOut.WriteLine($"zone {z.strObjectID} ({z.strName}), A_NGF {z.ResultsParameterZone.fA_NGF:0.0} m²");
                PrintNet(z.NetEnergy, pOut);
                // A zone without final-energy results still gets its header and net lines; only
                // this block is skipped.
                if (z.FinalEnergy != null)
                {
                    foreach (P1EnergySummary e in z.FinalEnergy.FinalEnergyByEnergySource.Values)
                    {
                        // AddUp runs before fValue is read, so the line shows the value as it
                        // stands after that call.
                        e.AddUp();
                        // Sources at or below 0.005 kWh in magnitude are dropped. The cut is finer
                        // than the one-decimal format, so 0.004 is hidden while 0.02 still prints
                        // as 0.0.
                        if (Math.Abs(e.fValue) > 0.005f)
                        {
                            pOut.WriteLine($"  final energy {e.strEnergySourceName ?? e.strEnergySourceID,-30} {e.fValue,12:0.0}");
                        }
                    }
                }
                if (z.PrimaryEnergy != null)
                {
                    pOut.WriteLine($"  primary energy{"",-30} {z.PrimaryEnergy.fValue,12:0.0}");
                }
            }
            pOut.WriteLine();
            pOut.WriteLine("elements on the ground (DIN EN ISO 13370)");
            foreach (P0Zone z in pBuilding.Zones.Values)
            {
                foreach (P0ConstructionElement ce in z.ConstructionElements.Values)
                {
                    // The short-typed enumAdjacentTo is compared with the Ground member cast to
                    // short. Elements are listed per zone, so one held by two zones' dictionaries
                    // prints twice.
                    if (ce.enumAdjacentTo == (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Ground)
                    {
                        pOut.WriteLine($"  {ce.strObjectID,-20} A {ce.fA,7:0.0} m²  L_s {ce.HeatTransferToGroundProperty.fL_s,7:0.0} W/K");
                    }
                }
            }
            pOut.WriteLine();
            pOut.WriteLine("building");
            PrintNet(pBuilding.NetEnergy, pOut);
            // lFinal adds only the sources that pass the filter below, so the total is the sum of
            // the printed lines before rounding. For example, 1200.04 and 349.98 print as 1200.0
            // and 350.0, with a total of 1550.0.
            float lFinal = 0;
            foreach (P1FinalEnergyValues e in pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                if (Math.Abs(e.Q_f.fValue) > 0.005f)
                {
                    // A source ID not found on the building yields null, and the line is then
                    // written without factors.
                    DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource lSource = pBuilding.GetEnergySource(e.strEnergySourceID);
                    // The factors come from the kernel, so the same building printed with another
                    // kernel can show other factors.
                    string lFactors = lSource == null ? "" : $"   f_p {pKernel.PrimaryEnergyFactor(pBuilding, lSource):0.00}, CO2 {pKernel.CO2EmissionFactor(pBuilding, lSource):0} g/kWh";
                    pOut.WriteLine($"  final energy {e.strEnergySourceName ?? e.strEnergySourceID,-30} {e.Q_f.fValue,12:0.0}{lFactors}");
                    lFinal += e.Q_f.fValue;
                }
            }
            pOut.WriteLine($"  final energy total{"",-26} {lFinal,12:0.0}");
            // Read from the building's own result, not summed from the zones above.
            pOut.WriteLine($"  primary energy{"",-30} {pBuilding.PrimaryEnergy.Q_p.fValue,12:0.0}");
        }

        /// <summary>
        /// The heat of each heating and hot-water unit by step: demand, losses of emission,
        /// distribution, storage and generation, and the auxiliary energy.
        /// </summary>
        public static void PrintSystems(DIN18599Building pBuilding, TextWriter pOut)
        {
            pOut.WriteLine();
            pOut.WriteLine("systems (demand b, losses ce, d, s, g; auxiliary energy)");
            // Heating units print first, then hot-water units, each with the annual results and
            // auxiliary energy of its own kind.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                PrintUnit(lUnit.strObjectID, lUnit.ResultsEnergy.Annual.fQ_h, lUnit.ResultsEnergy.Annual.fQ_h_aux, pOut);
            }
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                PrintUnit(lUnit.strObjectID, lUnit.ResultsEnergy.Annual.fQ_w, lUnit.ResultsEnergy.Annual.fQ_w_aux, pOut);
            }
        }

        /// <summary>
        /// The residential ventilation as the building's inputs hold it: air change rates of each
        /// domain, the zone's share of heating by the ventilation and the heat recovery of the
        /// ventilation units.
        /// </summary>
        public static void PrintVentilation(DIN18599Building pBuilding, TextWriter pOut)
        {
            pOut.WriteLine();
            pOut.WriteLine("residential ventilation (inputs)");
            foreach (P0Zone z in pBuilding.Zones.Values)
            {
                // The zone's share of heating by ventilation is repeated on each of its domain
                // lines; a zone without domains prints nothing here.
                foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVDomain lDomain in z.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
                {
                    pOut.WriteLine($"  zone {z.strObjectID,-8} {lDomain.strObjectID,-20} n supply {lDomain.fn_mech_ZUL_design,5:0.00} 1/h  n exhaust {lDomain.fn_mech_ABL_design,5:0.00} 1/h  share of heating {z.ZoneVentilation.fShareHeatingByRV_design,5:0.00}");
                }
            }
            foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVSystemUnit lUnit in pBuilding.UnitRV.Values)
            {
                // Index 0 is read, so the monthly array must hold at least one value.
                pOut.WriteLine($"  unit {lUnit.strObjectID,-12} eta_WRG {lUnit.feta_WRG,5:0.00}  eta_WUET January {lUnit.feta_WUET_mth[0],5:0.00}");
            }
        }

        private static void PrintUnit(string pID, DIN18599DataModel.P58HeatingDHWSystems.P58ResultsEnergy pEnergy, DIN18599DataModel.P58HeatingDHWSystems.P58ResultsAuxiliary pAux, TextWriter pOut)
        {
            pOut.WriteLine($"  {pID,-12} b {pEnergy.b,9:0.0}  ce {pEnergy.ce,8:0.0}  d {pEnergy.d,8:0.0}  s {pEnergy.s,8:0.0}  g {pEnergy.g,8:0.0}  aux {pAux.fValue,7:0.0}");
        }

        private static void PrintNet(P1NetEnergy pNet, TextWriter pOut)
        {
            // A null result writes nothing, so no net lines appear for it.
            if (pNet == null)
            {
                return;
            }
            // Heating and hot water are always printed, even when zero; cooling and lighting only
            // above 0.005 kWh in magnitude.
            pOut.WriteLine($"  net energy heating{"",-26} {pNet.Q_h_b.fValue,12:0.0}");
            pOut.WriteLine($"  net energy hot water{"",-24} {pNet.Q_w_b.fValue,12:0.0}");
            if (Math.Abs(pNet.Q_c_b.fValue) > 0.005f)
            {
                pOut.WriteLine($"  net energy cooling{"",-26} {pNet.Q_c_b.fValue,12:0.0}");
            }
            if (Math.Abs(pNet.Q_l_b.fValue) > 0.005f)
            {
                pOut.WriteLine($"  net energy lighting{"",-25} {pNet.Q_l_b.fValue,12:0.0}");
            }
        }
    }
}
