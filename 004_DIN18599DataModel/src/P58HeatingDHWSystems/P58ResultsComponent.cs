/*
 * Holds one twelve-entry float array, allocated zero-filled with the object and exposed to COM.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsComponent
    {
        public float[] fQ_x_aux { get; set; } = new float[12];
    }
}
