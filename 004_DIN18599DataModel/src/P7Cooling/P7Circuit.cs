/*
 * A cooling circuit that owns its distributions and emissions and totals or resets its results.
 * The New methods create a child, append it without checking for a duplicate ID, and return it for
 * further setup. Reset resets the energy results in place but replaces the operating data object.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7Circuit : P0CircuitHVAC
    {
        public void AddUp()
        {
            ResultsEnergy.AddUp();
            ResultsEnergy.AddUpMonth();
            OperatingData.AddUpMonth();
        }

        public P0Geometry Geometry { get; set; } = new P0Geometry();
        public P7ColdWaterDistribution NewDistribution(string pValue1, string pValue2)
        {
            // The distribution of cold water in the circuit.
            P7ColdWaterDistribution theNew = new P7ColdWaterDistribution { strObjectID = pValue1, strName = pValue2, enCircuitType = enCircuitType };
            // enCircuitType is copied at this moment; changing the circuit's type afterwards
            // leaves existing distributions unchanged.
            Distributions.Add(theNew);
            return theNew;
        }

        public P7EmissionComponent NewEmission(string pValue1, string pValue2)
        {
            // Unlike the distribution, the emission gets neither the circuit type nor a parent ID
            // here.
            P7EmissionComponent theNew = new P7EmissionComponent { strObjectID = pValue1, strName = pValue2 };
            Emissions.Add(theNew);
            return theNew;
        }

        public P7OperatingData OperatingData { get; set; } = new P7OperatingData();
        public void Reset()
        {
            // New results and operating data for the next pass (the calculation sums powers,
            // areas and zone relations into them); the configuration stays.
            ResultsEnergy.Reset();
            // A new object, so any reference to the previous operating data keeps its old values.
            OperatingData = new P7OperatingData();
        }

        public P7ResultsEnergyCold ResultsEnergy { get; set; } = new P7ResultsEnergyCold();
        public P0Enums.CircuitType enCircuitType { get; set; }
        public float ftheta_RL { get; set; }
        public float ftheta_VL { get; set; }
    }
}
