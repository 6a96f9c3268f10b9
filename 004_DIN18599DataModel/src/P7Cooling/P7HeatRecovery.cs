/*
 * Holds heat recovery inputs: a type code and four floats. It also has its own pump list and a
 * result set whose auxiliary array has twelve slots.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7HeatRecovery
    {
        public IBPArrayList<P7CircuitPumpComponent> Pumps { get; set; } = new IBPArrayList<P7CircuitPumpComponent>();
        /// <summary>
        /// Uses the twelve-slot ResultsEnergyHeat, not the P7ResultsComponent that distributions
        /// carry.
        /// </summary>
        public ResultsEnergyHeat ResultsEnergyHeat { get; set; } = new ResultsEnergyHeat();
        public short enumHeatRecovery { get; set; }
        public float fP_el_av { get; set; }
        public float fVAussenluft { get; set; }
        public float ftheta_RL { get; set; }
        public float ftheta_VL { get; set; }
    }
}
