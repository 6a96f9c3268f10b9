using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P2Enums
    {
        public enum AdjacentTo
        {
            Adjacent_ground,
            Adjacent_unheated_room,
            Adjacent_unheated_zone,
            Ambient,
            Ambient_Air,
            Ambient_Soil,
            AnotherZone,
            BoundariesToAdjacentConditionedHeatingUnits,
            BoundariesToAdjacentNotConditioned_Or_ConditionedNotHeated,
            BoundariesToFootprint_Difference5m,
            BoundariesToForeignCaseVentilation_UnconditionedUnheatedRoomOrConditionedUnheatedRoom,
            BoundariesToOutsideAir,
            DifferentZone,
            EG,
            Exterior,
            ExternalAir,
            Ground,
            HeatedZone,
            Interior_element,
            InternalZone,
            Neither,
            None,
            NotAdjacent,
            NotSpecified,
            OUTSIDEROOM,
            Outdoor_air,
            Outside,
            OutsideAir,
            UNHEATEDINTZONE,
            Unconditioned,
            Undefined,
            Unheated,
            UnheatedSpace,
            VentilatedConstruction,
            adjacent_zone,
            b,
            bathroom,
            bordersOnGround,
            bordersOnOutside,
            bordersOnUnconditionedZone,
            bordersOnZone,
            c,
            d,
            e,
            eAdjacentNotConditioned,
            eGround,
            eOutdoor,
            eUnheatedNotGround,
            eUpperPart,
            eWindows,
            f,
            grond,
            heated_room,
            n_a,
            outdoor_air,
            undefined,
            unheated_room,
            unknown,
            unobstructedTo,
        }

        public enum AirConditioning
        {
            AirConditioningAboveMinimumAirChangeRate,
            AirConditioningBelowMinimumAirChangeRate,
            CentralHeating,
            CentralHeatingAndCentralCooling,
            ClassDetailed,
            ClassExtended,
            ClassSimplified,
            Klimaanlage_mit_Entfeuchtung,
            NoAirConditioning,
            OnlyCooling,
            OnlyHeating,
            Undefined,
            With,
            Without,
            air_conditioning_cooling,
            air_conditioning_heating_and_cooling,
            e_AC_WithOut_Both,
            e_AC_With_Cooling_Only,
            e_AC_With_HeatingAndCooling,
            noMechanicalVentilationOrAC,
            no_air_conditioning,
            None,
            Heating,
        }

        public enum ConstructionElementType
        {
            AussenwandmitGekapseltemMassiv,
            Außenwand_gegenBeheiztenBereichImUnbeheizten,
            Außenwand_gegenUnbeheiztesAngrenzendesGebäude,
            Außenwand_gegenUngekühltesAngrenzendesGebäude,
            BasementCeilingToUnheatedBasement,
            BasementFloorOfHeatedBasement,
            BasementFloorToGround,
            BasementWallOfHeatedBasement,
            BasementWallToGround,
            CeilingToKneeSpace,
            CeilingToUnheatedStairwell,
            Dach_gegenBeheiztenBereichImUnbeheizten,
            Dach_gegenUnbeheiztesAngrenzendesGebaeude,
            Dach_gegenUngekuehltesAngrenzendesGebaeude,
            Erdreich_gegenBeheiztenBereichImUnbeheizten,
            Fenster_gegenBeheiztenBereichImUnbeheizten,
            Fenster_gegenUnbeheiztesAngrenzendesGebaeude,
            FloorOnGround,
            FloorOnGroundOfUnheatedBasement,
            FloorOnGroundWithEdgeInsulation,
            FloorOverCrawlSpace,
            FloorToOutsideAir,
            Geschossdecke_gegenUnbeheizt,
            HeizungKuehlungDecke_gegenUnbeheizt,
            HeizungKuehlungWand_gegenUnbeheizt,
            HeizungKuehlungWandflaeche_gegenUnbeheizt,
            Innentuer_zuUnterwaermeren,
            JakobsstabWand,
            Kellerwand_gegenUnbeheizt,
            KneeWall,
            LowHeatedFloorOnGround,
            Moertelfuge_gegenUnbeheizt,
            NeubauDecke_gegenUnbeheizt,
            NeubauWand_gegenUnbeheizt,
            OuterWall,
            Roof,
            TopFloorCeiling,
            WallToGround,
            WallToLowHeatedArea,
            WallToUnheatedArea,
            WallToUnheatedBasement,
            WallToUnheatedStairwell,
            WallToUnheatedSunspace,
            WindowWall,
            kellerwandGegenErdreich,
            oTypeCeilingAbove2ndHeatedUseArea,
            oTypeCeilingAboveHeatedLivingSpace,
            oTypeCeilingAboveHeatedNonLivingSpace,
            oTypeCeilingAboveHeatedNonLivingSpaceFlat,
            oTypeCeilingToHeatedAttic,
            oTypeFloorAboveNonEnclosedArea,
            oTypeFloorTowards2ndHeatedUseArea,
            oTypeFloorTowardsOuterAir,
            oTypeFloorTowardsUnconditionedZone,
            oTypeRoofFlatUnheated,
            oTypeRoofFlatUnheatedAbove2ndHeatedUseArea,
            oTypeRoofHorizontal,
            oTypeRoofSlopedLargeSlopeToEast,
            oTypeRoofSlopedLargeSlopeToWestToSouth,
            oTypeRoofSlopedLowSlope,
            oTypeRoofWithNonAccessibleRoofSpace,
            oTypeRoofWithNonAccessibleRoofSpaceAbove2ndHeatedUseArea,
            oTypeRoofWithNonAccessibleRoofSpaceFlat,
            oTypeRoofWithNonAccessibleRoofSpaceFlatAbove2ndHeatedUseArea,
            oTypeWallAboveGround,
            oTypeWallAgainstUnheatedOrNotExistingParts,
            oTypeWallToRoomBehindAccessibleRoofSpace,
            oTypeWallTowardsNeighbouringProperty,
            oTypeWindow,
        }

        public static class DIN18599EventSeverity
        {
            public const short CALCULATION = 0;
            public const short HARMFUL = 1;
            public const short PRIOR_WARNING = 2;
        }

        public enum Operating
        {
            Targeted,
            eNotOperating,
            eOperating,
            operating,
        }

        public enum TypeSolarProtection
        {
            AutomaticControl,
        }

        public enum UnconditionedType
        {
            UnconditionedInside,
        }

        public enum UseWhichHeatTransferCoefficient
        {
            DefaultForTypeOfConstructionElement,
            ProofEnEV,
            Values,
        }

        public enum AirTightness
        {
            enumAirTightness_FreeDefinition,
            enumAirTightness_StandardNewTest,
            enumAirTightness_StandardNewTest_NFHG,
            enumAirTightness_StandardNewTest_WK4,
            enumAirTightness_StandardNoTest,
        }

        public enum CalculationModeShadingByBuildings
        {
            DetailedCalculationWithParallelAndOrthogonalProjection,
            FromCalculationStandardValues,
            FromFreeEntry,
            StandardValue,
        }

        public enum ConditioningType
        {
            cooling,
            heating_cooling,
        }

        public static class ConsiderationOfThermalBridges
        {
            public const short CalculatedAs700 = 0;
            public const short DefaultAs180_05 = 1;
            public const short DefaultAs180_10 = 2;
            public const short DefaultAs180_15 = 3;
            public const short DefaultAs180_soundinsulation = 4;
            public const short P0_DataModel_Data_0715 = 5;
            public const short P0_DataModel_Data_0716 = 6;
            public const short P0_DataModel_Data_0717 = 7;
            public const short P0_DataModel_Data_0718 = 8;
            public const short P0_DataModel_Data_0719 = 9;
            public const short P0_DataModel_Data_0720 = 10;
            public const short P0_DataModel_Data_0722 = 11;
            public const short P2_DataModel_Data_0462 = 12;
            public const short enumConsiderationOfThermalBridges_FreeDefinition = 13;
            public const short enumConsiderationOfThermalBridges_OptimizedThermalBridgesWithProof = 14;
            public const short enumConsiderationOfThermalBridges_OptimizedThermalBridgesWithProofAndStandardWithoutProofMix = 15;
            public const short enumConsiderationOfThermalBridges_StandardRatedThermalBridgesFrame20000ft_FreeDeclaration = 16;
            public const short enumConsiderationOfThermalBridges_StandardRatedThermalBridgesFrame20000ft_WithoutProof = 17;
            public const short enumConsiderationOfThermalBridges_StandardThermalBridgesWithoutProof = 18;
            public const short enumConsiderationOfThermalBridges_StandardThermalBridges_FreeDeclaration = 19;
        }

        public enum EnEV09ConstructionElementType
        {
            AW,
            IW,
            KD,
        }

        public enum EnEV09FenestrationSystemType
        {
            FF,
            FL,
        }

        public enum EquipmentType
        {
            no_heat_recovery_equipment,
            rotary_regenerator,
        }

        public enum FensterYpesEnEV
        {
            NoFenestration,
            OtherNotUsedForDimx,
            fenster_einseitig,
            fenster_einseitig_WRG,
            fensterkasten,
            fensterkasten_WRG,
            kegeloberlicht_WRG,
            lichtkuppel_HF,
            oberlicht,
            vorhangfassade_glaslose_verglasung_parallel,
            vorhangfassade_glaslose_verglasung_senkrecht,
        }

        public static class MechanicalVentilationInZone
        {
            public const short ACV = 0;
            public const short Advective = 1;
            public const short Displacement = 2;
            public const short Outlet = 3;
            public const short Supply = 4;
            public const short SupplyAndExhaustAir = 5;
            public const short SupplyAndOutlet = 6;
            public const short onlyExhaustAir = 7;
            public const short onlySupplyAir = 8;
            public const short Comprehensive = 9;
            public const short OnlyExhaust = onlyExhaustAir;
            public const short OnlySupply = onlySupplyAir;
            public const short Partly = 12;
            public const short VSP_VSP = 13;
            public const short WithSupplyAndExhaust = SupplyAndExhaustAir;
        }

        public enum ModeCalculateC_wirk
        {
            ModeCalculateC_wirk_09,
            ModeCalculateC_wirk_13,
            ModeCalculateC_wirk_17,
            ModeCalculateC_wirk_from_Cw,
            enumModeCalculateC_wirk_heavy,
            enumModeCalculateC_wirk_input,
            enumModeCalculateC_wirk_light,
            enumModeCalculateC_wirk_medium,
        }

        public enum ModeThermalBridge
        {
            DIN4507RingmethodePassivhaus,
            EnEVStandardDetails,
            Inherited,
            NegligedThermalBridges,
            NegligedThermalBridgesPlus10perV2009,
            NegligedThermalBridgesPlus15perV2009,
            ON6946Method,
            SelectLinearThermalBridgeDetails,
        }

        public enum OperationModePumps
        {
            demand_based,
        }

        public enum ThermalBridgeMethodChoice
        {
            Detailed_By_Linear_Thermal_Bridges,
            Individual_Calculation,
            Simplified_Detailed,
            Simplified_Existing_Construction,
            Simplified_New_Built,
            Simplified_New_Built_Energy_Efficient,
            Without,
        }

        public enum TypeConstructionElementForFx
        {
            FD,
            FE,
            KD,
            OD,
            WA,
        }

        public enum TypeErrorOrWarning
        {
            P2_Preparation_Warning_0011,
        }

        public static class TypeOfConstructionElement
        {
            public const short LowerCompletion = 0;
            public const short UpperCompletion = 1;
            public const short Wall = 2;
            public const short external_wall = 3;
            public const short external_wall_curtain_wall_or_glass_facade = 4;
            public const short roof = 5;
        }

        public enum eTypeShadingByBuildings
        {
            noShadingByBuildings,
            shadingCalculatedWithAngles,
            shadingDefaultValue,
        }

        public enum eTypeSolarProtection
        {
            externalSolarProtection,
            internalSolarProtection,
            noSolarProtection,
        }

    }
}
