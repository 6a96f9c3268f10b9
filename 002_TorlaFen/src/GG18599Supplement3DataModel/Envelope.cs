/*
 * Stores a zone's envelope values: air tightness, volumes, compactness, mean transmission loss,
 * thermal bridge surcharge, hull area and window shares.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Envelope values of a zone.
    /// </summary>
    public class Envelope
    {
        public float AirTightnessPerArea_q_50 { get; set; }
        /// <summary>
        /// Per-volume n_50 and per-area q_50 are separate inputs; nothing here converts one into
        /// the other.
        /// </summary>
        public float AirTightnessPerVolume_n_50 { get; set; }
        public float BuildingVolume { get; set; }
        public CompactnessRatios Compactness { get; set; }
        public float MeanTransmissionHeatLoss { get; set; }
        public float ThermalBridgesSurcharge { get; set; }
        public float ThermalHullArea { get; set; }
        public float Volume { get; set; }
        public WindowAreaRatios WindowAreaShares { get; set; }
    }
}
