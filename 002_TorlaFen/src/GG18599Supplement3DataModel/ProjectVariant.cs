namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The calculated variant of the project.
    /// </summary>
    public class ProjectVariant
    {
        public bool IsBuildingAssessment { get; set; }
        public bool IsReferenceBuilding { get; set; }
        public string Name { get; set; }
    }
}
