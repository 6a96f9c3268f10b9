using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class NavigatorResults
    {
        /// <summary>
        /// Group of an error report: DataModel (11) is the group of the P58_DataModel errors.
        /// </summary>
        public enum Segment
        {
            DataModel = 11,
        }
    }
}
