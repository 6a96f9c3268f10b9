/*
 * A heating circuit: a P58Circuit that starts with P5OperatingData and adds one float.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5Circuit : P58Circuit
    {
        public P5Circuit()
        {
            // Replaces the inherited operating data with the heating kind at construction.
            OperatingData = new P5OperatingData();
        }

        public float ftheta_VA { get; set; }
    }
}
