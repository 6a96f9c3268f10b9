/*
 * Describes one envelope element with its code, area, orientation and thermal and solar values;
 * OrderAndSetIndices sorts elements by ReferenceID, and AddUpAndGetShares sums Area per kind.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// An opaque or transparent element of the thermal envelope.
    /// </summary>
    public class EnvelopeElement
    {
        public float Area { get; set; }
        /// <summary>
        /// Renumbered 1, 2, 3 and so on by OrderAndSetIndices after sorting, so any earlier value
        /// is lost.
        /// </summary>
        public int Index { get; set; }
        public string Inclination { get; set; }
        public string Name { get; set; }
        public string Orientiation { get; set; }
        public enumCodePrefix Prefix { get; set; }
        public string ReferenceID { get; set; }
        public float taud65 { get; set; }
        public float TemperatureCorrectionFactor { get; set; }
        public float TotalSolarTransmission { get; set; }
        public float TotalSolarTransmissionSummer { get; set; }
        public float TotalSolarTransmissionWinter { get; set; }
        public float UValue { get; set; }
    }
}
