/*
 * Common part of every generator placed in a unit: links to its product data, to another
 * generator, to a storage and to a hot-water unit, plus monthly inputs and results for heating and
 * hot water. Each shown subclass (boiler, district, hall heating, heat pump, sorption and solar)
 * sets enumGenerationType in its constructor. AddUp turns the monthly results into yearly totals,
 * so it belongs after the monthly values are filled.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using System.Collections.Generic;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorComponent : P0BaseClass
    {
        /// <summary>
        /// AddUp delegates to six P0MonthlyValue-style containers, and each must be non-null,
        /// because a property replaced with null makes this call throw.
        /// </summary>
        public void AddUp()
        {
            // Yearly sums of the generator's monthly results.
            ResultsEnergy.AddUp();
            ResultsEnergyDHW.AddUp();
            fQ_outg_g.AddUp();
            fQ_outg_h_g.AddUp();
            fQ_outg_w_g.AddUp();
            Kappa_Multigenerator.AddUp();
        }

        /// <summary>
        /// The default value is a P0AmbientZone instance held under its base type
        /// P0AmbientTemperature.
        /// </summary>
        public P0AmbientTemperature AmbientTemperature { get; set; } = new P0AmbientZone();
        public float[] FC { get; set; } = new float[12];
        /// <summary>
        /// No initializer: the product data stays null until assigned, and the object may be any
        /// P58HeatGenerator subclass, such as boiler or heat pump data.
        /// </summary>
        public P58HeatGenerator Generator { get; set; }
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        public P0MonthlyValue Kappa_Multigenerator { get; set; } = new P0MonthlyValue();
        public P8DHWGenerationUnit LinkedDHWUnit { get; set; }
        public P58HeatGeneratorComponent LinkedGenerator { get; set; }
        public P58StorageComponent LinkedStorageHeating { get; set; }
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public P58ResultsEnergy ResultsEnergyDHW { get; set; } = new P58ResultsEnergy();
        public bool bCombinedHeatPump { get; set; }
        public bool bConstantTemperatureBoilerWithBlender { get; set; }
        public bool bLowerTemperatureLevel { get; set; }
        public bool bQdot_N_Standard { get; set; }
        public bool bWaterFlowSeparation { get; set; }
        /// <summary>
        /// Null in this class; among the shown subclasses, only the heat pump component constructor
        /// creates the array.
        /// </summary>
        public P58ResultsHeatPumpPerBin[] bin { get; set; }
        public P58ResultsHeatPumpPerBinDHW binDHW { get; set; } = new P58ResultsHeatPumpPerBinDHW();
        // The kind of generator under the name the readers use (enumGenerationType, HeatGenerator).
        public short enGenerationType { get => enumGenerationType; set => enumGenerationType = value; }
        public short enumFloorHeatingCharacteristic { get; set; }
        /// <summary>
        /// This is also the storage behind enGenerationType, so writing either name changes both;
        /// for example, setting enGenerationType to the heat pump code makes enumGenerationType
        /// read the same code.
        /// </summary>
        public short enumGenerationType { get; set; }
        public short enumMultiProcessPrinciple { get; set; }
        public short enumTypeHeatDistribution { get; set; }
        public float fDistancePipes { get; set; }
        public P0MonthlyValue fGeneratorFractionDHW { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fGeneratorFractionHeating { get; set; } = new P0MonthlyValue();
        public float fP_aux_P0 { get; set; }
        /// <summary>
        /// Plain float arrays like this one, unlike the P0MonthlyValue results, are not summed by
        /// AddUp.
        /// </summary>
        public float[] fQ_h_f { get; set; } = new float[12];
        public P0MonthlyValue fQ_outg_g { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_outg_h_g { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fQ_outg_w_g { get; set; } = new P0MonthlyValue();
        public float[] fQ_w_f { get; set; } = new float[12];
        public float[] fQ_w_g_100 { get; set; } = new float[12];
        public float[] fQ_w_g_aux { get; set; } = new float[12];
        public float fQdot_N { get; set; }
        public P0MonthlyValue fSPF_h { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue fSPF_w { get; set; } = new P0MonthlyValue();
        public float fWaterContent { get; set; }
        public float[] f_Pint { get; set; } = new float[12];
        public float[] fbeta_h { get; set; } = new float[12];
        public float ff_HsHi { get; set; }
        public float ftheta_RA { get; set; }
        public float ftheta_VA { get; set; }
        public int iReferenceCount { get; set; }
        public short sMultiGeneratorSequence { get; set; }
        public string strEnergySource { get; set; }
        public string strEnergySourceProd { get; set; }
        public string strGeneratorID { get; set; }
        public string strLinkedDHWUnitID { get; set; } = "";
        // the hours a month that the utility blocks the heat pump (none unless the host sets them)
        public int[] t_off_hp { get; set; } = new int[12];
    }
}
