using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVWindowWallRatio
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fA_AW { get; set; }
        public float fA_W { get; set; }
    }
}
