/*
 * Water-panel emission: the auxiliary emission data plus a certification flag, four codes and
 * three feta_ floats.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionWaterPanel : P5HeatEmissionAuxiliary
    {
        public bool bCertifiedProduct { get; set; }
        public short enumConstructionSystem { get; set; }
        public short enumInsulationLevel { get; set; }
        public short enumMediumType { get; set; }
        /// <summary>
        /// This is the only int code here, while the others are short, so copying it into a short
        /// field needs a cast.
        /// </summary>
        public int enumSingleRoomControl { get; set; }
        public float feta_B { get; set; }
        public float feta_C { get; set; }
        public float feta_L { get; set; }
    }
}
