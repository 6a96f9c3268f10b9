/*
 * One unit-to-circuit link as stored in P0UnitCircuitInterrelation.Interrelations: both IDs and a
 * contribution, which AddRelation sets to 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0UnitCircuitInterrelationElement
    {
        public float fContribution { get; set; }
        public string strIDCircuit { get; set; }
        public string strIDUnit { get; set; }
    }
}
