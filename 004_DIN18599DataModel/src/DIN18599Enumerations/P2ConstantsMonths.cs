namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Index of the first month and number of months of the balance of part 2.
    /// </summary>
    public static class P2ConstantsMonths
    {
        public const short cJanuary = 0;
        public const short cMonths = 12;
    }
}
