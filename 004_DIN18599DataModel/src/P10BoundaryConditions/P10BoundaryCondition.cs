/*
 * Holds the boundary conditions of a zone: the user profile as an object and as an ID string,
 * several option flags, goods, hot-water demands defined here and references to demands defined in
 * other zones, plus a few areas and a design value. GetDHWDemand looks up a demand defined here by
 * its ID. The lists start empty, while UserProfile and strUserProfileID start null.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10BoundaryCondition
    {
        /// <summary>
        /// UserProfile and strUserProfileID are set independently; changing one does not update the
        /// other.
        /// </summary>
        public P10UserProfile UserProfile { get; set; }
        public bool bIsResidentialVentilationSystemIsDemandDepending { get; set; }
        public bool bUseAlternativeValueForInternalGainsDueToFacilities { get; set; }
        /// <summary>
        /// The zone's hot-water demand with this ID, or null.
        /// </summary>
        public P10DHWDemand GetDHWDemand(string pStrDHWDemandID)
        {
            foreach (P10DHWDemand theDemand in alDHWDemand)
            {
                // C# string == compares ordinally and case-sensitively; the first match in list
                // order is returned if IDs repeat.
                if (theDemand.strObjectID == pStrDHWDemandID)
                {
                    return theDemand;
                }
            }
            // Also reached when the list is empty; demands listed in alDHWDemandsFromOtherZones
            // are not searched.
            return null;
        }

        public IBPArrayList<P2Goods> Goods { get; set; } = new IBPArrayList<P2Goods>();
        public IBPArrayList<P10DHWDemand> alDHWDemand { get; set; } = new IBPArrayList<P10DHWDemand>();
        /// <summary>
        /// Holds only ID pairs, not the demand objects themselves.
        /// </summary>
        public IBPArrayList<P10DHWDemandDefinedInAnotherZone> alDHWDemandsFromOtherZones { get; set; } = new IBPArrayList<P10DHWDemandDefinedInAnotherZone>();
        public bool bApplyPartialHeatingForSingleZoneBuildings { get; set; }
        public bool bUseAlternativeValueForMaintenanceIlluminance { get; set; }
        public bool bUseOperatingTimesFromMainUseInBuilding { get; set; }
        public float fA_N_c { get; set; }
        public float fA_k { get; set; }
        public float fa_tb_design { get; set; }
        public string strUserProfileID { get; set; }
    }
}
