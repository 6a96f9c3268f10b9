/*
 * Heat pump generator data holding three lists of per-bin performance points, the short kind code
 * enumHeatPumpRV, and several selection flags.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatGeneratorHeatPump : P58HeatGenerator
    {
        public IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin> DataPerBinAirHeating { get; set; } = new IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin>();
        public IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin> DataPerBinDHW { get; set; } = new IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin>();
        /// <summary>
        /// Unlike the two lists above, this one has no initializer and stays null until assigned.
        /// </summary>
        public IBPArrayList<P6HeatGeneratorHeatPumpDataPerBin> DataPerBinHeating { get; set; }
        public bool bDIN_EN_14511 { get; set; }
        public bool bDataPerBin_Standard { get; set; }
        public P58Enums.HpHeatPumpExternalDataType enControlTypeHeatpump { get; set; }
        public short enumHeatPumpRV { get; set; }
    }
}
