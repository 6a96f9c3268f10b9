/*
 * Sums final energy into the inherited fValue: heating, cooling and hot water, their auxiliary
 * energies, auxiliary ventilation energy and a production term. Lighting and ventilation
 * themselves have no fields here.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsEnEVFinalEnergy : P0ResultsBaseClass
    {
        /// <summary>
        /// Unlike the primary-energy sum, there is no PV deduction, and fQ_prod_x is added as
        /// stored.
        /// </summary>
        public override void AddUp()
        {
            fValue = fHeating + fCooling + fDHW + fAux_Heating + fAux_Cooling + fAux_DHW + fAux_Ventilation + fQ_prod_x;
        }

        public float fAux_Cooling { get; set; }
        public float fAux_DHW { get; set; }
        public float fAux_Heating { get; set; }
        public float fAux_Ventilation { get; set; }
        public float fCooling { get; set; }
        public float fDHW { get; set; }
        public float fHeating { get; set; }
        public float fQ_prod_x { get; set; }
        /// <summary>
        /// Clamps the seven use and auxiliary fields to zero. fQ_prod_x is not clamped, so a
        /// negative production still reduces the total when AddUp runs after this.
        /// </summary>
        public void RemoveValuesBelowZero()
        {
            fAux_Cooling = Math.Max(0f, fAux_Cooling);
            fAux_DHW = Math.Max(0f, fAux_DHW);
            fAux_Heating = Math.Max(0f, fAux_Heating);
            fAux_Ventilation = Math.Max(0f, fAux_Ventilation);
            fCooling = Math.Max(0f, fCooling);
            fDHW = Math.Max(0f, fDHW);
            fHeating = Math.Max(0f, fHeating);
        }

    }
}
