/*
 * Holds one seasonal design air state, filled by P3MethodParameters from a table row: temperature
 * ftheta, humidity ratio fx, enthalpy fh.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P3DesignValuesAir
    {
        public float fh { get; set; }
        public float ftheta { get; set; }
        public float fx { get; set; }
    }
}
