using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A group of envelope elements and their total area.
    /// </summary>
    public class ElementCollection
    {
        public float Area { get; set; }
        public List<EnvelopeElement> ListOfElements { get; set; }
    }
}
