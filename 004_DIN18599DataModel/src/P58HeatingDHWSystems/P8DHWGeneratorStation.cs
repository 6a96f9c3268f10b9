/*
 * A DHW station type that adds an electric backup flag and two temperature-difference values to
 * P58HeatGenerator.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorStation : P58HeatGenerator
    {
        public bool bBackupHeatingElectric { get; set; }
        public float fDeltaThetaDiff { get; set; }
        public float fDeltaThetaDiff_design { get; set; }
    }
}
