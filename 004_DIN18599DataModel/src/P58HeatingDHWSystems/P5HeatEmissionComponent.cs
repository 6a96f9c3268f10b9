using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionComponent : P58EmissionComponent
    {
        /// <summary>
        /// An emitter of a heating water circuit with its own operating data.
        /// </summary>
        public P5HeatEmissionComponent()
        {
            base.OperatingData = new P5OperatingData();
            enCircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.HeatAir;
        }

        /// <summary>
        /// A copy of the emitter with its zone link and share; it shares the emission type and
        /// results with the original.
        /// </summary>
        public P5HeatEmissionComponent CloneThis()
        {
            return (P5HeatEmissionComponent)CloneLeaf();
        }

        /// <summary>
        /// For emitters that supply a unit (heating coil of an AC unit, chiller, residential
        /// ventilation): one relation whose strZoneID is the unit's ID, or null without a link.
        /// </summary>
        public IBPArrayList GetRelatedUnit()
        {
            if (string.IsNullOrEmpty(strIDLink))
            {
                return null;
            }
            return GetRelatedZone();
        }

        public float fDeltaTheta_rad_Design { get; set; }
        public P0MonthlyValue fP_h_ce_aux { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_h_outg_remaining { get; set; } = new P0MonthlyValue();
        public float fTemperatureRise { get; set; }
        public float fthetaStrich_str { get; set; }

        /// <summary>
        /// The operating data of the emission (heating).
        /// </summary>
        public new P5OperatingData OperatingData
        {
            get { return (P5OperatingData)base.OperatingData; }
            set { base.OperatingData = value; }
        }
    }
}
