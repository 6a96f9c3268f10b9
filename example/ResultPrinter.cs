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
        public static void Print(DIN18599Building pBuilding, string pKernel, TextWriter pOut)
        {
            pOut.WriteLine($"{pBuilding.strName} ({pBuilding.strObjectID}), {pKernel}");
            pOut.WriteLine("all values in kWh per year");
            foreach (P0Zone z in pBuilding.Zones.Values)
            {
                pOut.WriteLine();
                pOut.WriteLine($"zone {z.strObjectID} ({z.strName}), A_NGF {z.ResultsParameterZone.fA_NGF:0.0} m²");
                PrintNet(z.NetEnergy, pOut);
                if (z.FinalEnergy != null)
                {
                    foreach (P1EnergySummary e in z.FinalEnergy.FinalEnergyByEnergySource.Values)
                    {
                        e.AddUp();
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
            pOut.WriteLine("building");
            PrintNet(pBuilding.NetEnergy, pOut);
            float lFinal = 0;
            foreach (P1FinalEnergyValues e in pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                if (Math.Abs(e.Q_f.fValue) > 0.005f)
                {
                    pOut.WriteLine($"  final energy {e.strEnergySourceName ?? e.strEnergySourceID,-30} {e.Q_f.fValue,12:0.0}");
                    lFinal += e.Q_f.fValue;
                }
            }
            pOut.WriteLine($"  final energy total{"",-26} {lFinal,12:0.0}");
            pOut.WriteLine($"  primary energy{"",-30} {pBuilding.PrimaryEnergy.Q_p.fValue,12:0.0}");
        }

        private static void PrintNet(P1NetEnergy pNet, TextWriter pOut)
        {
            if (pNet == null)
            {
                return;
            }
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
