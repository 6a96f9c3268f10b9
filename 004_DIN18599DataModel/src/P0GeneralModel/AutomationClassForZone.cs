/*
 * The same two short automation-class codes as the building-level type, kept for one zone and
 * defaulting to 0.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class AutomationClassForZone
    {
        public short enumAutomationClassCooling { get; set; }
        public short enumAutomationClassHeating { get; set; }
    }
}
