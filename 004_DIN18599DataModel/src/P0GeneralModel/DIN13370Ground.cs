using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class DIN13370Ground
    {
        public bool bHasHighLosses { get; set; }
        public bool bNotNecessaryToBeConsidered { get; set; }
    }
}
