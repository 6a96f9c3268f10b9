using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ZoneInterrelationElement
    {
        public float GetExhaustAirVolumeFlowForZone(string pStrZoneID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public string GetOtherZoneID(string pStrObjectID)
        {
            return pStrObjectID == strID1 ? strID2 : strID1;
        }

        public float GetSupplyAirVolumeFlowForZone(string pStrZoneID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public bool bConsiderForCooling { get; set; }
        public bool bConsiderForHeating { get; set; }
        public float fTemperatureDifference_SetPointTemperatures_Cooling { get; set; }
        public float fTemperatureDifference_SetPointTemperatures_Heating { get; set; }
        public string strID1 { get; set; }
        public string strID2 { get; set; }
    }
}
