namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Numbers of the calculation of part 2; cConversionHoursKiloWatt turns W per day into kWh (24 h / 1000).
    /// </summary>
    public static class P2ConstantsNumbers
    {
        public const float cConstant_0_01 = 0.01f;
        public const float cConstant_0_07 = 0.07f;
        public const float cConstant_0_1 = 0.1f;
        public const float cConstant_15 = 15f;
        public const float cConstant_2 = 2f;
        public const float cContinueHeatingCoolingLoop = 0f;
        public const float cConversionHoursKiloWatt = 0.024f;
        public const float cTinyValue = 0.000001f;
    }
}
