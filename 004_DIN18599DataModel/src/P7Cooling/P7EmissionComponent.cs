/*
 * Links an emission component to its ambient zone and emission, and carries its operating data,
 * its cold and heat results, flags and floats.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7EmissionComponent : P0BaseClass
    {
        /// <summary>
        /// Unlike OperatingData and the two result sets, Ambient and Emission start null and must
        /// be set before use.
        /// </summary>
        public P0AmbientZone Ambient { get; set; }
        public P7Emission Emission { get; set; }
        public P7OperatingData OperatingData { get; set; } = new P7OperatingData();
        public P7ResultsComponent ResultsEnergyCold { get; set; } = new P7ResultsComponent();
        public P7ResultsComponent ResultsEnergyHeat { get; set; } = new P7ResultsComponent();
        public bool bHasColdAir { get; set; }
        public bool bHasHeatAir { get; set; }
        public bool bf_c_ce_aux_Standard { get; set; }
        /// <summary>
        /// Starts at 1, while the other floats start at 0.
        /// </summary>
        public float fContribution { get; set; } = 1f;
        public float feta_z_ce { get; set; }
        public float feta_z_ce_sens { get; set; }
        public float ff_c_ce_aux { get; set; }
        public string strEmissionID { get; set; }
        public string strIDLink { get; set; }
    }
}
