namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Electricity produced, used, stored and exchanged with the public grid.
    /// </summary>
    public class ElectricityValues
    {
        public float ConsumedPV { get; set; }
        public float FromPublicGrid { get; set; }
        public float ProducedPV { get; set; }
        public float StorageLoss { get; set; }
        public float ToPublicGrid { get; set; }
    }
}
