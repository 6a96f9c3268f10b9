/*
 * Extends P0FenestrationSystem with five float inputs for a roof light dome; it holds data only
 * and computes nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0RoofLightDome : P0FenestrationSystem
    {
        public float fa_RB { get; set; }
        public float fa_s { get; set; }
        public float fb_RB { get; set; }
        public float fb_s { get; set; }
        public float fh_s { get; set; }
    }
}
