namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The battery of the electrical system.
    /// </summary>
    public class BatteryStorage
    {
        public float BatteryEfficiency { get; set; }
        public float EffectiveStorageCapacity { get; set; }
    }
}
