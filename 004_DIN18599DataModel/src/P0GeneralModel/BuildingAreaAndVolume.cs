/*
 * Pairs two area-and-volume records: one for the thermally conditioned part and one for the total.
 * Both are created with the object, so neither starts null.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class BuildingAreaAndVolume
    {
        public AreaVolume_OnlyThermallyConditioned AreaVolume_OnlyThermallyConditioned { get; set; } = new AreaVolume_OnlyThermallyConditioned();
        public AreaVolume_OnlyThermallyConditioned AreaVolume_total { get; set; } = new AreaVolume_OnlyThermallyConditioned();
    }
}
