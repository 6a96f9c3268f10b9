/*
 * Adds two efficiencies to the inherited emission, each paired by name with a b..._Standard flag
 * that nothing here ties to it.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7AirEmission : P7Emission
    {
        public bool beta_vc_ce_Standard { get; set; }
        public bool beta_vh_ce_Standard { get; set; }
        public float feta_vc_ce { get; set; }
        public float feta_vh_ce { get; set; }
    }
}
