using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVPrimaryEnergy
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fCooling { get; set; }
        public float fDHW { get; set; }
        public float fHeating { get; set; }
        public float fLighting { get; set; }
        public float fProd { get; set; }
        public float fVentilation { get; set; }
        public void RemoveValuesBelowZero()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fDeductionPVFromAdditionalCalculationOfGEG { get; set; }
        public float fValue { get; set; }
    }
}
