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
            // Air leaving the zone into the other zone (m³/h).
            return pStrZoneID == strID1 ? fVdot_1to2 : (pStrZoneID == strID2 ? fVdot_2to1 : 0);
        }

        public string GetOtherZoneID(string pStrObjectID)
        {
            return pStrObjectID == strID1 ? strID2 : strID1;
        }

        public float GetSupplyAirVolumeFlowForZone(string pStrZoneID)
        {
            // Air coming into the zone from the other zone (m³/h).
            return pStrZoneID == strID2 ? fVdot_1to2 : (pStrZoneID == strID1 ? fVdot_2to1 : 0);
        }

        public bool bConsiderForCooling { get; set; }
        public bool bConsiderForHeating { get; set; }
        public float fTemperatureDifference_SetPointTemperatures_Cooling { get; set; }
        public float fTemperatureDifference_SetPointTemperatures_Heating { get; set; }
        public string strID1 { get; set; }
        public string strID2 { get; set; }

        /// <summary>
        /// Air flowing from zone 1 into zone 2 and from zone 2 into zone 1 (m³/h).
        /// </summary>
        public float fVdot_1to2 { get; set; }
        public float fVdot_2to1 { get; set; }
    }
}
