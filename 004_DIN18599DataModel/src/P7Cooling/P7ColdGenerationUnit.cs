/*
 * Cold generation unit that owns its generators, its primary and recooling circuit pumps, and its
 * results. The New methods create a child, append it without a duplicate-ID check and return it.
 * AddUp totals the energy results and operating months. Reset prepares a new pass by resetting the
 * energy results, replacing the operating data and zeroing both auxiliary array-and-total pairs,
 * while generators, pumps and their own values stay as they are.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGenerationUnit : P0BaseClass
    {
        public void AddUp()
        {
            ResultsEnergy.AddUp();
            ResultsEnergy.AddUpMonth();
            OperatingData.AddUpMonth();
        }

        public P0AmbientZone AmbientStorage { get; set; } = new P0AmbientZone();
        /// <summary>
        /// No initializer: null until a building is assigned.
        /// </summary>
        public DIN18599Building Building { get; set; }
        public ExpenditureNumbers ExpenditureNumbers { get; set; } = new ExpenditureNumbers();
        public P1FinalEnergyBuilding FinalEnergy { get; set; } = new P1FinalEnergyBuilding();
        public IBPArrayList<P7ColdGeneratorComponent> Generators { get; set; } = new IBPArrayList<P7ColdGeneratorComponent>();
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        public P7ColdGeneratorComponent NewColdGeneratorCompressionChiller(string pValue1, string pValue2)
        {
            // A compression chiller of the unit; its generator type is named by strGeneratorID.
            P7ColdGeneratorComponentCompressionChiller theNew = new P7ColdGeneratorComponentCompressionChiller { strObjectID = pValue1, strName = pValue2, enGenerationType = DIN18599Enumerations.P7Enums.CgColdGenerationType.CompressionChiller };
            // The return type is the base component, so callers need a cast to reach
            // compression-chiller members.
            Generators.Add(theNew);
            return theNew;
        }

        public P7CircuitPumpComponent NewPrimaryCircuitPump(string pValue1, string pValue2)
        {
            // Only ID and name are set; enCircuitType, Pump and strPumpID keep their defaults, and
            // there is no matching helper for RecoolingCircuitPumps.
            P7CircuitPumpComponent theNew = new P7CircuitPumpComponent { strObjectID = pValue1, strName = pValue2 };
            PrimaryCircuitPumps.Add(theNew);
            return theNew;
        }

        public P7OperatingData OperatingData { get; set; } = new P7OperatingData();
        public IBPArrayList<P7CircuitPumpComponent> PrimaryCircuitPumps { get; set; } = new IBPArrayList<P7CircuitPumpComponent>();
        public IBPArrayList<P7CircuitPumpComponent> RecoolingCircuitPumps { get; set; } = new IBPArrayList<P7CircuitPumpComponent>();
        public void Reset()
        {
            // New results and operating data for the next pass (the calculation sums powers,
            // areas and zone relations into them); the configuration stays.
            ResultsEnergy.Reset();
            // A new object, so references to the previous operating data keep their old values.
            OperatingData = new P7OperatingData();
            fQ_d_aux_PRI = new float[12];
            fQ_d_aux_RKK = new float[12];
            // Chained assignment: both totals become 0, matching the fresh zero arrays above.
            fQ_d_aux_PRI_a = fQ_d_aux_RKK_a = 0;
        }

        public P7ResultsEnergyCold ResultsEnergy { get; set; } = new P7ResultsEnergyCold();
        public short enumCoolingStorageType { get; set; }
        public short enumCoolingSystem { get; set; }
        public float[] fQ_d_aux_PRI { get; set; } = new float[12];
        public float fQ_d_aux_PRI_a { get; set; }
        public float[] fQ_d_aux_RKK { get; set; } = new float[12];
        public float fQ_d_aux_RKK_a { get; set; }
        public float feta_C_s { get; set; }
        public float ftheta_RL { get; set; }
        public float ftheta_RL_RKK { get; set; }
        public float ftheta_VL { get; set; }
        public float ftheta_VL_RKK { get; set; }
    }
}
