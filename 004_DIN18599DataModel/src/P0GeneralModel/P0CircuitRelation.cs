/*
 * Refers to a circuit by its ID string and holds a float contribution for that circuit.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0CircuitRelation
    {
        public float fContribution { get; set; }
        public string strCircuitID { get; set; }
    }
}
