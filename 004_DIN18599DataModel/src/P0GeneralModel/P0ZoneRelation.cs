/*
 * Plain record that refers to a zone by ID with a contribution, a type string and six monthly
 * energy-use arrays, twelve entries each by default.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ZoneRelation
    {
        public P0ZoneRelation()
        {
        }

        /// <summary>
        /// A copy of pExist (the monthly energy uses are copied, not shared).
        /// </summary>
        public P0ZoneRelation(P0ZoneRelation pExist)
        {
            // pExist must not be null, because this first use dereferences it.
            fContribution = pExist.fContribution;
            strType = pExist.strType;
            strZoneID = pExist.strZoneID;
            // The null-conditional Clone keeps a null array null instead of throwing; a non-null
            // array keeps its own length, which need not be 12.
            fEnergyUse_c = (float[])pExist.fEnergyUse_c?.Clone();
            fEnergyUse_c_ac = (float[])pExist.fEnergyUse_c_ac?.Clone();
            fEnergyUse_h = (float[])pExist.fEnergyUse_h?.Clone();
            fEnergyUse_h_ac = (float[])pExist.fEnergyUse_h_ac?.Clone();
            fEnergyUse_rc = (float[])pExist.fEnergyUse_rc?.Clone();
            fEnergyUse_vm = (float[])pExist.fEnergyUse_vm?.Clone();
        }

        public float fContribution { get; set; }
        /// <summary>
        /// The setters accept any array, including a null one or one of another length.
        /// </summary>
        public float[] fEnergyUse_c { get; set; } = new float[12];
        public float[] fEnergyUse_c_ac { get; set; } = new float[12];
        public float[] fEnergyUse_h { get; set; } = new float[12];
        public float[] fEnergyUse_h_ac { get; set; } = new float[12];
        public float[] fEnergyUse_rc { get; set; } = new float[12];
        public float[] fEnergyUse_vm { get; set; } = new float[12];
        public string strType { get; set; }
        public string strZoneID { get; set; }
    }
}
