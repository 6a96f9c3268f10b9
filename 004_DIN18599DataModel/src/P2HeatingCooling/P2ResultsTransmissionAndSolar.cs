/*
 * Holds the transmission and solar results of one zone, identified by strZoneID. It keeps a
 * transmission heat transfer coefficient for each of the cooling and heating cases, monthly solar
 * values and float coefficients. Each case has its own FX flag and AdjacentTo value, so the two
 * cases can differ. No logic here sets or checks them.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsTransmissionAndSolar
    {
        public P2HeatTransferCoefficientTransmission Cooling { get; set; } = new P2HeatTransferCoefficientTransmission();
        public P2HeatTransferCoefficientTransmission Heating { get; set; } = new P2HeatTransferCoefficientTransmission();
        /// <summary>
        /// This Q_S is a P0MonthlyValue, not the Q_S class with its AddUp, so it holds no split
        /// into transparent and opaque parts.
        /// </summary>
        public P0MonthlyValue Q_S { get; set; } = new P0MonthlyValue();
        public bool bCalculateWithFXCaseCooling { get; set; }
        public bool bCalculateWithFXCaseHeating { get; set; }
        public bool bUseValueOfDIN13370 { get; set; }
        public DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo enAdjacentToCaseCooling { get; set; }
        public P2Enums.AdjacentTo enAdjacentToCaseHeating { get; set; }
        public float fH_T_net { get; set; }
        public float fH_T_tot { get; set; }
        public float fH_T_wb { get; set; }
        public string strZoneID { get; set; }
    }
}
