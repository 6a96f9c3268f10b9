namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// What the project is made for.
    /// </summary>
    public class TypeOfProject
    {
        public bool EnergyAdvice { get; set; }
        public bool EPC { get; set; }
        public bool ExistingBuilding { get; set; }
        public bool NewBuilding { get; set; }
    }
}
