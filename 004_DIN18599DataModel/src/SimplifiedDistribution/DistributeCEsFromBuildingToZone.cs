/*
 * Copies building-level construction elements into the zones in proportion to net floor area. The
 * method first sums zone areas. It then clones each element for every zone with a positive share,
 * scaling the areas of the clone and its fenestration systems and pointing them at that zone.
 */
using System;
using DIN18599DataModel.DIN18599IO;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.SimplifiedDistribution
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class DistributeCEsFromBuildingToZone
    {
        public void Distribute(DIN18599Building pBuilding)
        {
            // The construction elements entered for the whole building (simplified geometry) are given to
            // every zone with the zone's share of the net floor area; a copy is named after the element
            // and the zone, so that a repeated distribution replaces the earlier copies.
            if (pBuilding.SimplifiedGeometryAssigningFromBuilding == null || pBuilding.SimplifiedGeometryAssigningFromBuilding.ConstructionElements.Count == 0)
            {
                return;
            }
            float lA_NGF_Sum = 0;
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                // Negative areas count as zero, so they can neither lower the sum nor give a
                // negative share.
                lA_NGF_Sum += Math.Max(lZone.Geometry.fA_NGF, 0);
            }
            // Guards the division below; if there is no zone area, nothing is distributed.
            if (lA_NGF_Sum < 0.0001f)
            {
                return;
            }
            IO lIO = new IO(pBuilding.AdditionalInterfaces);
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                // Example: zones of 60 and 40 m² get shares 0.6 and 0.4, so a 200 m² element
                // becomes copies of 120 and 80 m².
                float lShare = Math.Max(lZone.Geometry.fA_NGF, 0) / lA_NGF_Sum;
                if (lShare <= 0)
                {
                    continue;
                }
                foreach (P0ConstructionElement lCE in pBuilding.SimplifiedGeometryAssigningFromBuilding.ConstructionElements.Values)
                {
                    P0ConstructionElement lCopy = (P0ConstructionElement)lIO.CloneObject(lCE);
                    lCopy.strObjectID = lCE.strObjectID + "_" + lZone.strObjectID;
                    lCopy.strAdjacentZoneID1 = lZone.strObjectID;
                    lCopy.fA = lCE.fA * lShare;
                    foreach (P0FenestrationSystem lFS in lCopy.FenestrationSystems)
                    {
                        lFS.strObjectID = lFS.strObjectID + "_" + lZone.strObjectID;
                        lFS.fA = lFS.fA * lShare;
                        lFS.ContainedIn.strAdjacentZoneID1 = lZone.strObjectID;
                    }
                    // Setting by key overwrites an existing entry with this ID, where Add would
                    // throw.
                    lZone.ConstructionElements[lCopy.strObjectID] = lCopy;
                }
            }
        }

    }
}
