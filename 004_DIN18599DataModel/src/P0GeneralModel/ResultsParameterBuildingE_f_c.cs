using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterBuildingE_f_c
    {
        public void AddAnotherNumber(ExpenditureNumbers pExpenditureNumbers)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
