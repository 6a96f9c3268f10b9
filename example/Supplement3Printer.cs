/*
 * Maps the calculated building into a supplement-3 project and writes its summary values to a
 * TextWriter: areas, mean U-values, one line per zone, then a table of energy by use. PrintUses
 * writes one table row per EnergyResult, and FinalEnergyOfCarriers writes one row per energy
 * carrier. PrintCarriers writes a per-carrier list of final energy, primary energy and factor. The
 * mapping runs inside Print, so each call builds a new project from the building's current state.
 */
using System.IO;
using DIN18599DataModel.P0GeneralModel;
using GG18599Supplement3DataMapping;
using GG18599Supplement3DataModel;

namespace Example
{
    /// <summary>
    /// Turns the calculated building into a supplement-3 project (Supplement3DataMapping) and
    /// prints the project's main values: areas, mean U-values, net, final and primary energy by use and the
    /// energy carriers with their final and primary energy.
    /// </summary>
    public static class Supplement3Printer
    {
        public static void Print(DIN18599Building pBuilding, TextWriter pOut)
        {
            Supplement3Project lProject = new Supplement3DataMapping().TransferdataFromDIN18599Building(pBuilding);
            pOut.WriteLine();
            // When the mapping returns null, only this message is written.
            if (lProject == null)
            {
                pOut.WriteLine("supplement 3: the building has no calculation results");
                return;
            }
            Building lBuilding = lProject.Building;
            // The edition is appended in parentheses only when it is non-empty.
            pOut.WriteLine($"supplement 3 project {lProject.Name}" + (string.IsNullOrEmpty(lProject.CalculatedBasedOn18599Edition) ? "" : $" ({lProject.CalculatedBasedOn18599Edition})"));
            pOut.WriteLine($"  A_NGF total {lBuilding.Geometry.NetFloorAreaTotal:0.0} m², thermally conditioned {lBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned:0.0} m², zones {lBuilding.Zones.Count}");
            ConditionedAreaQuantities lAreas = lBuilding.Geometry.ThermalConditionedAreas;
            if (lAreas != null)
            {
                pOut.WriteLine($"  conditioned areas: heating {lAreas.Heating:0.0} m², hot water {lAreas.DHW:0.0} m², cooling {lAreas.Cooling:0.0} m², ventilation {lAreas.MechanicalVentilation:0.0} m²");
            }
            // A missing level anywhere in this chain gives null, and the U-value line is left out.
            MeanValueOfComponentTypes lMeanU = lBuilding.EnvelopeAndStructure?.Characteristics?.HeatTransferCoefficients?.DefaultTempreatureZones;
            if (lMeanU != null)
            {
                pOut.WriteLine($"  mean U-values, normal temperature (W/(m²K)): opaque {lMeanU.OpaqueComponents:0.00}, windows {lMeanU.WallAndRoofWindows:0.00}, rooflights {lMeanU.GlassRoofsAndSkylightDome:0.00}, curtain walls {lMeanU.GlassDoubleAndCurtainFacade:0.00}");
            }
            foreach (Zone z in lBuilding.Zones)
            {
                // The zone's final energy is the measure that includes environmental and auxiliary
                // energy, the same as the building row below.
                pOut.WriteLine($"  zone {z.ObjectID} ({z.Name}): A_NGF {z.Geometry.NetFloorArea:0.0} m², net energy heating {z.EnergyResults.NetEnergy.Absolute.HeatingTotal:0.0} kWh, final energy {z.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux.Absolute.Total:0.0} kWh");
            }
            // The 40-wide label and 10-wide columns match the rows written by PrintUses and
            // FinalEnergyOfCarriers.
            pOut.WriteLine($"  {"kWh per year",-40} {"total",10} {"heating",10} {"hot water",10} {"cooling",10} {"lighting",10}");
            PrintUses("net energy", lBuilding.EnergyResults.NetEnergy, pOut);
            PrintUses("final energy (with environmental, aux)", lBuilding.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux, pOut);
            // Per-carrier rows follow the final-energy row: first the other energy sources, then
            // electricity.
            FinalEnergyOfCarriers("final energy", lBuilding.EnergyResults.FinalEnergy.OtherEnergySources, pOut);
            FinalEnergyOfCarriers("final energy", lBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed, pOut);
            PrintUses("primary energy (non-renewable, aux)", lBuilding.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux, pOut);
            pOut.WriteLine("  energy carriers (final energy, primary energy, factor)");
            PrintCarriers(lBuilding.EnergyResults.PrimaryEnergy.OtherEnergySources, pOut);
            PrintCarriers(lBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed, pOut);
        }

        private static void PrintUses(string pTitle, EnergyResult pResult, TextWriter pOut)
        {
            // A missing result or missing absolute values writes no row, and the other rows of the
            // table are unaffected.
            if (pResult == null || pResult.Absolute == null)
            {
                return;
            }
            EnergyResultsWithShares r = pResult.Absolute;
            pOut.WriteLine($"  {pTitle,-40} {r.Total,10:0.0} {r.HeatingTotal,10:0.0} {r.DHW,10:0.0} {r.CoolingTotal,10:0.0} {r.Lighting,10:0.0}");
        }

        private static void FinalEnergyOfCarriers(string pTitle, EnergyResult pResult, TextWriter pOut)
        {
            if (pResult == null || pResult.Absolute == null || pResult.Absolute.ByEnergyCarrier == null)
            {
                return;
            }
            foreach (EnergyResultsWithShares r in pResult.Absolute.ByEnergyCarrier)
            {
                // The label is two spaces, the title and the carrier name, padded to 40. A carrier
                // named Oil, for example, gives '  final energy Oil', with its values under the
                // header columns.
                pOut.WriteLine($"  {"  " + pTitle + " " + r.Name,-40} {r.Total,10:0.0} {r.HeatingTotal,10:0.0} {r.DHW,10:0.0} {r.CoolingTotal,10:0.0} {r.Lighting,10:0.0}");
            }
        }

        private static void PrintCarriers(EnergyResultAbsoluteOrRelatedToAreaConversion pResult, TextWriter pOut)
        {
            if (pResult == null || pResult.Absolute == null || pResult.Absolute.ByEnergyCarrier == null)
            {
                return;
            }
            foreach (EnergyResultsConversion c in pResult.Absolute.ByEnergyCarrier)
            {
                // Four spaces plus a 38-wide name fill the same 42 characters as the table's label
                // column; the factor is printed with two decimals.
                pOut.WriteLine($"    {c.Name,-38} {c.FinalEnergy,10:0.0} {c.PrimaryEnergyOrCO2,10:0.0} {c.PrimaryEnergyFactor,10:0.00}");
            }
        }
    }
}
