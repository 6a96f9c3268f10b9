namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Envelope area per net floor area and per volume.
    /// </summary>
    public class CompactnessRatios
    {
        public float CompactnessToNetFloorArea { get; set; }
        public float CompactnessToVolume { get; set; }
    }
}
