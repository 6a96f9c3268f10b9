namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A zone of the building with its geometry, envelope, demand and energy results.
    /// </summary>
    public class Zone : Designation
    {
        public ZoneCharateristics Charateristics { get; set; }
        public ConstructionWeight ConstructionWeight { get; set; }
        public EnergyResults EnergyResults { get; set; }
        public Envelope Envelope { get; set; }
        public ListOfZoneEnvelopeElements EnvelopeElements { get; set; }
        public ZoneGeometry Geometry { get; set; }
        public string ObjectID { get; set; }
        public ThermalDemandCharacteristics ThermalDemand { get; set; }
        public UsageBoundaryCondition UsageBoundaryCondition { get; set; }
        public UserProfileCharacteristic UserProfile { get; set; }
    }
}
