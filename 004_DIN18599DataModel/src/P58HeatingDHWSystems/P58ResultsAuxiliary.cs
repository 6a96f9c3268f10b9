/*
 * Five independent float figures for auxiliary energy, with no logic tying fValue to the other
 * four.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsAuxiliary
    {
        public float ce_aux { get; set; }
        public float d_aux { get; set; }
        public float g_aux { get; set; }
        public float s_aux { get; set; }
        public float fValue { get; set; }
    }
}
