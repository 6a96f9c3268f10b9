using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ZoneResultsParameterE_p
    {
        public void GetExpenditureFactor()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float fInput { get; set; }
        public float fOutput { get; set; }
    }
}
