/*
 * Base of the renewable generators, giving each one a monthly ResultsEnergy value created with it.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P9Renewable
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P9RenewableGenerator : P0BaseClass
    {
        public P0MonthlyValue ResultsEnergy { get; set; } = new P0MonthlyValue();
    }
}
