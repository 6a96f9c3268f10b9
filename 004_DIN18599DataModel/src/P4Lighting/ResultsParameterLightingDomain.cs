using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterLightingDomain
    {
        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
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
