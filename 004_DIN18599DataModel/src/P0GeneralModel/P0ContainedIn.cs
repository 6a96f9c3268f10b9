/*
 * Describes where a fenestration system sits: a large-component flag, incline and orientation
 * codes, and two adjacent zone IDs. P0FenestrationSystem.GetResultsForFs compares these IDs to
 * choose a side.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ContainedIn
    {
        public bool bIsLargeComponent { get; set; }
        public short enumIncline { get; set; }
        public short enumOrientation { get; set; }
        public string strAdjacentZoneID1 { get; set; }
        public string strAdjacentZoneID2 { get; set; }
    }
}
