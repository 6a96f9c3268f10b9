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
            // The window-to-wall ratio f = A_W / A_AW of the sums.
            fValue = fA_AW > 0.0001f ? fA_W / fA_AW : 0f;
        }

        public float fA_AW { get; set; }
        public float fA_W { get; set; }

        /// <summary>
        /// The window-to-wall ratio A_W / A_AW.
        /// </summary>
        public float fValue { get; set; }
    }
}
