/*
 * Records, as plain flags and two factors, how the building was entered and calculated and which
 * generators, distributions, lamps and renewable sources it has. The class computes and checks
 * nothing: every member is an auto-property that is filled from outside, so its values are only as
 * consistent as that filling.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// How the building was entered and calculated, and which systems it has.
    /// </summary>
    public class BuildingCharacteristics
    {
        /// <summary>
        /// Each contribution, pipe-length and efficiency choice for hot water and heating comes as
        /// a Standard flag and a detailed-planning or product-value flag; they are separate bools,
        /// so one being true does not clear the other.
        /// </summary>
        public bool AreDHWContributionFactorsForMultiGeneratorSystemsFromDetailedPlanning { get; set; }
        public bool AreDHWContributionFactorsForMultiGeneratorSystemsStandard { get; set; }
        public bool AreDHWDistributionPipeLengthFromDetailedPlanning { get; set; }
        public bool AreDHWDistributionPipeLengthStandard { get; set; }
        public bool AreDHWGeneratorEfficiencyParametersFromProductValues { get; set; }
        public bool AreDHWGeneratorEfficiencyParametersStandard { get; set; }
        /// <summary>
        /// If both heat-bridge flags stay false, the object records neither way of entering heat
        /// bridges.
        /// </summary>
        public bool AreHeatBridgesFreeEntry { get; set; }
        public bool AreHeatBridgesStandardWithProof { get; set; }
        public bool AreHeatingContributionFactorsForMultiGeneratorSystemsFromDetailedPlanning { get; set; }
        public bool AreHeatingContributionFactorsForMultiGeneratorSystemsStandard { get; set; }
        public bool AreHeatingDistributionPipeLengthFromDetailedPlanning { get; set; }
        public bool AreHeatingDistributionPipeLengthStandard { get; set; }
        public bool AreHeatingGeneratorEfficiencyParametersFromProductValues { get; set; }
        public bool AreHeatingGeneratorEfficiencyParametersStandard { get; set; }
        /// <summary>
        /// Has no standard counterpart in this class, unlike the pairs around it.
        /// </summary>
        public bool AreHeatRecoveryRatesFromDetailedPlanning { get; set; }
        public bool AreShadingCorrectionFactorsForLightingFreeEntry { get; set; }
        public bool AreShadingCorrectionFactorsForLightingFromStandardValues { get; set; }
        /// <summary>
        /// The two user-profile flags are independent, so both or neither may be true.
        /// </summary>
        public bool AreUserProfilesAccording18599FromPart10 { get; set; }
        public bool AreUserProfilesAccordingFreeEntry { get; set; }
        public bool HasACConditioningWithCentralCooling { get; set; }
        public bool HasACConditioningWithCentralHeating { get; set; }
        public bool HasACConditioningWithCentralHumidification { get; set; }
        public bool HasACDistributionCentral { get; set; }
        public bool HasACSystemsWithExhaustAndSupplyAir { get; set; }
        public bool HasACSystemsWithHeatRecovery { get; set; }
        public bool HasACSystemsWithOnlyExhaustAir { get; set; }
        public bool HasACSystemsWithOnlySupplyAir { get; set; }
        /// <summary>
        /// Circulation is a flag of its own beside central and decentral distribution, so it can be
        /// set together with either.
        /// </summary>
        public bool HasDHWDistributionCentral { get; set; }
        public bool HasDHWDistributionCirculation { get; set; }
        public bool HasDHWDistributionDecentral { get; set; }
        /// <summary>
        /// Generator type flags for hot water and, further down, heating are independent, so
        /// several can be true at once for a building with more than one generator.
        /// </summary>
        public bool HasDHWGenerationBoilerGasOrOil { get; set; }
        public bool HasDHWGenerationBoilerWood { get; set; }
        public bool HasDHWGenerationCHP { get; set; }
        public bool HasDHWGenerationElectrical { get; set; }
        public bool HasDHWGenerationHeatPump { get; set; }
        public bool HasDHWGenerationLocalOrDistrictDHW { get; set; }
        public bool HasDHWGenerationOther { get; set; }
        public bool HasDHWGenerationSolarThermal { get; set; }
        public bool HasHeatGenerationBoilerGasOrOil { get; set; }
        public bool HasHeatGenerationBoilerWood { get; set; }
        public bool HasHeatGenerationCHP { get; set; }
        public bool HasHeatGenerationElectrical { get; set; }
        public bool HasHeatGenerationHallHeaters { get; set; }
        public bool HasHeatGenerationHeatPump { get; set; }
        public bool HasHeatGenerationLocalOrDistrictHeating { get; set; }
        public bool HasHeatGenerationOther { get; set; }
        public bool HasHeatGenerationSolarThermal { get; set; }
        public bool HasHeatingDistributionCentral { get; set; }
        public bool HasHeatingDistributionDecentral { get; set; }
        /// <summary>
        /// Lamp types are separate flags and may combine.
        /// </summary>
        public bool HasLampsFlourescentTubes { get; set; }
        public bool HasLampsHalogen { get; set; }
        public bool HasLampsIncandescent { get; set; }
        public bool HasLampsLED { get; set; }
        public bool HasLampsOther { get; set; }
        public bool HasRenewableGeneratorPV { get; set; }
        public bool HasRenewableGeneratorWind { get; set; }
        /// <summary>
        /// Air tightness has three ways of entry here; nothing keeps exactly one of them true.
        /// </summary>
        public bool IsAirTightnessFreeEntry { get; set; }
        public bool IsAirTightnessStandardWithoutProof { get; set; }
        public bool IsAirTightnessStandardWithProof { get; set; }
        /// <summary>
        /// Characteristic length and width are either standard or approximated; both flags start
        /// false.
        /// </summary>
        public bool IsCharacteristicLengthAndWidthApproximation { get; set; }
        public bool IsCharacteristicLengthAndWidthStandard { get; set; }
        public bool IsDetailedEntryOfConstructionElements { get; set; }
        public bool IsDHWCirculationOperatingTimeFromDetailedPlanning { get; set; }
        public bool IsDHWCirculationOperatingTimeFromStandard { get; set; }
        public bool IsDHWGeneratorPowerProductValue { get; set; }
        public bool IsDHWGeneratorPowerStandard { get; set; }
        public bool IsDHWSolarCollectorAreaStandard { get; set; }
        public bool IsDHWSolarCollectorFreeEntry { get; set; }
        /// <summary>
        /// Two ways of computing heat flow to the soil, stored as separate flags.
        /// </summary>
        public bool IsHeatFlowToSoilDetailedWithStationaryIndex { get; set; }
        public bool IsHeatFlowToSoilWithTemperatureCorrectionFactors { get; set; }
        public bool IsHeatingGeneratorPowerProductValue { get; set; }
        public bool IsHeatingGeneratorPowerStandard { get; set; }
        public bool IsHeatingSolarCollectorAreaStandard { get; set; }
        public bool IsHeatingSolarCollectorFreeEntry { get; set; }
        /// <summary>
        /// Three lighting-power methods, again as independent flags.
        /// </summary>
        public bool IsLightingPowerCalculatedWithDetailedSimulationValues { get; set; }
        public bool IsLightingPowerCalculatedWithSplitFluxMethod { get; set; }
        public bool IsLightingPowerCalculatedWithTabularApproach { get; set; }
        /// <summary>
        /// Net volume from area and room height, or simplified from total volume; independent
        /// flags.
        /// </summary>
        public bool IsNetVolumeFromNetFloorAreaAndRoomHeight { get; set; }
        public bool IsNetVolumeSimplifiedFromTotalVolume { get; set; }
        public bool IsSimplifiedEntryOfConstructionElements { get; set; }
        /// <summary>
        /// Both grid factors start at 0, so a factor never set reads as 0; the source of each is
        /// kept in the SourceOfValues field named after it.
        /// </summary>
        public float PrimaryEnergyFactorsForGridCooling { get; set; }
        public float PrimaryEnergyFactorsForGridHeating { get; set; }
        /// <summary>
        /// Created together with the object, so it is not null after construction unless null is
        /// assigned later.
        /// </summary>
        public SourceOfValues SourcePrimaryEnergyFactorsForGridCooling { get; set; } = new SourceOfValues();
        public SourceOfValues SourcePrimaryEnergyFactorsForGridHeating { get; set; } = new SourceOfValues();
    }
}
