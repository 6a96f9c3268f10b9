namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Where a value comes from.
    /// </summary>
    public class SourceOfValues
    {
        public bool Standard { get; set; }
    }
}
