namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Heating and cooling demand of a zone and their periods.
    /// </summary>
    public class ThermalDemandCharacteristics
    {
        public ThermalDemandQuantities CoolingDemandPerYear { get; set; }
        public KeyBalanceSheetData CoolingPeriod { get; set; }
        public ThermalDemandQuantities HeatingDemandPerYear { get; set; }
        public KeyBalanceSheetData HeatingPeriod { get; set; }
    }
}
