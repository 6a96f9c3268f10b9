namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Description of a system part.
    /// </summary>
    public class SystemInfo
    {
        public string Description { get; set; }
    }
}
