namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Length, mean internal temperature and mean air change of a heating or cooling period.
    /// </summary>
    public class KeyBalanceSheetData
    {
        public int LenghtOfPeriod { get; set; }
        public float MeanInternalTemperature { get; set; }
        public float MeanTotalAirChangeInPeriod { get; set; }
    }
}
