namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// How the building is used and modelled.
    /// </summary>
    public class Utilization
    {
        public ModelType ModelType { get; set; }
        public TypeOfBuildingUse TypeOfBuildingUse { get; set; }
    }
}
