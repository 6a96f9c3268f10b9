/*
 * Holds water moistener inputs: three short codes, five floats, its own pump list, and a result
 * set with a twelve-slot auxiliary array.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7WaterMoistener
    {
        public IBPArrayList<P7CircuitPumpComponent> Pumps { get; set; } = new IBPArrayList<P7CircuitPumpComponent>();
        /// <summary>
        /// A separate results class shaped like the ResultsEnergyHeat of P7HeatRecovery, so the two
        /// types cannot be swapped for each other.
        /// </summary>
        public P7WaterMoistenerResultsEnergyHeat ResultsEnergyHeat { get; set; } = new P7WaterMoistenerResultsEnergyHeat();
        public short enumSetpointMoisture { get; set; }
        public short enumTypeControl { get; set; }
        public short enumTypeWaterMoistener { get; set; }
        public float fP_el_mh { get; set; }
        public float fVAussenluft { get; set; }
        public float ff_mh { get; set; }
        public float ftheta_RL { get; set; }
        public float ftheta_VL { get; set; }
    }
}
