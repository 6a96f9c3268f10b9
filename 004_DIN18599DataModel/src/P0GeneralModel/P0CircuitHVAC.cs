/*
 * Represents a named circuit with an untyped list of distributions, a typed list of emissions and
 * its expenditure numbers. Each of these is created with the instance.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0CircuitHVAC : P0BaseClass
    {
        public IBPArrayList Distributions { get; set; } = new IBPArrayList();
        public IBPArrayList<P0BaseClass> Emissions { get; set; } = new IBPArrayList<P0BaseClass>();
        public ExpenditureNumbers ExpenditureNumbers { get; set; } = new ExpenditureNumbers();
    }
}
