using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ExpenditureNumbers
    {
        public ExpenditureNumbersE_ce e_ce { get; set; }
        public ExpenditureNumbersE_d e_d { get; set; }
        public ExpenditureNumbersE_g e_g { get; set; }
        public ExpenditureNumbersE_g_in e_g_in { get; set; }
        public ExpenditureNumbersE_g_prod e_g_prod { get; set; }
        public ExpenditureNumbersE_s e_s { get; set; }
    }
}
