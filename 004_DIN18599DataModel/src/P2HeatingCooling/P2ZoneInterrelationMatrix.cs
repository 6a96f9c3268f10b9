/*
 * Stores pairwise links between zones in an IBPHashtable and answers queries by zone ID. Every
 * query walks all stored values and never looks up a key, so its cost grows with the number of
 * links. Find treats a pair as unordered. The two heat-transfer queries build on Find and give
 * false when no link exists. The ventilation query returns every link of a zone that carries air
 * in either direction.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ZoneInterrelationMatrix
    {
        public IBPHashtable<P2ZoneInterrelationElement> ZoneInterrelations { get; set; } = new IBPHashtable<P2ZoneInterrelationElement>();
        public P2ZoneInterrelationElement[] GetAllZoneInterrelationElementsForVentilation(string pStrObjectID)
        {
            // The interrelations of the zone through which air flows between it and another zone.
            System.Collections.Generic.List<P2ZoneInterrelationElement> lElements = new System.Collections.Generic.List<P2ZoneInterrelationElement>();
            // Zone IDs are compared with string equality, so they must match exactly, including
            // case.
            foreach (P2ZoneInterrelationElement lElement in ZoneInterrelations.Values)
            {
                // A link qualifies if the zone is at either end and air flows at least one way. A
                // link A–B with 0 and 0 m³/h is skipped, while one with 0 and 50 is kept.
                if ((lElement.strID1 == pStrObjectID || lElement.strID2 == pStrObjectID)
                    && (lElement.fVdot_1to2 > 0 || lElement.fVdot_2to1 > 0))
                {
                    lElements.Add(lElement);
                }
            }
            // When nothing matches, the result is an empty array rather than null.
            return lElements.ToArray();
        }

        public bool GetConsiderHeatTransferCooling(string pStrObjectID, string pStrObjectID2)
        {
            P2ZoneInterrelationElement lElement = Find(pStrObjectID, pStrObjectID2);
            // With no link between the two zones the answer is false. Heat transfer in cooling
            // therefore counts only for a stored link whose bConsiderForCooling is set.
            return lElement != null && lElement.bConsiderForCooling;
        }

        public bool GetConsiderHeatTransferHeating(string pStrObjectID, string pStrObjectID2)
        {
            P2ZoneInterrelationElement lElement = Find(pStrObjectID, pStrObjectID2);
            // Same rule as for cooling, using bConsiderForHeating.
            return lElement != null && lElement.bConsiderForHeating;
        }


        /// <summary>
        /// The interrelation of two zones in either order, or null.
        /// </summary>
        public P2ZoneInterrelationElement Find(string pZoneID1, string pZoneID2)
        {
            foreach (P2ZoneInterrelationElement lElement in ZoneInterrelations.Values)
            {
                // Order is ignored: a link stored with strID1 "A" and strID2 "B" is returned for
                // both Find("A", "B") and Find("B", "A").
                if ((lElement.strID1 == pZoneID1 && lElement.strID2 == pZoneID2) || (lElement.strID1 == pZoneID2 && lElement.strID2 == pZoneID1))
                {
                    // The first match in enumeration order wins; if two elements join the same
                    // pair, which one is returned depends on that order.
                    return lElement;
                }
            }
            return null;
        }
    }
}
