/*
 * A result whose total is the sum of four area parts; P0ZoneResultsParameter keeps one as its A.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0HeatTransferringArea : P0ResultsBaseClass
    {
        /// <summary>
        /// Overwrites the inherited total instead of adding to it, so repeated calls give the same
        /// result; e.g. parts 10, 5, 3 and 2 give fValue 20.
        /// </summary>
        public override void AddUp()
        {
            jz = fA_D + fA_iu + fA_iz + fA_s;
        }

        public float fA_D { get; set; }
        public float fA_iu { get; set; }
        public float fA_iz { get; set; }
        public float fA_s { get; set; }
    }
}
