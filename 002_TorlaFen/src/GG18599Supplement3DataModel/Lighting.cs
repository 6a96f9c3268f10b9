using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The lighting of the building and its lighting areas.
    /// </summary>
    public class Lighting
    {
        public List<LightingArea> Areas { get; set; }
        public LightingCharacteristics Characteristics { get; set; }
        public LightingEnergyBalance EnergyBalance { get; set; }
        public int FullOperatingTimeOfLighting { get; set; }
        public int NumberOfLightingAreas { get; set; }
        public int NumberOfZones { get; set; }
    }
}
