namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// How a system part is joined to the others and to the zones.
    /// </summary>
    public class Integration
    {
        public float Contribution { get; set; }
        public Designation EnergyFrom { get; set; }
        public Designation EnergyTo { get; set; }
        public Designation IsPartOf { get; set; }
        public Designation SupplyTo { get; set; }
    }
}
