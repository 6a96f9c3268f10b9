namespace DIN18599DataModel.P58HeatingDHWSystems
{
    /// <summary>
    /// The kind of a combined heat and power generator (P9CombinedHeatPowerGeneration.enumCHPType).
    /// </summary>
    public enum enumCHPType
    {
        FuelCell,
        MicroCompression,
        MicroSorption,
        MicroOther,
        UserDefined,
    }
}
