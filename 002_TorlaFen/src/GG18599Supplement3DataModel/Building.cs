using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The building of the project: its zones, envelope, systems and energy results.
    /// </summary>
    public class Building
    {
        public BuildingCharacteristics Characteristics { get; set; }
        public HVACSystem CoolingSystem { get; set; }
        public HVACSystem CoolingSystem_AC { get; set; }
        public HVACSystem DHWSystem { get; set; }
        public ElectricalSystem ElectricalSystem { get; set; }
        public EnergyResults EnergyResults { get; set; }
        public EnvelopeAndStructure EnvelopeAndStructure { get; set; }
        public LisOfElementsAndTotals EnvelopeElements { get; set; }
        public BuildingGeometry Geometry { get; set; }
        public HVACSystem HeatingSystem { get; set; }
        public HVACSystem HeatingSystemAC { get; set; }
        public Lighting Lighting { get; set; }
        public HVACSystem MoistenerSystem { get; set; }
        public int NumberOfFullFloors { get; set; }
        public SystemIntegration SystemIntegration { get; set; }
        public Utilization Utilization { get; set; }
        public List<Zone> Zones { get; set; }

        /// <summary>
        /// The zone mapped from the calculated zone with this object ID, or null.
        /// </summary>
        public Zone GetZoneByID(string pObjectID)
        {
            return Zones == null ? null : Zones.Find(rZone => rZone.ObjectID == pObjectID);
        }
    }
}
