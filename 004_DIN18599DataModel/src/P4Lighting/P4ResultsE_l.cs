using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4ResultsE_l
    {
        /// <summary>
        /// fe = fInput / fOutput (lighting energy over the lighting demand of the zone).
        /// </summary>
        public void GetExpenditureFactor()
        {
            fe = Utilities.ExpenditureFactor(fInput, fOutput);
        }

        public float fInput { get; set; }
        public float fOutput { get; set; }
        public float fe { get; set; }
    }
}
