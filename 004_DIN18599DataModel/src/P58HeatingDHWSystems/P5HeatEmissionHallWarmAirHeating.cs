using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionHallWarmAirHeating : P5EmissionData
    {
        public bool bHeatingDirect { get; set; }
        public bool bP_h_ce_aux_Standard { get; set; }
        public bool bWithRecirculation { get; set; }
        public short enumAirDistributionType { get; set; }
        public short enumBlowOffTemperature { get; set; }
        public short enumBurnerType { get; set; }
        public short enumHallEmissionType { get; set; }
        public short enumHallEmissionTypeDetailed { get; set; }
        public short enumHeatAirEmissionType { get; set; }
        public short enumPositionAirOutlet { get; set; }
        public float fTheta_L { get; set; }
        public float feta_B { get; set; }
        public float feta_C { get; set; }
    }
}
