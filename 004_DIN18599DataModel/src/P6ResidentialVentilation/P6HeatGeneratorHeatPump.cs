using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatGeneratorHeatPump : P0BaseClass
    {
        public IBPArrayList DataPerBinAirHeating { get; set; } = new IBPArrayList();
        public P6HeatGeneratorHeatPumpDataPerBin[] DataPerBinDHW { get; set; }
        public IBPArrayList DataPerBinHeating { get; set; }
        public bool bDIN_EN_14511 { get; set; }
        public bool bDataPerBin_Standard { get; set; }
        public P58Enums.HpHeatPumpExternalDataType enControlTypeHeatpump { get; set; }
        public short enumHeatPumpRV { get; set; }
    }
}
