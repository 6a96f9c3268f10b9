namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The climate the building is calculated with.
    /// </summary>
    public class BuildingContext
    {
        public bool IsReferenceClimate { get; set; }
        public string NameOfClimate { get; set; }
    }
}
