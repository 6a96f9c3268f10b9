namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The construction weight class of a zone and its effective storage capacity.
    /// </summary>
    public class ConstructionWeight
    {
        public float EffectiveStorageCapacity { get; set; }
        public string TypeOfZone { get; set; }
    }
}
