/*
 * Gathers the building-level EnEV inputs: four P0Geometry objects for heat and DHW supply, each in
 * a general and a residential form, a Supplement2Input, and flags, codes, areas and a seat count.
 * Every object-valued property starts with a new instance, so it is not null unless a caller
 * assigns null. The flags start false and the numbers start at zero.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.EnEV.Supplement2;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class InputEnEV
    {
        public P0Geometry GeometryDHWSupply { get; set; } = new P0Geometry();
        public P0Geometry GeometryDHWSupplyResidential { get; set; } = new P0Geometry();
        public P0Geometry GeometryHeatSupply { get; set; } = new P0Geometry();
        public P0Geometry GeometryHeatSupplyResidential { get; set; } = new P0Geometry();
        public Supplement2Input Supplement2 { get; set; } = new Supplement2Input();
        public bool bApplyIfPossibleSimplifiedCalculationForNRBuildings { get; set; }
        public bool bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 { get; set; }
        public bool bIsElectricalDHWSystemForResidential { get; set; }
        public bool bIsElectricalDHWSystemForResidentialWithoutReductionOfPrimaryEnergy { get; set; }
        public bool bIsExistingBuilding { get; set; }
        public bool bSchoolBuildingWithShowers { get; set; }
        public bool bSetBuildingGroupForHeatingDistributionInReferenceBuilding { get; set; }
        public bool bSetNetTypeForHeatingDistributionInReferenceBuilding { get; set; }
        public bool bUseAirTightnesOfBuildingForReferenceBuildingOfExtension { get; set; }
        /// <summary>
        /// These building types are held as plain ints rather than typed enums, so any int value
        /// can be stored and nothing here checks it.
        /// </summary>
        public int enumBuildingTypesForSimplifiedCalculation { get; set; }
        public short enumNetTypeForHeatingDistributionInReferenceBuilding { get; set; }
        public int enumResidentialBuildingType { get; set; }
        public float fAreaOfCooledServerRoom { get; set; }
        public float fAreaOfCooledServiceArea { get; set; }
        public int iNumberOfSeatsForOfficeBuildingsWithRestaurant { get; set; }
    }
}
