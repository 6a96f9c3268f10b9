namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Electricity of one period.
    /// </summary>
    public class ElectricalEnergy
    {
        public ElectricityValues AnnualEnergy { get; set; }
    }
}
