/*
 * Keeps a running mean of four expenditure factors over the ExpenditureNumbers fed in one at a
 * time, with iCount holding how many have been added; Reset starts a new mean.
 */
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
            // The building's expenditure factors of cooling: the mean over the cold generation units.
            iCount++;
            // Incremental mean: with e_ce values 1.2 then 1.6, the first call gives 0 + (1.2 −
            // 0)/1 = 1.2, the second 1.2 + (1.6 − 1.2)/2 = 1.4.
            fe_ce += (pExpenditureNumbers.e_ce.fe - fe_ce) / iCount;
            fe_d += (pExpenditureNumbers.e_d.fe - fe_d) / iCount;
            fe_s += (pExpenditureNumbers.e_s.fe - fe_s) / iCount;
            fe_g += (pExpenditureNumbers.e_g.fe - fe_g) / iCount;
        }

        public void Reset()
        {
            // Without this, a new series of numbers would be averaged into the previous one.
            iCount = 0;
            fe_ce = fe_d = fe_s = fe_g = 0;
        }


        public int iCount { get; set; }
        public float fe_ce { get; set; }
        public float fe_d { get; set; }
        public float fe_s { get; set; }
        public float fe_g { get; set; }
    }
}
