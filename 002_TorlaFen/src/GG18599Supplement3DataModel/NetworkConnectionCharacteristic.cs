namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A connection to a heating or cooling network.
    /// </summary>
    public class NetworkConnectionCharacteristic
    {
        public string NetworkOperator { get; set; }
        public UtilityEnergy UtilityEnergy { get; set; }
    }
}
