/*
 * Warm-air heating in a hall: the hall emission data plus a recirculation flag, three short codes
 * and a bP_h_ce_aux_Standard flag.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionHallWarmAirHeating : P5HeatEmissionHall
    {
        public bool bP_h_ce_aux_Standard { get; set; }
        public bool bWithRecirculation { get; set; }
        public short enumAirDistributionType { get; set; }
        public short enumBurnerType { get; set; }
        public short enumPositionAirOutlet { get; set; }
    }
}
