using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ContainedIn
    {
        public bool bIsLargeComponent { get; set; }
        public object enumIncline { get; set; }
        public object enumOrientation { get; set; }
        public string strAdjacentZoneID1 { get; set; }
        public string strAdjacentZoneID2 { get; set; }
    }
}
