/*
 * A sorption gas heat pump placed in a unit, tagged SorptionGasHeatPump by its constructor,
 * holding monthly heating and hot-water results and yearly operating figures.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorSorptionHeatPumpComponent : P58HeatGeneratorComponent
    {
        public P58HeatGeneratorSorptionHeatPumpComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.SorptionGasHeatPump;
        }

        public P0MonthlyValue Qh_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Qh_f { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Qw_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Qw_f { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue T_w_Pn_day { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// eta_h_op has no initializer and stays null until set, while the other monthly series
        /// start as empty objects.
        /// </summary>
        public P0MonthlyValue eta_h_op { get; set; }
        public float fEta_h_op_a { get; set; }
        public float fEta_w_op_a { get; set; }
        public float fPh_gen_aux_av { get; set; }
    }
}
