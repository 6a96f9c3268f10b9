/*
 * Plain input record for the Supplement 2 check, with no logic. It holds yes/no answers about the
 * building and its systems, the two public-building flags, and two float values for district
 * cooling and district heating. Every flag defaults to false and each float to 0 until the caller
 * sets it.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2Input
    {
        public bool bBoilerIsBestAvailableTech { get; set; }
        public bool bBuildingFulfillsRequirementsForEnEVOverfulfillment { get; set; }
        public bool bCoGenIsHighEfficient { get; set; }
        public bool bHeatPumpFulfillsRequirements { get; set; }
        public bool bIsExistingPublicBuilding { get; set; }
        public bool bIsNewPublicBuilding { get; set; }
        public bool bPublicBuildingOtherFulfillment { get; set; }
        public bool bPublicBuildingWithException { get; set; }
        public bool bSolarKeymark { get; set; }
        public bool bUseEnergySourcesEG { get; set; }
        public float fEG_DistrictCooling { get; set; }
        public float fEG_DistrictHeating { get; set; }
    }
}
