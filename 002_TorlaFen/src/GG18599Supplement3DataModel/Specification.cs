namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Location, age and temperatures of a system part.
    /// </summary>
    public class Specification
    {
        public string ConstructionDate { get; set; }
        public enumLocationOfComponent Location { get; set; }
        public float ReturnTemperature { get; set; }
        public float SupplyTemperature { get; set; }
    }
}
