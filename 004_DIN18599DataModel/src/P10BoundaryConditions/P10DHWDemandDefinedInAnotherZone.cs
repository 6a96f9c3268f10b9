/*
 * Pairs a hot-water demand ID with the ID of the zone where that demand is defined.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10DHWDemandDefinedInAnotherZone
    {
        public string strDHWDemandID { get; set; }
        public string strZoneIDWhereDemandIsDefined { get; set; }
    }
}
