namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Nominal values of part 2 (0.34 Wh/(m³K) is the heat capacity of air).
    /// </summary>
    public static class P2ConstantsNominalValues
    {
        public const float cConstant_0_1 = 0.1f;
        public const float cConstant_0_34 = 0.34f;
        public const float cConstant_2 = 2f;
        public const float cMinimalVentilationRate_0_1 = 0.1f;
    }
}
