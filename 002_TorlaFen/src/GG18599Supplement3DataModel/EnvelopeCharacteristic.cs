namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Envelope values of the building: volumes, compactness, heat transfer and window shares.
    /// </summary>
    public class EnvelopeCharacteristic
    {
        public float BuildingVolume { get; set; }
        public CompactnessRatios Compactness { get; set; }
        public HeatTransferCoefficients HeatTransferCoefficients { get; set; }
        public float MeanTransmissionHeatLoss { get; set; }
        public float Volume { get; set; }
        public WindowAreaRatios WindowAreaShares { get; set; }
    }
}
