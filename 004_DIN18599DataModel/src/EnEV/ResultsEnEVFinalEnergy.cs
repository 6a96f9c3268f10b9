using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVFinalEnergy : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            fValue = fHeating + fCooling + fDHW + fAux_Heating + fAux_Cooling + fAux_DHW + fAux_Ventilation + fQ_prod_x;
        }

        public float fAux_Cooling { get; set; }
        public float fAux_DHW { get; set; }
        public float fAux_Heating { get; set; }
        public float fAux_Ventilation { get; set; }
        public float fCooling { get; set; }
        public float fDHW { get; set; }
        public float fHeating { get; set; }
        public float fQ_prod_x { get; set; }
        public void RemoveValuesBelowZero()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
