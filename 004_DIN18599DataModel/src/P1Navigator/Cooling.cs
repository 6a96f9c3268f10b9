using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Cooling
    {
        public IBPArrayList c { get; set; } = new IBPArrayList();
        public IBPArrayList c_ac { get; set; } = new IBPArrayList();
        public IBPArrayList c_rc { get; set; } = new IBPArrayList();
        public float fValue { get; set; }
        public float[] fValues { get; set; }
        public IBPArrayList h_r { get; set; } = new IBPArrayList();
        public IBPArrayList st { get; set; } = new IBPArrayList();
    }
}
