namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The kind of a combined heat and power unit.
    /// </summary>
    public class TypesOfCHP
    {
        public bool FuelCell { get; set; }
        public bool MicroCHP { get; set; }
        public bool OtherCHP { get; set; }
    }
}
