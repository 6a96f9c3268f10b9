/*
 * Holds a single IBPHashtable of P0ConstructionElement entries, created empty with each instance.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class SimplifiedGeometryAssigningFromBuilding
    {
        public IBPHashtable<P0ConstructionElement> ConstructionElements { get; set; } = new IBPHashtable<P0ConstructionElement>();
    }
}
