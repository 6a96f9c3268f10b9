/*
 * Builds the per-zone part of the supplement-3 output from the DIN 18599 results and folds zone
 * facts into the shared building object. AggregateResultsForZones walks every results zone once
 * and creates an output Zone for it. Conditioned zones also get envelope data, usage conditions,
 * user profile, construction weight and envelope elements. They also get heating and cooling
 * balances per square metre and energy, primary-energy and CO2 results per carrier. Counts, area
 * sums and method flags go onto this.supplement3Data.Building. At the end the zones are sorted by
 * name and renumbered, and the use flags are merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using System.Xml.Schema;
using TorlaFen.GG18599Supplement3DataMapping;

using DIN18599Enums = DIN18599DataModel.DIN18599Enumerations;

namespace GG18599Supplement3DataMapping
{
    public partial class Supplement3DataMapping : GG18599Supplement3DataMapping.IGG18599Supplement3DataMapping
    {
        /// <summary>
        /// Building counters and area sums are added to, not reset, so their starting values come
        /// from the building object as passed in. Calling this twice on the same building would add
        /// each zone a second time. The type-of-use flags are the exception: they are cleared
        /// before the loop. The zone list on the building is replaced as a whole at the end rather
        /// than appended to.
        /// </summary>
        void AggregateResultsForZones()
        {
            // Without building results, or with an iteration count below 1, the method returns
            // before touching the building. No zone is then created, and no flag, count or area
            // sum is changed.
            if (ResultsDIN18599.ResultsParameterBuilding == null) return;
            if (ResultsDIN18599.ResultsParameterBuilding.StatusOfCalculation.sNumberOfIterations < 1) return;
            if (ResultsDIN18599.Zones.Count < 0) return;

            // zones collects the output zones in input order and replaces Building.Zones only
            // after the final sort. envelopeElements and transparentElements are created again for
            // each zone inside the loop. These first instances only serve as initial values and
            // are never filled.
            List<GG18599Supplement3DataModel.Zone> zones = new List<GG18599Supplement3DataModel.Zone>();
            List<GG18599Supplement3DataModel.EnvelopeElement> envelopeElements = new List<GG18599Supplement3DataModel.EnvelopeElement>();
            List<GG18599Supplement3DataModel.EnvelopeElement> transparentElements = new List<GG18599Supplement3DataModel.EnvelopeElement>();

            GG18599Supplement3DataModel.Zone zone = null;
            GG18599Supplement3DataModel.Building _building = this.supplement3Data.Building;
            int index = 1;

            // A_N holds the current zone's net floor area and normArea its reciprocal. Both live
            // outside the loop and are rewritten per zone, so every normalisation step of a zone
            // must run after the area is read for that zone.
            float A_N = 0;
            float normArea = 1.0f;
            GG18599Supplement3DataModel.EnergyResultsWithShares energyResult;
            GG18599Supplement3DataModel.EnergyResultsWithShares energyResultTotal = new GG18599Supplement3DataModel.EnergyResultsWithShares();

            // These accumulators are shared by the heating and cooling balances. Each balance
            // zeroes them before its monthly loop, so the cooling pass never starts from values
            // left over by the heating pass.
            DIN18599DataModel.P2HeatingCooling.P2NetEnergyAnnual netEnergyAnnual = null;
            float period = 0f;
            float temp = 0f;
            float air = 0f;
            float vol_mech1 = 0f;
            float vol_mech2 = 0f;

            int zoneCount = 0;
            foreach (var zbz in ResultsDIN18599.Zones.Values)
                if (!zbz.ResultsParameterZone.IsNeitherHeatedNorCooled) zoneCount++;

            float share = 1.0f;
            if (zoneCount > 0)
                share /= zoneCount;

            // Both single-use flags are cleared before the loop. Each conditioned zone then raises
            // exactly one of them. After the loop, the pair is turned into the mixed-use flag when
            // both ended up true.
            _building.Utilization.TypeOfBuildingUse.NonResidential = false;
            _building.Utilization.TypeOfBuildingUse.Residential = false;

            // Every zone in the results dictionary yields one output zone, which is added to zones
            // before its fields are filled. Even zones that are neither heated nor cooled
            // therefore appear in the final list. The iteration order decides which zone last
            // writes the building values that are overwritten rather than summed.
            foreach (var zbz in ResultsDIN18599.Zones.Values)
            {
                envelopeElements = new List<GG18599Supplement3DataModel.EnvelopeElement>();
                transparentElements = new List<GG18599Supplement3DataModel.EnvelopeElement>();
                zone = new GG18599Supplement3DataModel.Zone();
                zones.Add(zone);

                zone.Prefix = GG18599Supplement3DataModel.enumCodePrefix.enumCodePrefix_zone;
                // Index counts in input order here. The loop after the name sort rewrites the
                // index of every zone in the list, so this value does not survive into the output.
                zone.Index = index++; ;
                zone.ObjectID = zbz.strObjectID;
                zone.Name = zbz.strName;

                // _zone and zone point to the same object, so the geometry attached through _zone
                // is the one read back through zone.Geometry below.
                var _zone = zone;
                var zoneGeometry = new GG18599Supplement3DataModel.ZoneGeometry();
                _zone.Geometry = zoneGeometry;

                // The chained assignment also stores the net floor area in A_N. A_N feeds every
                // building area sum in this iteration and the per-square-metre normalisation
                // below.
                zone.Geometry.NetFloorArea = A_N = zbz.Geometry.fA_NGF;
                zone.Geometry.FloorHeight = zbz.Geometry.fh_G;
                // Living areas of 0.1 m² or less are written as 0. A kernel value of 0.05
                // therefore does not appear, while 0.2 is copied unchanged.
                zoneGeometry.LivingArea = zbz.ResultsParameterZone.fA_Wfl > 0.1f ? zbz.ResultsParameterZone.fA_Wfl : 0f;

                zoneGeometry.MeanStoreyHeight = zbz.Geometry.fh_G;

                // normArea turns absolute values into values per square metre. For A_N = 250 m² it
                // is 0.004, so 5000 kWh becomes 20 kWh/m². A non-positive area skips the
                // assignment, so no division by zero runs here.
                if (A_N > 0) normArea = 1f / A_N;

                // The two flags split on the heating set point with strict comparisons. 17 °C
                // gives low temperature, and 20 °C gives default temperature. Exactly 18 °C sets
                // neither flag.
                zone.Charateristics = new GG18599Supplement3DataModel.ZoneCharateristics
                {
                    IsLowTemperature = zbz.ResultsParameterZone.ftheta_i_h_setpoint < 18.0f,
                    IsDefaultTemperature = zbz.ResultsParameterZone.ftheta_i_h_setpoint > 18.0f
                };
                // Zones that are neither heated nor cooled only get characteristic flags, and they
                // add their net floor area to the not-conditioned area sums. They receive no
                // envelope, usage data, user profile, demand balance or energy results, so those
                // members stay unset on such zones.
                if (zbz.ResultsParameterZone.IsNeitherHeatedNorCooled)
                {
                    _building.Geometry.NumberOfZonesNotThermallyConditioned += 1;

                    zone.Charateristics.notConditioned = true;
                    zone.Charateristics.hasVentilation = zbz.ResultsParameterZone.IsVentilated;
                    zone.Charateristics.hasDHW = zbz.ResultsParameterZone.HasDHWDemand;
                    // Lighting counts as present when the final lighting value exceeds 0.1. The
                    // same threshold decides below whether the area is added to the lighting sum,
                    // so the flag and the area sum agree.
                    zone.Charateristics.hasLighting = zbz.P4LightingResults.Q_l_f.fValue > 0.1f;

                    if (zbz.ResultsParameterZone.IsVentilated)
                    {
                        zone.Charateristics.hasVentilation = true;
                        _building.Geometry.NotConditionedAreas.MechanicalVentilation += A_N;
                    }
                    if (zbz.ResultsParameterZone.HasDHWDemand)
                    {
                        zone.Charateristics.hasDHW = true;
                        _building.Geometry.NotConditionedAreas.DHW += A_N;
                    }
                    if (zbz.P4LightingResults.Q_l_f.fValue > 0.1f)
                    {
                        zone.Charateristics.hasLighting = true;
                        _building.Geometry.NotConditionedAreas.Lighting += A_N;
                    }
                }
                else 
                {
                    // A conditioned zone adds A_N to every sum whose condition it meets. A heated,
                    // ventilated and lit zone of 100 m² adds 100 to three different sums. The sums
                    // therefore overlap and need not add up to the total floor area.
                    _building.Geometry.NumberOfZonesThermallyConditioned += 1;

                    zone.Charateristics.notConditioned = false;

                    if (zbz.ResultsParameterZone.IsHeated)
                    {
                        zone.Charateristics.IsHeated = true;
                        _building.Geometry.ThermalConditionedAreas.Heating += A_N;
                    }
                    if (zbz.ResultsParameterZone.IsCooled)
                    {
                        zone.Charateristics.IsCooled = true;
                        _building.Geometry.ThermalConditionedAreas.Cooling += A_N;
                    }
                    if (zbz.ResultsParameterZone.IsVentilated)
                    {
                        zone.Charateristics.hasVentilation = true;
                        _building.Geometry.ThermalConditionedAreas.MechanicalVentilation += A_N;
                    }
                    if (zbz.ResultsParameterZone.HasDHWDemand)
                    {
                        zone.Charateristics.hasDHW = true;
                        _building.Geometry.ThermalConditionedAreas.DHW += A_N;
                    }
                    if (zbz.P4LightingResults.Q_l_f.fValue > 0.1f)
                    {
                        zone.Charateristics.hasLighting = true;
                        _building.Geometry.ThermalConditionedAreas.Lighting += A_N;
                    }

                    // The envelope values are copied straight from the zone results: external
                    // volume, relative transmission loss, thermal hull area and design volume. The
                    // design volume decides the net-volume method flags further down.
                    zone.Envelope = new GG18599Supplement3DataModel.Envelope();

                    zone.Envelope.BuildingVolume = zbz.Geometry.fV_e;
                    zone.Envelope.MeanTransmissionHeatLoss = zbz.ResultsParameterZone.fH_T_rel_18599;
                    zone.Envelope.ThermalHullArea = zbz.ResultsParameterZone.A.fValue;
                    zone.Envelope.Volume = zbz.Geometry.fV_design;
                    
                    // Both ratios divide the hull area and guard against a zero denominator. A 600
                    // m² hull over 1500 m³ gives 0.4, and over 250 m² of floor it gives 2.4. A
                    // zero volume or floor area yields 0 instead of infinity.
                    zone.Envelope.Compactness = new GG18599Supplement3DataModel.CompactnessRatios
                    {
                        CompactnessToVolume = zbz.Geometry.fV_e > 0 ? zbz.ResultsParameterZone.A.fValue / zbz.Geometry.fV_e : 0f,
                        CompactnessToNetFloorArea = zbz.Geometry.fA_NGF > 0 ? zbz.ResultsParameterZone.A.fValue / zbz.Geometry.fA_NGF : 0f
                    };
                    
                    // Room height is the area-weighted mean over lighting domains taller than 0.1
                    // m. For example, 100 m² at 3.0 m and 50 m² at 2.4 m give (300 + 120) / 150 =
                    // 2.8 m. When the counted area is 0.1 m² or less, the height is written as 0.
                    float sum2 = 0;
                    float sum3 = 0;
                    foreach (var domain in zbz.LightingDomains.Values)
                        if (domain.fh_R > 0.1f)
                        {
                            sum3 += domain.fA;
                            sum2 += domain.fh_R * domain.fA;
                        }

                    if (sum3 > 0.1f)
                        zone.Geometry.RoomHeight = sum2 / sum3;
                    else
                        zone.Geometry.RoomHeight = 0f;

                    // The usage conditions are copied from the zone results and the user profile.
                    // Internal heat input is the sum of the person and device contributions. The
                    // DHW demand appears both as the daily value and as the annual fValue.
                    zone.UsageBoundaryCondition = new GG18599Supplement3DataModel.UsageBoundaryCondition
                    {
                        LightingMaintenanceValue = zbz.ResultsParameterZone.fE_m,
                        AnnualPeriodOfUsage = zbz.ResultsParameterZone.fd_nutz_a,
                        DailyHoursOfUsage = zbz.ResultsParameterZone.ft_nutz_d,
                        DHWDemand = zbz.ResultsParameterZone.fQ_w_b_d,
                        HeatInputFromPersonsAndTechnicalDevices = zbz.ResultsParameterZone.fq_I_p + zbz.ResultsParameterZone.fq_I_fac,
                        MinimumOutsideAirExchange = zbz.ResultsParameterZone.fn_nutz,
                        MinimumOutsideAirVolumeFlow = zbz.ResultsParameterZone.fVdot_a,
                        RoomSetTemperatureHeating = zbz.BoundaryCondition.UserProfile.ftheta_i_h_min,
                        RoomSetTemperatureCooling = zbz.BoundaryCondition.UserProfile.ftheta_i_c_max,
                        HeatDemandDHW = new GG18599Supplement3DataModel.HeatDemandDHW()
                        {
                            kWh_per_m2_by_a = zbz.ResultsParameterZone.fQ_w_b.fValue,
                            Wh_per_m2_by_d = zbz.ResultsParameterZone.fQ_w_b_d
                        }
                    };

                    zone.UserProfile = new GG18599Supplement3DataModel.UserProfileCharacteristic();
                    // A standard profile sets the building flag for part-10 profiles and derives a
                    // profile number. A free profile sets the free-entry flag instead. Both flags
                    // are only ever set here, so a building that has zones of both kinds carries
                    // both flags.
                    if (zbz.BoundaryCondition.UserProfile.bIsStandardProfile)
                    {
                        _building.Characteristics.AreUserProfilesAccording18599FromPart10 = true;
                        zone.UserProfile.IsStandardUserProfile = zbz.BoundaryCondition.UserProfile.bIsStandardProfile;

                        if (zbz.ResultsParameterZone.bIsNonResidentialZone)
                        {
                            // The profile number is cut from the profile's object ID, starting
                            // with characters 1–2. For "22", characters 1–4 are taken instead and
                            // underscores become dots, so "22_1" becomes "22.1". A leading '0' is
                            // dropped by keeping only character 2, so "07" becomes "7". The ID
                            // needs at least three characters, or five in the "22" case, otherwise
                            // Substring throws ArgumentOutOfRangeException.
                            zone.UserProfile.NumberOfUserProfile = zbz.BoundaryCondition.UserProfile.strObjectID.Substring(1, 2);
                            if (zone.UserProfile.NumberOfUserProfile == "22")
                            {
                                zone.UserProfile.NumberOfUserProfile = zbz.BoundaryCondition.UserProfile.strObjectID.Substring(1, 4);
                                zone.UserProfile.NumberOfUserProfile = zone.UserProfile.NumberOfUserProfile.Replace("_", ".");
                            }
                            if (zone.UserProfile.NumberOfUserProfile[0] == '0')
                                zone.UserProfile.NumberOfUserProfile = zbz.BoundaryCondition.UserProfile.strObjectID.Substring(2, 1);
                        }
                        else
                        {
                            // A residential standard profile gets "EFH" only for this exact object
                            // ID, compared case-sensitively. Every other residential standard
                            // profile maps to "MFH".
                            if (zbz.BoundaryCondition.UserProfile.strObjectID == "w01_ResidentialBuilding_EFH")
                                zone.UserProfile.NumberOfUserProfile = "EFH";
                            else
                                zone.UserProfile.NumberOfUserProfile = "MFH";
                        }
                    }
                    else
                    {
                        zone.UserProfile.IsFreeDefinition = !zbz.BoundaryCondition.UserProfile.bIsStandardProfile;
                        _building.Characteristics.AreUserProfilesAccordingFreeEntry = true;
                    }

                    // IsResidential is the inverse of the non-residential flag. Each conditioned
                    // zone is therefore exactly one of the two, and it raises the matching
                    // building type-of-use flag.
                    zone.UserProfile.IsResidential = !zbz.ResultsParameterZone.bIsNonResidentialZone;
                    if (zbz.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        _building.Utilization.TypeOfBuildingUse.NonResidential = true;
                    }
                    else
                    {
                        _building.Utilization.TypeOfBuildingUse.Residential = true;
                        // The living area keeps the sum over the residential zones that the building
                        // step wrote; only without it does this zone's area fill it. The calculated
                        // area and the number of units are overwritten, so the last zone sets them.
                        if (_building.Geometry.LivingArea == null)
                            _building.Geometry.LivingArea = new GG18599Supplement3DataModel.ConditionedAreaQuantities { NetArea = zbz.ResultsParameterZone.fA_NGF };

                        // The calculated area is taken from the building-level GEG result, not
                        // from the zone. Every residential zone writes the same value when that
                        // result exists and leaves the field untouched when it is null.
                        if (ResultsDIN18599.ResultsGEG20 != null)
                            _building.Geometry.CalculatedArea.NetArea = ResultsDIN18599.ResultsGEG20.fA_N;

                        _building.Geometry.NumberOfLivingUnits = (int)zbz.Geometry.sn_we;
                    }

                    // Both net-volume method flags are written in either branch, so they reflect
                    // only the last conditioned zone processed. A design volume above zero selects
                    // the floor-area-times-height method, and zero or less selects the simplified
                    // total-volume method.
                    if (zbz.Geometry.fV_design > 0f)
                    {
                        _building.Characteristics.IsNetVolumeFromNetFloorAreaAndRoomHeight = true;
                        _building.Characteristics.IsNetVolumeSimplifiedFromTotalVolume = false;
                    }
                    else
                    {
                        _building.Characteristics.IsNetVolumeFromNetFloorAreaAndRoomHeight = false;
                        _building.Characteristics.IsNetVolumeSimplifiedFromTotalVolume = true;
                    }

                    // Air-tightness values of 0.015 or less are treated as absent and leave the
                    // envelope fields at their defaults. The same cut-off applies to n_50 and
                    // q_50.
                    if (zbz.ResultsParameterZone.fn_50 > 0.015f)
                        zone.Envelope.AirTightnessPerVolume_n_50 = zbz.ResultsParameterZone.fn_50;

                    if (zbz.ResultsParameterZone.fq_50 > 0.015f)
                        zone.Envelope.AirTightnessPerArea_q_50 += zbz.ResultsParameterZone.fq_50;

                    // Each listed air-tightness mode raises one building flag. The flags are only
                    // set, never cleared, so they accumulate over zones. Modes not listed leave
                    // all three flags unchanged.
                    switch (zbz.ZoneVentilation.enAirTightness)
                    {
                        case DIN18599Enums.P2Enums.AirTightness.enumAirTightness_StandardNoTest:
                            _building.Characteristics.IsAirTightnessStandardWithProof = true;
                            break;
                        case DIN18599Enums.P2Enums.AirTightness.enumAirTightness_FreeDefinition:
                            _building.Characteristics.IsAirTightnessFreeEntry = true;
                            break;
                        case DIN18599Enums.P2Enums.AirTightness.enumAirTightness_StandardNewTest:
                        case DIN18599Enums.P2Enums.AirTightness.enumAirTightness_StandardNewTest_NFHG:
                        case DIN18599Enums.P2Enums.AirTightness.enumAirTightness_StandardNewTest_WK4:
                            _building.Characteristics.IsAirTightnessStandardWithoutProof = true;
                            break;
                    }

                    // A thermal-bridge surcharge of 0.005 or less is not written, so the envelope
                    // field keeps its default.
                    if (zbz.ResultsParameterZone.fDelta_U_WB > 0.005f)
                        zone.Envelope.ThermalBridgesSurcharge = zbz.ResultsParameterZone.fDelta_U_WB;

                    // The thermal-bridge mode maps onto two building flags. The first four listed
                    // modes raise the with-proof flag, and the three free-declaration modes raise
                    // the free-entry flag. Any other mode leaves both flags as they are.
                    switch (zbz.enModeThermalBridge)
                    {
                        case DIN18599Enums.P2Enums.ConsiderationOfThermalBridges.enumConsiderationOfThermalBridges_StandardThermalBridgesWithoutProof:
                        case DIN18599Enums.P2Enums.ConsiderationOfThermalBridges.enumConsiderationOfThermalBridges_StandardRatedThermalBridgesFrame20000ft_WithoutProof:
                            _building.Characteristics.AreHeatBridgesStandardWithProof = true;
                            break;
                        case DIN18599Enums.P2Enums.ConsiderationOfThermalBridges.enumConsiderationOfThermalBridges_OptimizedThermalBridgesWithProof:
                        case DIN18599Enums.P2Enums.ConsiderationOfThermalBridges.enumConsiderationOfThermalBridges_OptimizedThermalBridgesWithProofAndStandardWithoutProofMix:
                            _building.Characteristics.AreHeatBridgesStandardWithProof = true;
                            break;
                        case DIN18599Enums.P2Enums.ConsiderationOfThermalBridges.enumConsiderationOfThermalBridges_FreeDefinition:
                        case DIN18599Enums.P2Enums.ConsiderationOfThermalBridges.enumConsiderationOfThermalBridges_StandardThermalBridges_FreeDeclaration:
                        case DIN18599Enums.P2Enums.ConsiderationOfThermalBridges.enumConsiderationOfThermalBridges_StandardRatedThermalBridgesFrame20000ft_FreeDeclaration:
                            _building.Characteristics.AreHeatBridgesFreeEntry = true;
                            break;
                    }

                    // The storage-capacity mode is cast from zbz.enumCalculateC_wirk to pick one
                    // of four Supplement3 zone types. An unlisted value leaves TypeOfZone unset,
                    // while the effective capacity is copied in every case.
                    zone.ConstructionWeight = new GG18599Supplement3DataModel.ConstructionWeight();
                    switch ((DIN18599Enums.P2Enums.ModeCalculateC_wirk)zbz.enumCalculateC_wirk)
                    {
                        case DIN18599Enums.P2Enums.ModeCalculateC_wirk.enumModeCalculateC_wirk_input:
                            zone.ConstructionWeight.TypeOfZone = Supplement3.TypeOfZoneUserDefined;
                            break;
                        case DIN18599Enums.P2Enums.ModeCalculateC_wirk.enumModeCalculateC_wirk_light:
                            zone.ConstructionWeight.TypeOfZone = Supplement3.TypeOfZoneLight;
                            break;
                        case DIN18599Enums.P2Enums.ModeCalculateC_wirk.enumModeCalculateC_wirk_medium:
                            zone.ConstructionWeight.TypeOfZone = Supplement3.TypeOfZoneMedium;
                            break;
                        case DIN18599Enums.P2Enums.ModeCalculateC_wirk.enumModeCalculateC_wirk_heavy:
                            zone.ConstructionWeight.TypeOfZone = Supplement3.TypeOfZoneHeavy;
                            break;
                    }
                    zone.ConstructionWeight.EffectiveStorageCapacity = zbz.P2Results.fC_wirk;

                    // Every lighting domain with artificial-lighting data sets building method
                    // flags by its mode. Mode 1 is the tabular approach and also records the lamp
                    // family, mode 2 is the split-flux method, and mode 0 is detailed simulation
                    // values. Other modes set nothing, and domains without ArtificialLighting are
                    // skipped.
                    foreach (var domain in zbz.LightingDomains.Values)
                        if (domain.ArtificialLighting != null)
                        {
                            if (domain.ArtificialLighting.enumArtificialLightingMode == 1)
                            {
                                _building.Characteristics.IsLightingPowerCalculatedWithTabularApproach = true;
                                // Lamp types are grouped into incandescent, halogen, fluorescent
                                // tube, other and LED flags. Types not listed fall to default and
                                // raise no flag.
                                switch ((DIN18599Enums.P4Enums.LampType)domain.ArtificialLighting.enumLamp)
                                {
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_IncandescentLamps:
                                        _building.Characteristics.HasLampsIncandescent = true;
                                        break;
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_HalogenIncandescentLamps:
                                        _building.Characteristics.HasLampsHalogen = true;
                                        break;
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_FT16mm:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_FT26mm:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_FT26mm_eco:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_FT26mm_prem:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_T5:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_T8:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_T8_eco:
                                        _building.Characteristics.HasLampsFlourescentTubes = true;
                                        break;
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_CompactFluorescentLamps:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_HID_HCI_HSI:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_MixedDischargeLampsMasterFinoAndMasterPointFastone:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_HT12:
                                        _building.Characteristics.HasLampsOther = true;
                                        break;
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_LED_CLASS:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_LED_CLASS_150Lm_per_W:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_LED_CRI:
                                    case DIN18599Enums.P4Enums.LampType.enumLampType_LED_CRI_150Lm_per_W:
                                        _building.Characteristics.HasLampsLED = true;
                                        break;
                                    default:
                                        break;
                                }

                            }
                            if (domain.ArtificialLighting.enumArtificialLightingMode == 2)
                                _building.Characteristics.IsLightingPowerCalculatedWithSplitFluxMethod = true;
                            if (domain.ArtificialLighting.enumArtificialLightingMode == 0)
                                _building.Characteristics.IsLightingPowerCalculatedWithDetailedSimulationValues = true;
                        }

                    // area sums the fenestration areas of all construction elements of the zone,
                    // including elements whose own area is not positive. It later becomes the
                    // numerator of the window ratios.
                    float area = 0;
                    GG18599Supplement3DataModel.EnvelopeElement envelopeElement = null;
                    GG18599Supplement3DataModel.EnvelopeElement transparentElement = null;
                    GG18599Supplement3DataModel.ElementCollection elementCollection = null;

                    // Each construction element yields one opaque element, plus one transparent
                    // element per fenestration system. The same object is added to this zone's
                    // list and, when the helper returns a collection, to a building-level
                    // collection. Later changes to an element therefore show in both places.
                    foreach (var constructionElement in zbz.ConstructionElements.Values)
                    {
                        envelopeElement = new GG18599Supplement3DataModel.EnvelopeElement();
                        envelopeElement.ReferenceID = constructionElement.strObjectID;
                        envelopeElement.Prefix = GG18599Supplement3DataModel.enumCodePrefix.enumCodePrefix_opaqueElement;
                        envelopeElement.Name = constructionElement.strName;
                        envelopeElement.Area = constructionElement.fA;
                        envelopeElement.Orientiation = SOLRETEC18599supplement3HelperMethods.GetReadableOrientationAsString37(constructionElement.enOrientation);
                        envelopeElement.Inclination = SOLRETEC18599supplement3HelperMethods.GetReadableInclineAsString(constructionElement.enIncline);
                        envelopeElement.UValue = constructionElement.ResultsParameter.fU;
                        envelopeElement.TemperatureCorrectionFactor = constructionElement.ResultsParameter.fFx;

                        // The two soil heat-flow flags are raised by any element of any
                        // conditioned zone and are never cleared here. The null check on
                        // ResultsCe_Zone1 guards the member access.
                        if (constructionElement.Fx.bCalculateCaseHeatingWithFx)
                            _building.Characteristics.IsHeatFlowToSoilWithTemperatureCorrectionFactors = true;
                        if (constructionElement.ResultsCe_Zone1 != null && constructionElement.ResultsCe_Zone1.bUseValueOfDIN13370)
                            _building.Characteristics.IsHeatFlowToSoilDetailedWithStationaryIndex = true;

                        // An opaque element enters the lists only when its area is positive. Its
                        // fenestration systems are still mapped below, and they take over this
                        // element's orientation, inclination and correction factor even when the
                        // element itself was left out.
                        if (constructionElement.fA > 0)
                        {
                            envelopeElements.Add(envelopeElement);
                            elementCollection = SOLRETEC18599supplement3HelperMethods.GetEnvelopeCollectionFromConstructionElement(_building, this.ResultsDIN18599, true, constructionElement);
                            if (elementCollection != null) elementCollection.ListOfElements.Add(envelopeElement);
                        }
                        foreach (var fs in constructionElement.FenestrationSystems)
                        {
                            transparentElement = new GG18599Supplement3DataModel.EnvelopeElement();
                            transparentElement.ReferenceID = fs.strObjectID;
                            transparentElement.Prefix = GG18599Supplement3DataModel.enumCodePrefix.enumCodePrefix_opaqueElement;
                            transparentElement.Name = fs.strName;
                            transparentElement.Area = fs.fA;
                            area += fs.fA;
                            // Each window takes its orientation, inclination and temperature
                            // correction factor from its host element rather than from the
                            // fenestration data.
                            transparentElement.Orientiation = envelopeElement.Orientiation;
                            transparentElement.Inclination = envelopeElement.Inclination;
                            transparentElement.UValue = fs.ResultsParameter.fU;
                            transparentElement.TemperatureCorrectionFactor = envelopeElement.TemperatureCorrectionFactor;
                            transparentElement.TotalSolarTransmission = fs.ResultsParameter.fg;
                            transparentElement.taud65 = fs.ResultsParameter.ftau_D_65_SNA;

                            // The shading calculation mode raises one of two building flags. Other
                            // modes change nothing, and the flags accumulate over all windows of
                            // all zones.
                            switch ((DIN18599Enums.P2Enums.CalculationModeShadingByBuildings)fs.enumCalculationShadingByBuildings)
                            {
                                case DIN18599Enums.P2Enums.CalculationModeShadingByBuildings.FromCalculationStandardValues:
                                    _building.Characteristics.AreShadingCorrectionFactorsForLightingFromStandardValues = true;
                                    break;
                                case DIN18599Enums.P2Enums.CalculationModeShadingByBuildings.FromFreeEntry:
                                    _building.Characteristics.AreShadingCorrectionFactorsForLightingFreeEntry = true;
                                    break;
                            }

                            // The summer total solar transmission equals the winter value, unless
                            // the window has separate shading systems for winter and summer. In
                            // that case g_eff_summer_heating supplies it.
                            transparentElement.TotalSolarTransmissionWinter = fs.ResultsParameter.g_eff_winter_heating.fg_tot;
                            if(fs.bDifferentShadingSystemsForWinterAndSummer)
                                transparentElement.TotalSolarTransmissionSummer = fs.ResultsParameter.g_eff_summer_heating.fg_tot;
                            else 
                                transparentElement.TotalSolarTransmissionSummer = transparentElement.TotalSolarTransmissionWinter;

                            transparentElements.Add(transparentElement);

                            // This call also passes fs, so the helper can choose a collection for
                            // the window itself. A null result keeps the window only in the zone's
                            // transparent list.
                            elementCollection = SOLRETEC18599supplement3HelperMethods.GetEnvelopeCollectionFromConstructionElement(_building, this.ResultsDIN18599, true, constructionElement, fs);
                            if (elementCollection != null) elementCollection.ListOfElements.Add(transparentElement);
                        }
                    }

                    // The element lists are sorted by ReferenceID with a stable sort, so equal IDs
                    // keep their creation order. The opaque area is set to 0 and then summed over
                    // the sorted list.
                    zone.EnvelopeElements = new GG18599Supplement3DataModel.ListOfZoneEnvelopeElements
                    {
                        OpaqueElements = new GG18599Supplement3DataModel.ElementCollection(),
                        TransparentElements = new GG18599Supplement3DataModel.ElementCollection()
                    };

                    zone.EnvelopeElements.OpaqueElements.ListOfElements = envelopeElements.OrderBy(e => e.ReferenceID).ToList();
                    zone.EnvelopeElements.OpaqueElements.Area = 0;
                    foreach (var el in zone.EnvelopeElements.OpaqueElements.ListOfElements)
                        zone.EnvelopeElements.OpaqueElements.Area += el.Area;

                    zone.EnvelopeElements.TransparentElements.ListOfElements = transparentElements.OrderBy(e => e.ReferenceID).ToList();
                    foreach (var el in zone.EnvelopeElements.TransparentElements.ListOfElements)
                        zone.EnvelopeElements.TransparentElements.Area += el.Area;

                    zone.Envelope.WindowAreaShares = new GG18599Supplement3DataModel.WindowAreaRatios();
                    // Window share of net floor area: 30 m² of windows on 150 m² of floor gives
                    // 0.2. A zero floor area gives 0 rather than infinity.
                    if (zbz.Geometry.fA_NGF > 0)
                        zone.Envelope.WindowAreaShares.AreaPerNetFloorArea = area / zbz.Geometry.fA_NGF;
                    else zone.Envelope.WindowAreaShares.AreaPerNetFloorArea = 0;


                    if (zbz.ResultsParameterZone.A.fValue > 0)
                        zone.Envelope.WindowAreaShares.AreaPerTotalHullArea = area / zbz.ResultsParameterZone.A.fValue;
                    else zone.Envelope.WindowAreaShares.AreaPerTotalHullArea = 0;


                    // This ratio divides the window area by the summed element areas. With 170 m²
                    // of opaque and 30 m² of transparent elements, 30 m² of windows gives 30 / 200
                    // = 0.15. A zone without elements gets 0.
                    if (zone.EnvelopeElements.OpaqueElements.Area + zone.EnvelopeElements.TransparentElements.Area > 0)
                        zone.Envelope.WindowAreaShares.AreaPerTotalHullArea = area / (zone.EnvelopeElements.OpaqueElements.Area + zone.EnvelopeElements.TransparentElements.Area);
                    else zone.Envelope.WindowAreaShares.AreaPerTotalHullArea = 0;

                    // Only heated zones get a heating balance, and it creates ThermalDemand with
                    // the heating parts. The cooling block below relies on this object when a zone
                    // is both heated and cooled.
                    if (zbz.ResultsParameterZone.IsHeated)
                    {
                        //In der 18599-1 (2023) wird die jährliche Heizwärme wie folgt bestimmt, bzw. ausgegeben.
                        //Netto-Gebäude-Wärmebedarfsrechnung: Q'H,b = Q'H,ht + Q'H,ve - (Q'ext,f × ηH,g)

                        //Die monatliche Berechnung der Einzelbeiträge je Bilanzzone z des Berechnungsmodells nach DIN EN ISO 13790 wird mit den 
                        //uns bekannten Randbedingungen entsprechend der Zonennutzung zuerst als monatliches Nettoergebnis je Bilanzzone vorgenommen: 
                        //Q'h,b,z,i,m = Pz x (Q'h,ht,z,i,m + Q'h,ve,z,i,m) - tm x (Q'ext,f × ηH,g,z)
                        //Pz: reduzierende Anteile aufgrund Leitungswärmeverluste nach Raumklimakonzept (Nr. 4.3.1.1 und 5.4)
                        //Q'h,ht, Q'h,ve: Wärmetransport nach Transmission und Lüftung in das Referenzklima nach Bild B.1 der 18599, bzw. nach Tabelle 1 der 13790



                        //Heizwerte => Kernel-Ausgabe => Mapping
                        zone.ThermalDemand = new GG18599Supplement3DataModel.ThermalDemandCharacteristics
                        {
                            HeatingDemandPerYear = new GG18599Supplement3DataModel.ThermalDemandQuantities
                            {
                                AllocationToInternalSources = new GG18599Supplement3DataModel.InternalThermalSources(),
                                ThermalLoad = new GG18599Supplement3DataModel.ThermalLoad()
                            },
                            HeatingPeriod = new GG18599Supplement3DataModel.KeyBalanceSheetData()
                        };
                        // The shared accumulators are zeroed, and netEnergyAnnual points to the
                        // annual heating balance. Its twelve monthly entries are indexed 0 to 11.
                        period = 0;
                        temp = 0;
                        air = 0;
                        vol_mech1 = 0;
                        vol_mech2 = 0;
                        netEnergyAnnual = zbz.P2Results.Q_h_b_a;
                        // Every month adds its hours t_x to period. Temperature and air change are
                        // weighted only in months with more than 0.1 hours, while every month's
                        // energy terms are summed regardless. Usage and non-usage parts are
                        // weighted separately: by t_x_nutz/t_x_we for temperature and air, and by
                        // d_nutz/d_we for energies.
                        for (int n = 0; n < 12; n++)
                        {
                            period += netEnergyAnnual.t_x[n];
                            if (netEnergyAnnual.t_x[n] > 0.1f)
                            {
                                // temp collects hour-weighted internal temperatures. For example,
                                // 20 °C over 400 usage hours plus 16 °C over 200 non-usage hours
                                // adds 8000 + 3200 = 11200. The total is later divided by the
                                // annual t_x.
                                temp += (netEnergyAnnual[n].Q_b_nutz.ftheta_i * netEnergyAnnual.t_x_nutz[n]) +
                                        (netEnergyAnnual[n].Q_b_we.ftheta_i * netEnergyAnnual.t_x_we[n]);

                                //Wurden mehrere Anlagensysteme für die Lüftung einer Zone bestimmt, 
                                //muss je Berechnungsmonat der maßgebliche Anlagensystem-Validierungsmonat zur Summation der Lüftungswärme, 
                                //die auf die mechanische Lüftung entfällt, berücksichtigt werden.

                                if (zbz.P2Results.H_V_mech_nutz != null)
                                    vol_mech1 = zbz.P2Results.H_V_mech_nutz[n].fn_mech;
                                else vol_mech1 = 0;
                                if (zbz.P2Results.H_V_mech_we != null)
                                    vol_mech2 = zbz.P2Results.H_V_mech_we[n].fn_mech;
                                else vol_mech2 = 0;


                                // air sums the infiltration, window, zone-supply and mechanical
                                // air change rates, each weighted by its hours. Missing mechanical
                                // results count as 0. Rates of 0.2 + 0.3 + 0 + 0.5 = 1.0 over 400
                                // hours add 400.
                                air += ((netEnergyAnnual[n].Q_b_nutz.H_V.H_V_inf.fn_inf +
                                        netEnergyAnnual[n].Q_b_nutz.H_V.H_V_win.fn_win +
                                        netEnergyAnnual[n].Q_b_nutz.H_V.H_V_z.fn_z_ZUL +
                                        vol_mech1) * netEnergyAnnual.t_x_nutz[n]) +
                                        ((netEnergyAnnual[n].Q_b_we.H_V.H_V_inf.fn_inf +
                                        netEnergyAnnual[n].Q_b_we.H_V.H_V_win.fn_win +
                                        netEnergyAnnual[n].Q_b_we.H_V.H_V_z.fn_z_ZUL +
                                        vol_mech2) * netEnergyAnnual.t_x_we[n]);
                            }
                            
                            // Each energy term is the usage value times d_nutz[n] plus the
                            // non-usage value times d_we[n]. With Q_T values of 10 and 5 and
                            // weights of 20 and 10, the month adds 250. The sums stay absolute
                            // until they are normalised after the loop.
                            zone.ThermalDemand.HeatingDemandPerYear.TransmissionSinks += netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_T.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                         netEnergyAnnual[n].Q_b_we.Q_sink.Q_T.fValue * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.VentilationSinks += netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_V.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                        netEnergyAnnual[n].Q_b_we.Q_sink.Q_V.fValue * zbz.ResultsParameterZone.d_we[n];

                            // Other sinks combine the internal and solar sinks with the sink-side
                            // delta_Q_C term. Other sources below combine the ventilation and
                            // transmission sources with the balance-level fdelta_Q_C_b.
                            zone.ThermalDemand.HeatingDemandPerYear.OtherSinks += (netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_I_sink.fValue + 
                                                                                   netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_S.fValue + 
                                                                                   netEnergyAnnual[n].Q_b_nutz.Q_sink.fdelta_Q_C_sink) * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                  (netEnergyAnnual[n].Q_b_we.Q_sink.Q_I_sink.fValue +
                                                                                   netEnergyAnnual[n].Q_b_we.Q_sink.Q_S.fValue +
                                                                                   netEnergyAnnual[n].Q_b_we.Q_sink.fdelta_Q_C_sink) * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.SolarSources += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_S.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                    netEnergyAnnual[n].Q_b_we.Q_source.Q_S.fValue * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.InternalSources += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                       netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.fValue * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.OtherSources += (netEnergyAnnual[n].Q_b_nutz.Q_source.Q_V.fValue +
                                                                                    netEnergyAnnual[n].Q_b_nutz.Q_source.Q_T.fValue +
                                                                                    netEnergyAnnual[n].Q_b_nutz.fdelta_Q_C_b) * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                   (netEnergyAnnual[n].Q_b_we.Q_source.Q_V.fValue +
                                                                                    netEnergyAnnual[n].Q_b_we.Q_source.Q_T.fValue +
                                                                                    netEnergyAnnual[n].Q_b_we.fdelta_Q_C_b) * zbz.ResultsParameterZone.d_we[n];

                            // The internal-source allocation splits internal gains into DHW,
                            // heating, lighting, persons plus devices, and goods. Only the heating
                            // balance fills it.
                            zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.DHW += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_w * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                                        netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_w * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Heating += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_h * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                                          netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_h * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Lighting += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_L * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                                          netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.fQ_I_source_L * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.PersonsAndDevices += (netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_fac +
                                                                                                                     netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_p) * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                                                    (netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.fQ_I_source_fac +
                                                                                                                     netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.fQ_I_source_p) * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Others += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.fQ_I_source_goods * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                                          netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.fQ_I_source_goods * zbz.ResultsParameterZone.d_we[n];

                            // The usage and non-usage amounts each take only their own part of the
                            // month, weighted by their own factor.
                            zone.ThermalDemand.HeatingDemandPerYear.AmountPerUsagePeriod += netEnergyAnnual[n].Q_b_nutz.fValue * zbz.ResultsParameterZone.d_nutz[n];
                            zone.ThermalDemand.HeatingDemandPerYear.AmountPerNonUsagePeriod += netEnergyAnnual[n].Q_b_we.fValue * zbz.ResultsParameterZone.d_we[n];

                        }
                        // period is a sum of hours, and dividing by 24 and casting truncates to
                        // whole days, so 5000 h gives 208. The means divide by the annual
                        // t_x.fValue: 11200 over 600 h gives about 18.67 °C.
                        zone.ThermalDemand.HeatingPeriod.LenghtOfPeriod = (int)(period / 24f);
                        zone.ThermalDemand.HeatingPeriod.MeanInternalTemperature = temp / netEnergyAnnual.t_x.fValue;
                        zone.ThermalDemand.HeatingPeriod.MeanTotalAirChangeInPeriod = air / netEnergyAnnual.t_x.fValue;
                        // The annual amount comes from the kernel's annual value, not from the
                        // monthly sums. Like every term below, it is scaled by normArea to a value
                        // per square metre.
                        zone.ThermalDemand.HeatingDemandPerYear.Amount = zbz.P2Results.Q_h_b_a.fValue * normArea;


                        // All summed terms are normalised only here, after the loop, so the loop
                        // itself must work on absolute values.
                        zone.ThermalDemand.HeatingDemandPerYear.TransmissionSinks = zone.ThermalDemand.HeatingDemandPerYear.TransmissionSinks * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.VentilationSinks = zone.ThermalDemand.HeatingDemandPerYear.VentilationSinks * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.OtherSinks = zone.ThermalDemand.HeatingDemandPerYear.OtherSinks * normArea;

                        zone.ThermalDemand.HeatingDemandPerYear.SolarSources = zone.ThermalDemand.HeatingDemandPerYear.SolarSources * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.InternalSources = zone.ThermalDemand.HeatingDemandPerYear.InternalSources * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.OtherSources = zone.ThermalDemand.HeatingDemandPerYear.OtherSources * normArea;

                        zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.DHW = zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.DHW * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Heating = zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Heating * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Lighting = zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Lighting * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Others = zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.Others * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.PersonsAndDevices = zone.ThermalDemand.HeatingDemandPerYear.AllocationToInternalSources.PersonsAndDevices * normArea;

                        zone.ThermalDemand.HeatingDemandPerYear.AmountPerUsagePeriod = zone.ThermalDemand.HeatingDemandPerYear.AmountPerUsagePeriod * normArea;
                        zone.ThermalDemand.HeatingDemandPerYear.AmountPerNonUsagePeriod = zone.ThermalDemand.HeatingDemandPerYear.AmountPerNonUsagePeriod * normArea;

                        // The absolute peak load stays unscaled. Only LoadPerArea is converted, by
                        // multiplying with normArea.
                        zone.ThermalDemand.HeatingDemandPerYear.ThermalLoad.AbsoluteLoad = zbz.P2Results.Qdot_h_max.fQdot_h_max;
                        zone.ThermalDemand.HeatingDemandPerYear.ThermalLoad.LoadPerArea = zbz.P2Results.Qdot_h_max.fQdot_h_max * normArea;
                        // The external utilisation factor is (sinks − demand) / sources. Sinks of
                        // 120, a demand of 40 and sources of 100 give 0.8. Any exception inside
                        // the try is swallowed and the factor keeps its prior value. A negative
                        // result is clamped to 0 below.
                        try
                        {
                            zone.ThermalDemand.HeatingDemandPerYear.ExternalUtilizationFactor =
                                (zone.ThermalDemand.HeatingDemandPerYear.TransmissionSinks +
                                zone.ThermalDemand.HeatingDemandPerYear.VentilationSinks +
                                zone.ThermalDemand.HeatingDemandPerYear.OtherSinks -
                                zone.ThermalDemand.HeatingDemandPerYear.Amount) /
                               (zone.ThermalDemand.HeatingDemandPerYear.SolarSources +
                               zone.ThermalDemand.HeatingDemandPerYear.InternalSources +
                               zone.ThermalDemand.HeatingDemandPerYear.OtherSources);
                        }
                        catch { }

                        if (zone.ThermalDemand.HeatingDemandPerYear.ExternalUtilizationFactor < 0)
                            zone.ThermalDemand.HeatingDemandPerYear.ExternalUtilizationFactor = 0;

                    }

                    // The cooling balance mirrors the heating one. A cooled-only zone gets a new
                    // ThermalDemand. A zone that is heated and cooled adds its cooling parts to
                    // the object built above, so its heating parts survive.
                    if (zbz.ResultsParameterZone.IsCooled)
                    {                        
                        if (!zbz.ResultsParameterZone.IsHeated)
                        {
                            zone.ThermalDemand = new GG18599Supplement3DataModel.ThermalDemandCharacteristics
                            {
                                CoolingDemandPerYear = new GG18599Supplement3DataModel.ThermalDemandQuantities
                                {
                                    AllocationToInternalSources = new GG18599Supplement3DataModel.InternalThermalSources(),
                                    ThermalLoad = new GG18599Supplement3DataModel.ThermalLoad()
                                },
                                CoolingPeriod = new GG18599Supplement3DataModel.KeyBalanceSheetData()
                            };
                        }
                        else
                        {                            
                            zone.ThermalDemand.CoolingDemandPerYear = new GG18599Supplement3DataModel.ThermalDemandQuantities
                            {
                                AllocationToInternalSources = new GG18599Supplement3DataModel.InternalThermalSources(),
                                ThermalLoad = new GG18599Supplement3DataModel.ThermalLoad()
                            };
                            zone.ThermalDemand.CoolingPeriod = new GG18599Supplement3DataModel.KeyBalanceSheetData();
                        }
                        period = 0;
                        temp = 0;
                        air = 0;
                        vol_mech1 = 0;
                        vol_mech2 = 0;
                        // The same accumulators are reset and reused for the annual cooling
                        // balance. Unlike the heating pass, this one sums no internal-source
                        // allocation.
                        netEnergyAnnual = zbz.P2Results.Q_c_b_a;
                        for (int n = 0; n < 12; n++)
                        {
                            period += netEnergyAnnual.t_x[n];
                            if (netEnergyAnnual.t_x[n] > 0.1f)
                            {
                                temp += (netEnergyAnnual[n].Q_b_nutz.ftheta_i * netEnergyAnnual.t_x_nutz[n]) +
                                        (netEnergyAnnual[n].Q_b_we.ftheta_i * netEnergyAnnual.t_x_we[n]);

                                //Wurden mehrere Anlagensysteme für die Lüftung einer Zone bestimmt, 
                                //muss je Berechnungsmonat der maßgebliche Anlagensystem-Validierungsmonat zur Summation der Lüftungswärme, 
                                //die auf die mechanische Lüftung entfällt, berücksichtigt werden.

                                if (zbz.P2Results.H_V_mech_nutz != null)
                                    vol_mech1 = zbz.P2Results.H_V_mech_nutz[n].fn_mech;
                                else vol_mech1 = 0;
                                if (zbz.P2Results.H_V_mech_we != null)
                                    vol_mech2 = zbz.P2Results.H_V_mech_we[n].fn_mech;
                                else vol_mech2 = 0;

                                air += ((netEnergyAnnual[n].Q_b_nutz.H_V.H_V_inf.fn_inf +
                                        netEnergyAnnual[n].Q_b_nutz.H_V.H_V_win.fn_win +
                                        netEnergyAnnual[n].Q_b_nutz.H_V.H_V_z.fn_z_ZUL +
                                        vol_mech1) * netEnergyAnnual.t_x_nutz[n]) +
                                        ((netEnergyAnnual[n].Q_b_we.H_V.H_V_inf.fn_inf +
                                        netEnergyAnnual[n].Q_b_we.H_V.H_V_win.fn_win +
                                        netEnergyAnnual[n].Q_b_we.H_V.H_V_z.fn_z_ZUL +
                                        vol_mech2) * netEnergyAnnual.t_x_we[n]);
                            }

                            zone.ThermalDemand.CoolingDemandPerYear.TransmissionSinks += netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_T.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                         netEnergyAnnual[n].Q_b_we.Q_sink.Q_T.fValue * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.CoolingDemandPerYear.VentilationSinks += netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_V.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                        netEnergyAnnual[n].Q_b_we.Q_sink.Q_V.fValue * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.CoolingDemandPerYear.OtherSinks += (netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_I_sink.fValue +
                                                                                   netEnergyAnnual[n].Q_b_nutz.Q_sink.Q_S.fValue +
                                                                                   netEnergyAnnual[n].Q_b_nutz.Q_sink.fdelta_Q_C_sink) * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                  (netEnergyAnnual[n].Q_b_we.Q_sink.Q_I_sink.fValue +
                                                                                   netEnergyAnnual[n].Q_b_we.Q_sink.Q_S.fValue +
                                                                                   netEnergyAnnual[n].Q_b_we.Q_sink.fdelta_Q_C_sink) * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.CoolingDemandPerYear.SolarSources += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_S.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                    netEnergyAnnual[n].Q_b_we.Q_source.Q_S.fValue * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.CoolingDemandPerYear.InternalSources += netEnergyAnnual[n].Q_b_nutz.Q_source.Q_I_source.fValue * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                       netEnergyAnnual[n].Q_b_we.Q_source.Q_I_source.fValue * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.CoolingDemandPerYear.OtherSources += (netEnergyAnnual[n].Q_b_nutz.Q_source.Q_V.fValue +
                                                                                    netEnergyAnnual[n].Q_b_nutz.Q_source.Q_T.fValue +
                                                                                    netEnergyAnnual[n].Q_b_nutz.fdelta_Q_C_b) * zbz.ResultsParameterZone.d_nutz[n] +
                                                                                   (netEnergyAnnual[n].Q_b_we.Q_source.Q_V.fValue +
                                                                                    netEnergyAnnual[n].Q_b_we.Q_source.Q_T.fValue +
                                                                                    netEnergyAnnual[n].Q_b_we.fdelta_Q_C_b) * zbz.ResultsParameterZone.d_we[n];

                            zone.ThermalDemand.CoolingDemandPerYear.AmountPerUsagePeriod += netEnergyAnnual[n].Q_b_nutz.fValue * zbz.ResultsParameterZone.d_nutz[n];
                            zone.ThermalDemand.CoolingDemandPerYear.AmountPerNonUsagePeriod += netEnergyAnnual[n].Q_b_we.fValue * zbz.ResultsParameterZone.d_we[n];
                        }

                        // Length and means follow the heating rules. For example, 2400 cooling
                        // hours give 100 days, and the means again divide by the annual t_x.fValue
                        // of this balance.
                        zone.ThermalDemand.CoolingPeriod.LenghtOfPeriod = (int)(period / 24f);
                        zone.ThermalDemand.CoolingPeriod.MeanInternalTemperature = temp / netEnergyAnnual.t_x.fValue;
                        zone.ThermalDemand.CoolingPeriod.MeanTotalAirChangeInPeriod = air / netEnergyAnnual.t_x.fValue;
                        zone.ThermalDemand.CoolingDemandPerYear.Amount = zbz.P2Results.Q_c_b_a.fValue * normArea;


                        zone.ThermalDemand.CoolingDemandPerYear.TransmissionSinks = zone.ThermalDemand.CoolingDemandPerYear.TransmissionSinks * normArea;
                        zone.ThermalDemand.CoolingDemandPerYear.VentilationSinks = zone.ThermalDemand.CoolingDemandPerYear.VentilationSinks * normArea;
                        zone.ThermalDemand.CoolingDemandPerYear.OtherSinks = zone.ThermalDemand.CoolingDemandPerYear.OtherSinks * normArea;

                        zone.ThermalDemand.CoolingDemandPerYear.SolarSources = zone.ThermalDemand.CoolingDemandPerYear.SolarSources * normArea;
                        zone.ThermalDemand.CoolingDemandPerYear.InternalSources = zone.ThermalDemand.CoolingDemandPerYear.InternalSources * normArea;
                        zone.ThermalDemand.CoolingDemandPerYear.OtherSources = zone.ThermalDemand.CoolingDemandPerYear.OtherSources * normArea;

                        zone.ThermalDemand.CoolingDemandPerYear.AmountPerUsagePeriod = zone.ThermalDemand.CoolingDemandPerYear.AmountPerUsagePeriod * normArea;
                        zone.ThermalDemand.CoolingDemandPerYear.AmountPerNonUsagePeriod = zone.ThermalDemand.CoolingDemandPerYear.AmountPerNonUsagePeriod * normArea;

                        // Cooling takes its peak load from fQdot_c_max_res, stored as an absolute
                        // value and again per square metre through normArea.
                        zone.ThermalDemand.CoolingDemandPerYear.ThermalLoad.AbsoluteLoad = zbz.P2Results.Qdot_c_max.fQdot_c_max_res;
                        zone.ThermalDemand.CoolingDemandPerYear.ThermalLoad.LoadPerArea = zbz.P2Results.Qdot_c_max.fQdot_c_max_res * normArea;
                        // For cooling, the factor is 1 − demand / sources. A demand of 20 against
                        // sources of 80 gives 0.75. Exceptions are swallowed, and negative results
                        // are clamped to 0.
                        try
                        {
                            zone.ThermalDemand.CoolingDemandPerYear.ExternalUtilizationFactor =
                              1f - (zone.ThermalDemand.CoolingDemandPerYear.Amount /
                              (zone.ThermalDemand.CoolingDemandPerYear.SolarSources +
                              zone.ThermalDemand.CoolingDemandPerYear.InternalSources +
                              zone.ThermalDemand.CoolingDemandPerYear.OtherSources));
                        }
                        catch { }

                        if (zone.ThermalDemand.CoolingDemandPerYear.ExternalUtilizationFactor < 0)
                            zone.ThermalDemand.CoolingDemandPerYear.ExternalUtilizationFactor = 0;
                    }

                    // NetEnergy.Absolute is filled from zbz.NetEnergy by CopyResults. The final,
                    // primary and CO2 containers start empty, and the loop below creates their
                    // blocks on first use for each energy source.
                    zone.EnergyResults = new GG18599Supplement3DataModel.EnergyResults
                    {
                        NetEnergy = new GG18599Supplement3DataModel.EnergyResult()
                        {
                            Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                        },

                        FinalEnergy = new GG18599Supplement3DataModel.EnergyResultFinalEnergy(),
                        PrimaryEnergy = new GG18599Supplement3DataModel.EnergyResultPrimaryEnergyCO2(),
                        CO2 = new GG18599Supplement3DataModel.EnergyResultPrimaryEnergyCO2()
                    };

                    GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers sum = null;
                    GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers sumConv = null;
                    GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers sumCO2 = null;

                    DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource energySource = null;
                    float fPf = 0;
                    float fPfCO2 = 0;
                    this.CopyResults(zone.EnergyResults.NetEnergy.Absolute, zbz.NetEnergy);
                    // Each energy source in the zone's final energy adds to exactly one block,
                    // chosen by its type and category. A source whose ID resolves to no energy
                    // source is skipped.
                    foreach (var finalEnergy in zbz.FinalEnergy.FinalEnergyByEnergySource.Values)
                    {
                        sum = null;
                        sumConv = null;
                        sumCO2 = null;

                        // Both factors start at 1. The source's renewable-only primary factor and
                        // its CO2 factor are used only when final energy is not shown on the lower
                        // calorific value basis and ff_HS_HI exceeds 0.01. Otherwise primary
                        // energy uses factor 1 and CO2 uses factor 0.
                        fPf = 1;
                        fPfCO2 = 1;

                        energySource = ResultsDIN18599.GetEnergySource(finalEnergy.strEnergySourceID);
                        if (energySource == null) continue;
                        if (!zbz.FinalEnergy.bShowFinalEnergyBasedOnLowerCalorficValue &&
                             finalEnergy.ff_HS_HI > 0.01f)
                        {
                            fPf = energySource.GetConversionFactorFromFinalEnergyToPrimaryOnlyRenewable();
                            fPfCO2 = energySource.GetConversionFactorFromFinalEnergyToCO2();
                        }
                        else
                        {
                            fPf = 1f;
                            fPfCO2 = 0f;
                        }

                        switch (finalEnergy.enTypeOfEnergySource)
                        {
                            case DIN18599Enums.P1Enums.TypeOfEnergySource.enEnergyUsed:
                                // Grid electricity goes into the electrical-need block and every
                                // other used source into the other-sources block. The block is
                                // created by the first source of its category; each source adds
                                // its own carrier entry and its values to the block's totals.
                                if (energySource.enCategory == DIN18599Enums.P1Enums.CategoryEnergySource.enumCategoryEnergySource_ElectricityFromGrid)
                                {
                                    zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed ??= new GG18599Supplement3DataModel.EnergyResult();
                                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                                    zone.EnergyResults.CO2.ElectricalEnergyNeed ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                                    sum = zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed.Absolute ??= new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                                    sumConv = zone.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                                    sumCO2 = zone.EnergyResults.CO2.ElectricalEnergyNeed.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                                    // Each block uses the same pair of helpers. The final-energy
                                    // helper gets the carrier list (created on first use), the
                                    // block total and the source, with factor 1. The conversion
                                    // helper gets the primary and CO2 carrier lists and totals
                                    // plus the factors computed above.
                                    energyResult = SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsWithShares(sum.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(), sum, finalEnergy, 1f);
                                    SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsConversion(sumConv.ByEnergyCarrier ??=
                                         new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                         sumConv,
                                         sumCO2.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                         sumCO2,
                                         finalEnergy, fPf, fPfCO2);
                                }
                                else
                                {
                                    zone.EnergyResults.FinalEnergy.OtherEnergySources ??= new GG18599Supplement3DataModel.EnergyResult();
                                    zone.EnergyResults.PrimaryEnergy.OtherEnergySources ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                                    zone.EnergyResults.CO2.OtherEnergySources ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                                    sum = zone.EnergyResults.FinalEnergy.OtherEnergySources.Absolute ??= new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                                    sumConv = zone.EnergyResults.PrimaryEnergy.OtherEnergySources.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                                    sumCO2 = zone.EnergyResults.CO2.OtherEnergySources.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                                    energyResult = SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsWithShares(sum.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(), sum, finalEnergy, 1f);
                                    SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsConversion(sumConv.ByEnergyCarrier ??=
                                         new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                         sumConv,
                                         sumCO2.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                         sumCO2,
                                         finalEnergy, fPf, fPfCO2);

                                }
                                break;
                            // Produced energy is split by whether the source's object ID contains
                            // "Electrical", matched case-sensitively. Such sources go to the
                            // produced-electricity block, and all others go to the
                            // produced-and-used thermal block. Types other than used or produced
                            // are skipped.
                            case DIN18599Enums.P1Enums.TypeOfEnergySource.enEnergyProduced:
                                if (energySource.strObjectID.Contains("Electrical"))
                                {
                                    zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyProduced ??= new GG18599Supplement3DataModel.EnergyResult();
                                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyProduced ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                                    zone.EnergyResults.CO2.ElectricalEnergyProduced ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                                    sum = zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyProduced.Absolute ??= new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                                    sumConv = zone.EnergyResults.PrimaryEnergy.ElectricalEnergyProduced.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                                    sumCO2 = zone.EnergyResults.CO2.ElectricalEnergyProduced.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                                    energyResult = SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsWithShares(sum.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(), sum, finalEnergy, 1f);
                                    SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsConversion(sumConv.ByEnergyCarrier ??=
                                        new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                        sumConv,
                                        sumCO2.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                        sumCO2,
                                        finalEnergy, fPf, fPfCO2);
                                }
                                else
                                {
                                    zone.EnergyResults.FinalEnergy.ProducedAndUsedThermalEnergies ??= new GG18599Supplement3DataModel.EnergyResult();
                                    zone.EnergyResults.PrimaryEnergy.ProducedAndUsedThermalEnergies ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                                    zone.EnergyResults.CO2.ProducedAndUsedThermalEnergies ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                                    sum = zone.EnergyResults.FinalEnergy.ProducedAndUsedThermalEnergies.Absolute ??= new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                                    sumConv = zone.EnergyResults.PrimaryEnergy.ProducedAndUsedThermalEnergies.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                                    sumCO2 = zone.EnergyResults.CO2.ProducedAndUsedThermalEnergies.Absolute ??= new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                                    energyResult = SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsWithShares(sum.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(), sum, finalEnergy, 1f);
                                    SOLRETEC18599supplement3HelperMethods.Map_P1EnergybySource_EnergyOut_To_EnergyResultsConversion(sumConv.ByEnergyCarrier ??=
                                        new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                        sumConv,
                                        sumCO2.ByEnergyCarrier ??= new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),
                                        sumCO2,
                                        finalEnergy, fPf, fPfCO2);
                                }
                                break;
                            default:
                                break;
                        }                        

                    }

                    // The used-produced block is always rebuilt. The need block, the input block
                    // and the primary and CO2 electrical blocks are created only when no source
                    // made them, so the subtractions below never read through a null block.
                    zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyUsedProduced = new GG18599Supplement3DataModel.EnergyResult()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn ??= new GG18599Supplement3DataModel.EnergyResult()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed ??= new GG18599Supplement3DataModel.EnergyResult()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                    };


                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyIn ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyProduced ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };

                    zone.EnergyResults.CO2.ElectricalEnergyIn ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.CO2.ElectricalEnergyNeed ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.CO2.ElectricalEnergyProduced ??= new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };


                    // Nutzung und Eigenerzeugung ermitteln => Diff zwischen Bedarfsendenergie und der Zufuhr
                    zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyUsedProduced.Absolute.Total = zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed.Absolute.Total -
                        (zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn != null ? zone.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn.Absolute.Total : 0);

                    // Primary energy and CO2 take the same need-minus-input difference, both for
                    // their final-energy value and for their converted value. A need of 3000 and
                    // an input of 1800 give 1200.
                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyUsedProduced = new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyUsedProduced.Absolute.FinalEnergy = zone.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed.Absolute.FinalEnergy -
                        (zone.EnergyResults.PrimaryEnergy.ElectricalEnergyIn != null ? zone.EnergyResults.PrimaryEnergy.ElectricalEnergyIn.Absolute.FinalEnergy : 0);
                    zone.EnergyResults.PrimaryEnergy.ElectricalEnergyUsedProduced.Absolute.PrimaryEnergyOrCO2 = zone.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed.Absolute.PrimaryEnergyOrCO2 -
                        (zone.EnergyResults.PrimaryEnergy.ElectricalEnergyIn != null ? zone.EnergyResults.PrimaryEnergy.ElectricalEnergyIn.Absolute.PrimaryEnergyOrCO2 : 0);

                    zone.EnergyResults.CO2.ElectricalEnergyUsedProduced = new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
                    };
                    zone.EnergyResults.CO2.ElectricalEnergyUsedProduced.Absolute.FinalEnergy = zone.EnergyResults.CO2.ElectricalEnergyNeed.Absolute.FinalEnergy -
                        (zone.EnergyResults.CO2.ElectricalEnergyIn != null ? zone.EnergyResults.CO2.ElectricalEnergyIn.Absolute.FinalEnergy : 0);
                    zone.EnergyResults.CO2.ElectricalEnergyUsedProduced.Absolute.PrimaryEnergyOrCO2 = zone.EnergyResults.CO2.ElectricalEnergyNeed.Absolute.PrimaryEnergyOrCO2 -
                        (zone.EnergyResults.CO2.ElectricalEnergyIn != null ? zone.EnergyResults.CO2.ElectricalEnergyIn.Absolute.PrimaryEnergyOrCO2 : 0);




                    // Nine views of the zone's energy follow, each a fresh target filled by one
                    // helper call: without, only and including auxiliary energy. The first three
                    // read the non-renewable final energy, the next three the total final energy,
                    // and the last three zbz.PrimaryEnergy. Every call also receives the zone
                    // name.
                    zone.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalWithoutAux = 
                        new GG18599Supplement3DataModel.EnergyResult() { Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers() };
                    SOLRETEC18599supplement3HelperMethods.Map_P1Energy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name, zone.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalWithoutAux.Absolute,
                                   zbz.FinalEnergy.NonRenewableFinalEnergy);                


                    zone.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalOnlyAux =
                        new GG18599Supplement3DataModel.EnergyResult() { Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers() };
                    SOLRETEC18599supplement3HelperMethods.Map_AuxEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name, zone.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalOnlyAux.Absolute,
                                   zbz.FinalEnergy.NonRenewableFinalEnergy);


                    zone.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalIncludingAux =
                        new GG18599Supplement3DataModel.EnergyResult() { Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers() };
                    SOLRETEC18599supplement3HelperMethods.Map_TotalEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name, zone.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalIncludingAux.Absolute,
                                   zbz.FinalEnergy.NonRenewableFinalEnergy);


                    zone.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalWithoutAux = new GG18599Supplement3DataModel.EnergyResult()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                    };
                    SOLRETEC18599supplement3HelperMethods.Map_P1Energy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name,
                        zone.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalWithoutAux.Absolute, zbz.FinalEnergy.TotalFinalEnergy);


                    zone.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalOnlyAux = new GG18599Supplement3DataModel.EnergyResult()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                    };
                    SOLRETEC18599supplement3HelperMethods.Map_AuxEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name,
                        zone.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalOnlyAux.Absolute, zbz.FinalEnergy.TotalFinalEnergy);


                    zone.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux = new GG18599Supplement3DataModel.EnergyResult()
                    {
                        Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                    };
                    SOLRETEC18599supplement3HelperMethods.Map_TotalEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name,
                        zone.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux.Absolute, zbz.FinalEnergy.TotalFinalEnergy);


                    // The primary-energy views reuse the final-energy result type, but they read
                    // zbz.PrimaryEnergy instead of the final-energy totals.
                    zone.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalWithoutAux =
                        new GG18599Supplement3DataModel.EnergyResult() { Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers() };
                    SOLRETEC18599supplement3HelperMethods.Map_P1Energy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name,
                        zone.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalWithoutAux.Absolute,
                        zbz.PrimaryEnergy);


                    zone.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalOnlyAux =
                        new GG18599Supplement3DataModel.EnergyResult() { Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers() };
                    SOLRETEC18599supplement3HelperMethods.Map_AuxEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name,
                        zone.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalOnlyAux.Absolute,
                        zbz.PrimaryEnergy);


                    zone.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux =
                        new GG18599Supplement3DataModel.EnergyResult() { Absolute = new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers() };
                    SOLRETEC18599supplement3HelperMethods.Map_TotalEnergy_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList(zone.Name,
                        zone.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux.Absolute,
                        zbz.PrimaryEnergy);
                }

            }
           
            // Zones are sorted by name with a stable sort, and Building.Zones is replaced by the
            // sorted list. Index is then renumbered 1, 2, 3 in that order, so zones named C, A and
            // B end up as A=1, B=2 and C=3.
            _building.Zones = zones.OrderBy(e => e.Name).ToList();
            index = 1;
            foreach (var sortedZone in _building.Zones)
            {
                sortedZone.Prefix = GG18599Supplement3DataModel.enumCodePrefix.enumCodePrefix_zone;
                sortedZone.Index = index++;
            }

            // When both a residential and a non-residential conditioned zone were seen, the
            // building is reported as mixed and both single-use flags are cleared. Otherwise at
            // most one single-use flag stays set, and neither is set when no zone was conditioned.
            if (_building.Utilization.TypeOfBuildingUse.Residential && _building.Utilization.TypeOfBuildingUse.NonResidential)
            {
                _building.Utilization.TypeOfBuildingUse.MixedResidentialAndNonResidentialPart = true;
                _building.Utilization.TypeOfBuildingUse.Residential = false;
                _building.Utilization.TypeOfBuildingUse.NonResidential = false;
            }
        }
    }
}
