/*
 * Derives the presence-control partial factor fe from fInput and fOutput. GetExpenditureFactor
 * must run after both are set, and again after either changes, before
 * ResultsParameterLightingDomainE_l multiplies the partial factors.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterLightingDomainE_l_e_l_Prae_Kon
    {
        /// <summary>
        /// fe = fInput / fOutput (presence control).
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
