using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsParameterBuildingE_f
    {
        /// <summary>
        /// The expenditure factor fe: input over output (120 in over 100 out gives 1.2); 0
        /// without output.
        /// </summary>
        public void GetExpenditureFactor()
        {
            fe = fOutput > 0 ? fInput / fOutput : 0;
        }

        public float fInput { get; set; }
        public float fOutput { get; set; }
        public float fe { get; set; }
    }
}
