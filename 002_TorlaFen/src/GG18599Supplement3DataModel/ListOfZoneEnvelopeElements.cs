namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The envelope elements of a zone.
    /// </summary>
    public class ListOfZoneEnvelopeElements
    {
        public ElementCollection OpaqueElements { get; set; }
        public ElementCollection TransparentElements { get; set; }
    }
}
