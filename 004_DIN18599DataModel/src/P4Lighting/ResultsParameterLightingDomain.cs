using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterLightingDomain
    {
        /// <summary>
        /// Clears the results of the domain before it is calculated again: energies, partial
        /// expenditure factors and the lighting parameters derived from the domain.
        /// </summary>
        public void Reset()
        {
            ResultEnergy = new ResultEnergy();
            e_l = new ResultsParameterLightingDomainE_l();
            fC_Prae_kon = 0;
            fE_m = 0;
            fF_KL = 0;
            fWF = 0;
            fk_VB = 0;
            fk_WF = 0;
        }

        public ResultEnergy ResultEnergy { get; set; } = new ResultEnergy();
        public ResultsParameterLightingDomainE_l e_l { get; set; } = new ResultsParameterLightingDomainE_l();
        public float fC_Prae_kon { get; set; }
        public float fE_m { get; set; }
        public float fF_KL { get; set; }
        public float fWF { get; set; }
        public float fk_VB { get; set; }
        public float fk_WF { get; set; }
    }
}
