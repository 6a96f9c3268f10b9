using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorStationComponent : P58HeatGeneratorComponent
    {
        public int[] Kappa { get; set; }
        public P5HeatWaterCircuit LinkedHeatingCircuit { get; set; } = new P5HeatWaterCircuit();
        public P5HeatGenerationUnit LinkedHeatingUnit { get; set; } = new P5HeatGenerationUnit();
        public IBPArrayList Q_w_outg_WST { get; set; } = new IBPArrayList();
        public IBPArrayList Q_w_outg_bu { get; set; } = new IBPArrayList();
        public object enStationConfiguration { get; set; }
        public string strLinkedHeatingCircuitID { get; set; }
        public string strLinkedHeatingUnitID { get; set; }
    }
}
