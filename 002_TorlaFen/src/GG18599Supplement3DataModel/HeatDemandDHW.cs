namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Hot-water heat demand per area.
    /// </summary>
    public class HeatDemandDHW
    {
        public float kWh_per_m2_by_a { get; set; }
        public float Wh_per_m2_by_d { get; set; }
    }
}
