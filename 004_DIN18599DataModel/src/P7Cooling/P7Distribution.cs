/*
 * Base of the cooling distributions. It holds an ambient zone, separate cold and heat result sets,
 * and the circuit type that NewPump passes on to each pump it creates.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7Distribution : P0BaseClass
    {
        public P0AmbientZone AmbientZone { get; set; } = new P0AmbientZone();
        public P7ResultsComponent ResultsEnergyCold { get; set; } = new P7ResultsComponent();
        public P7ResultsComponent ResultsEnergyHeat { get; set; } = new P7ResultsComponent();
        public P0Enums.CircuitType enCircuitType { get; set; }
    }
}
