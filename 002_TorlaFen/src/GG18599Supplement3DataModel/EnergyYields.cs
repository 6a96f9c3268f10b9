namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Energy a generator yields and the part of it that counts.
    /// </summary>
    public class EnergyYields
    {
        public float Amount { get; set; }
        public float UsefulCountableAmount { get; set; }
    }
}
