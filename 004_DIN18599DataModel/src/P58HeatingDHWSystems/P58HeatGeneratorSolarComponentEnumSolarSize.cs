using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorSolarComponentEnumSolarSize
    {
        public short Exact { get; set; }
        public short Standard { get; set; }
    }
}
