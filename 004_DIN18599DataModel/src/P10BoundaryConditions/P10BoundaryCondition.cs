using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10BoundaryCondition
    {
        public P10UserProfile UserProfile { get; set; } = new P10UserProfile();
        public bool bIsResidentialVentilationSystemIsDemandDepending { get; set; }
        public bool bUseAlternativeValueForInternalGainsDueToFacilities { get; set; }
        public P10DHWDemand GetDHWDemand(string pStrDHWDemandID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPArrayList Goods { get; set; } = new IBPArrayList();
        public IBPArrayList alDHWDemand { get; set; } = new IBPArrayList();
        public IBPArrayList alDHWDemandsFromOtherZones { get; set; } = new IBPArrayList();
        public bool bApplyPartialHeatingForSingleZoneBuildings { get; set; }
        public bool bUseAlternativeValueForMaintenanceIlluminance { get; set; }
        public bool bUseOperatingTimesFromMainUseInBuilding { get; set; }
        public float fA_N_c { get; set; }
        public float fA_k { get; set; }
        public float fa_tb_design { get; set; }
        public string strUserProfileID { get; set; }
    }
}
