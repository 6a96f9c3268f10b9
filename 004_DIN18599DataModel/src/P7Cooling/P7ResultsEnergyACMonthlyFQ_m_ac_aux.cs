using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ResultsEnergyACMonthlyFQ_m_ac_aux
    {
        public float fValue { get; set; }
        public object mh_f_aux { get; set; }
    }
}
