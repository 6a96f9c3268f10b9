using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ZoneRelation
    {
        public float fContribution { get; set; }
        public float[] fEnergyUse_c { get; set; }
        public float[] fEnergyUse_c_ac { get; set; }
        public float[] fEnergyUse_h { get; set; }
        public float[] fEnergyUse_h_ac { get; set; }
        public float[] fEnergyUse_rc { get; set; }
        public float[] fEnergyUse_vm { get; set; }
        public string strType { get; set; }
        public string strZoneID { get; set; }
    }
}
