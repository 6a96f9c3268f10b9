namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Envelope values of the building.
    /// </summary>
    public class EnvelopeAndStructure
    {
        public EnvelopeCharacteristic Characteristics { get; set; }
    }
}
