namespace DIN18599DataModel
{
    /// <summary>
    /// The cold storage of a cooling unit (P7ColdGenerationUnit.enumCoolingStorageType); a unit
    /// whose storage type is not set has no storage.
    /// </summary>
    public enum enumCoolingStorageType
    {
        NoStorage,
        Unset = NoStorage,
    }
}
