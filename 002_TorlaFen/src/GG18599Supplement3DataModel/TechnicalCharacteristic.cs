/*
 * Gathers the technical values of the different system parts in one flat class, so a part can
 * leave the fields it does not use at their defaults.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Technical data of a system part.
    /// </summary>
    public class TechnicalCharacteristic
    {
        public float CollectorArea { get; set; }
        /// <summary>
        /// The four CombinedGeneration flags are independent booleans, so one part can mark several
        /// uses at once.
        /// </summary>
        public bool CombinedGenerationCooling { get; set; }
        public bool CombinedGenerationDHW { get; set; }
        public bool CombinedGenerationHeating { get; set; }
        public bool CombinedGenerationRLT { get; set; }
        public string EnergyCarrier { get; set; }
        public float LengthPerArea { get; set; }
        /// <summary>
        /// Holds the pipe lengths as a reference that stays null unless it is set.
        /// </summary>
        public Network Network { get; set; }
        public float NumberOfStorages { get; set; }
        public float OutdoorDuctSurface { get; set; }
        public float Power { get; set; }
        public float PumpPower { get; set; }
        public float StorageVolume { get; set; }
        public string TypeOfRecooling { get; set; }
    }
}
