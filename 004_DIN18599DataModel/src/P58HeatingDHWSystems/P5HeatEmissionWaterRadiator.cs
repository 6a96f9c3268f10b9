/*
 * Water-radiator emission: the auxiliary emission data plus two flags, four codes and three feta_
 * floats.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionWaterRadiator : P5HeatEmissionAuxiliary
    {
        public bool bCertifiedProduct { get; set; }
        public bool bSinglePipeIsNotRenewed { get; set; }
        public short enumPositionCircuit { get; set; }
        /// <summary>
        /// This is an int while the other codes are short, so copying it into a short field needs a
        /// cast.
        /// </summary>
        public int enumSingleRoomControl { get; set; }
        public short enumVentilatedRadiator { get; set; }
        public float feta_B { get; set; }
        public float feta_C { get; set; }
        public float feta_L { get; set; }
    }
}
