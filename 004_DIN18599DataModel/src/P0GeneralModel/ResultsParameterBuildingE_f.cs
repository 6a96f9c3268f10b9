/*
 * Holds an input and an output energy and stores their ratio in fe when GetExpenditureFactor is
 * called; the division is delegated to Utilities.ExpenditureFactor.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterBuildingE_f
    {
        /// <summary>
        /// fe = fInput / fOutput (final energy over net energy).
        /// </summary>
        public void GetExpenditureFactor()
        {
            // How a zero fOutput is handled is decided by Utilities.ExpenditureFactor.
            fe = Utilities.ExpenditureFactor(fInput, fOutput);
        }

        public float fInput { get; set; }
        public float fOutput { get; set; }
        /// <summary>
        /// Changes only inside GetExpenditureFactor, so later edits to fInput or fOutput leave it
        /// stale.
        /// </summary>
        public float fe { get; set; }
    }
}
