namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The code (prefix and index) and name by which a part of the project is referred to.
    /// </summary>
    public class Designation
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public enumCodePrefix Prefix { get; set; }

        /// <summary>
        /// A reference to this part: a new designation with its code and name.
        /// </summary>
        public Designation Link()
        {
            return new Designation() { Index = Index, Name = Name, Prefix = Prefix };
        }
    }
}
