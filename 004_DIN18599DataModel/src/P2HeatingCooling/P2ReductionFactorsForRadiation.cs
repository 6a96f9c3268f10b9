using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P2HeatingCooling
{
    /// <summary>
    /// Reduction factors for solar radiation on a surface: shading by obstructions (F_O), by
    /// overhangs (F_h) and by side fins (F_f); their product is the total.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ReductionFactorsForRadiation
    {
        public P2ReductionFactorsForRadiation()
        {
        }

        public P2ReductionFactorsForRadiation(P2ReductionFactorsForRadiation pExist)
        {
            if (pExist == null)
            {
                return;
            }
            fF_O = pExist.fF_O;
            fF_f = pExist.fF_f;
            fF_h = pExist.fF_h;
            fValue = pExist.fValue;
        }

        public float fF_O { get; set; }
        public float fF_f { get; set; }
        public float fF_h { get; set; }
        public float fValue { get; set; }
    }
}
