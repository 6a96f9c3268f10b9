using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterLightingDomainE_l
    {
        /// <summary>
        /// The lighting domain's factor is the product of its partial factors (lighting system,
        /// presence control, daylight control, PV); each must be set before.
        /// </summary>
        public void GetExpenditureFactor()
        {
            fe = e_l_KL.fe * _e_l_Prae_Kon.fe * e_l_TL_Kon.fe * e_l_K.fe;
        }

        public ResultsParameterLightingDomainE_l_e_l_Prae_Kon _e_l_Prae_Kon { get; set; } = new ResultsParameterLightingDomainE_l_e_l_Prae_Kon();
        public ResultsParameterLightingDomainE_lE_l_K e_l_K { get; set; } = new ResultsParameterLightingDomainE_lE_l_K();
        public ResultsParameterLightingDomainE_lE_l_KL e_l_KL { get; set; } = new ResultsParameterLightingDomainE_lE_l_KL();
        public ResultsParameterLightingDomainE_lE_l_TL_Kon e_l_TL_Kon { get; set; } = new ResultsParameterLightingDomainE_lE_l_TL_Kon();
        public float fe { get; set; }
    }
}
