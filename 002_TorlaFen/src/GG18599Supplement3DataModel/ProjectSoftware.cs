namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The software that calculated the project.
    /// </summary>
    public class ProjectSoftware
    {
        public string Name { get; set; }
        public string SoftwareManufacturer { get; set; }
        public string SoftwareVersion { get; set; }
    }
}
