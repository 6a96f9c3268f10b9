using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599EventHandling
{
    /// <summary>
    /// One error or warning of a calculation: its code, the resource ID of its text, the objects it
    /// concerns and a detail.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class DIN18599Event
    {
        public bool bIsError;
        public int iCode;
        public string strResourceID;
        public string strBuildingID;
        public string strObjectID;
        public string strObjectName;
        public string strDetail;
    }
}
