/*
 * Plain COM-visible, serializable row of float result values about an area, U values and factors,
 * plus the ID and name of a parent element; it computes nothing, so whoever fills it keeps the
 * values consistent.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0LineOfResultsHTorUQuer : P0BaseClass
    {
        public float fArea { get; set; }
        public float fFx { get; set; }
        public float fFx_U_A { get; set; }
        public float fFx_Umax_A { get; set; }
        public float fUMax { get; set; }
        public float fUValue { get; set; }
        public float fU_A { get; set; }
        public float fUmax_A { get; set; }
        public string strIDofParentElement { get; set; }
        public string strNameOfParentElement { get; set; }
    }
}
