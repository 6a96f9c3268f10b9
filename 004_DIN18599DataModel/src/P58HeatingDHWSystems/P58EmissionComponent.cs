/*
 * A placed emission linked to at most one zone through strIDLink and fContribution. The LinkZone
 * overloads set the link, DeleteLink clears it, and GetRelatedZone reports it as a list with zero
 * or one P0ZoneRelation. The component also carries an emission type, operating data, energy
 * results and temperature differences.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58EmissionComponent : P0BaseClass
    {
        /// <summary>
        /// Clears only the ID. fContribution keeps its value, but GetRelatedZone ignores it once
        /// the ID is empty.
        /// </summary>
        public void DeleteLink()
        {
            strIDLink = "";
        }

        public P58Emission Emission { get; set; } = new P58Emission();
        public IBPArrayList<P0ZoneRelation> GetRelatedZone()
        {
            IBPArrayList<P0ZoneRelation> lZones = new IBPArrayList<P0ZoneRelation>();
            // A null or empty ID means no zone and yields an empty list, not null. For example,
            // after LinkZone("Z1", 0.5f) the list holds one relation with contribution 0.5.
            if (!string.IsNullOrEmpty(strIDLink))
            {
                lZones.Add(new P0ZoneRelation { strZoneID = strIDLink, fContribution = fContribution });
            }
            return lZones;
        }

        /// <summary>
        /// Sets a full contribution of 1 for a single zone. A second call replaces the link rather
        /// than adding another.
        /// </summary>
        public void LinkZone(string pZone)
        {
            strIDLink = pZone;
            fContribution = 1f;
        }

        public void LinkZone(string pStrIDLink, float pFContribution)
        {
            strIDLink = pStrIDLink;
            fContribution = pFContribution;
        }

        public P58OperatingData OperatingData { get; set; }
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType enCircuitType { get; set; }
        public float fContribution { get; set; }
        public P58TemperatureDifferences fDeltaTheta { get; set; } = new P58TemperatureDifferences();
        public string strEmissionID { get; set; }
        public string strIDLink { get; set; }
        public string strParentID { get; set; }
        /// <summary>
        /// pZone must not be null. It links by the zone's object ID with contribution 1.
        /// </summary>
        public void LinkZone(P0Zone pZone)
        {
            LinkZone(pZone.strObjectID);
        }
    }
}
