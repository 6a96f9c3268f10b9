/*
 * Holds one floor area and two volumes as floats, each 0 by default. BuildingAreaAndVolume uses it
 * twice.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class AreaVolume_OnlyThermallyConditioned
    {
        public float fA_NGF { get; set; }
        public float fV { get; set; }
        public float fV_e { get; set; }
    }
}
