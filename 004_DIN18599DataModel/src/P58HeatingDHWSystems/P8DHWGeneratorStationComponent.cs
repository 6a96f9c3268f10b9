/*
 * A DHW station generator component. Its constructor presets the DHWStation type. It links to a
 * heating circuit and to a heating unit, each both by object and by string ID, and carries three
 * monthly series created at construction.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorStationComponent : P58HeatGeneratorComponent
    {
        public P8DHWGeneratorStationComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.DHWStation;
        }

        public P0MonthlyValue Kappa { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// The object references and the ID strings below are separate fields, and nothing in this
        /// class keeps each pair in step.
        /// </summary>
        public P5HeatWaterCircuit LinkedHeatingCircuit { get; set; }
        public P5HeatGenerationUnit LinkedHeatingUnit { get; set; }
        public P0MonthlyValue Q_w_outg_WST { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_w_outg_bu { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// A plain short with the same name and type as the field in P5OperatingConfiguration.
        /// </summary>
        public short enStationConfiguration { get; set; }
        public string strLinkedHeatingCircuitID { get; set; }
        public string strLinkedHeatingUnitID { get; set; }
    }
}
