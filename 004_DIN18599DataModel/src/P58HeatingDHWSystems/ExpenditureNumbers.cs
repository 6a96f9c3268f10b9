/*
 * Bundles six expenditure-number holders for heating and hot-water steps, each created with the
 * object so none is null. Holders such as e_ce and e_d compute their own fe through SetAndCalc
 * from an input and an output energy; this class only groups them.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbers
    {
        public ExpenditureNumbersE_ce e_ce { get; set; } = new ExpenditureNumbersE_ce();
        public ExpenditureNumbersE_d e_d { get; set; } = new ExpenditureNumbersE_d();
        public ExpenditureNumbersE_g e_g { get; set; } = new ExpenditureNumbersE_g();
        public ExpenditureNumbersE_g_in e_g_in { get; set; } = new ExpenditureNumbersE_g_in();
        public ExpenditureNumbersE_g_prod e_g_prod { get; set; } = new ExpenditureNumbersE_g_prod();
        public ExpenditureNumbersE_s e_s { get; set; } = new ExpenditureNumbersE_s();
    }
}
