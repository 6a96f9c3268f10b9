namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Whether the building is calculated with one or with several zones.
    /// </summary>
    public class ModelType
    {
        public bool MultiZone { get; set; }
        public bool SingleZone { get; set; }
    }
}
