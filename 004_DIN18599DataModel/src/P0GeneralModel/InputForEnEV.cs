/*
 * Holds four EnEV inputs: two flags, an int mode code and a room height. The room height defaults
 * to -1, which lies in the not-given range.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class InputForEnEV
    {
        public bool bIsExtensionAccordingEnEVArticle9Chapter5 { get; set; }
        public bool bRenewalOfVentilationSystemWithHeatRecovery { get; set; }
        public int enumLDModeForReferenceBuildingIfA_TLandF_TL_external { get; set; }
        // below 0: not given, the zone's storey height decides the reference heating
        public float fRoomHeightToDetermineReferenceHeatingSystem { get; set; } = -1f;
    }
}
