namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Constants of the monthly balance.
    /// </summary>
    public static class D18599
    {
        public const int cnHoursPerDay = 24;
        public const int cnMonths = 12;
        public const int cnWattPerKilowatt = 1000;
    }
}
