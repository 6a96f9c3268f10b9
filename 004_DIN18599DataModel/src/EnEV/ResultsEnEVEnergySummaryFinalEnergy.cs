using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVEnergySummaryFinalEnergy : P0BaseClass
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] Cooling { get; set; }
        public float[] DHW { get; set; }
        public float[] Heating { get; set; }
        public float[] Lighting { get; set; }
        public float[] Ventilation { get; set; }
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public float[] fQ_prod_x { get; set; }
        public float fValue { get; set; }
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }
    }
}
