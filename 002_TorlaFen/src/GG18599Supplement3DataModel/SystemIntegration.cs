using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The heating and cooling networks the building is connected to.
    /// </summary>
    public class SystemIntegration
    {
        public List<NetworkConnectionCharacteristic> CoolingNetworkConnection { get; set; } = new List<NetworkConnectionCharacteristic>();
        public List<NetworkConnectionCharacteristic> HeatingNetworkConnection { get; set; }
    }
}
