using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class P2Enums
    {
        public enum AdjacentTo
        {
            // The neighbours the calculators tell apart come first; Outside, AnotherZone, Unheated
            // and Neither are the names the consistency check uses for them. The calculators of
            // part 005 name the same neighbours differently; those names share the values below.
            Ambient = 0,
            Outside = Ambient,
            InternalZone = 1,
            AnotherZone = InternalZone,
            Unconditioned = 2,
            Unheated = Unconditioned,
            Ground = 3,
            Undefined = 4,
            Neither = Undefined,
            Adjacent_ground = Ground,
            Adjacent_unheated_room = Unheated,
            Adjacent_unheated_zone = AnotherZone,
            Ambient_Air = 8,
            Ambient_Soil = Ground,
            // The EnEV results' names for the neighbours the consistency check sets.
            BoundariesToAdjacentConditionedHeatingUnits = AnotherZone,
            BoundariesToAdjacentNotConditioned_Or_ConditionedNotHeated = 11,
            BoundariesToFootprint_Difference5m = Ground,
            BoundariesToForeignCaseVentilation_UnconditionedUnheatedRoomOrConditionedUnheatedRoom = Unheated,
            BoundariesToOutsideAir = Outside,
            DifferentZone = 15,
            EG = AnotherZone,
            Exterior = 17,
            ExternalAir = Outside,
            // The GEG results' names, paired as the EnEV results pair theirs: a heated zone, the
            // outside air, and the unheated room whose walls count in full, its roofs by half.
            HeatedZone = AnotherZone,
            Interior_element = AnotherZone,
            None = Neither,
            NotAdjacent = Neither,
            NotSpecified = Neither,
            OUTSIDEROOM = Outside,
            Outdoor_air = Outside,
            OutsideAir = Outside,
            UNHEATEDINTZONE = Unheated,
            UnheatedSpace = 28,
            VentilatedConstruction = Unheated,
            adjacent_zone = Unheated,
            b = Ground,
            bathroom = Neither,
            // the 2018 transmission's names of the cases b to e that the 2018 consistency check sets
            bordersOnGround = Ground,
            bordersOnOutside = Ambient,
            bordersOnUnconditionedZone = Unconditioned,
            bordersOnZone = InternalZone,
            c = InternalZone,
            d = Unconditioned,
            e = Ambient,
            eAdjacentNotConditioned = Unheated,
            eGround = Ground,
            eOutdoor = Outside,
            eUnheatedNotGround = 43,
            eUpperPart = 44,
            eWindows = 45,
            f = Undefined,
            grond = Ground,
            heated_room = AnotherZone,
            n_a = Neither,
            outdoor_air = Outside,
            undefined = Neither,
            unheated_room = Unheated,
            unknown = 53,
            unobstructedTo = 54,
            // The 2018 consistency check names the input cases after resource IDs, and the heat
            // exchange cases b to f after DIN V 18599-2 (b ground, c heated zone, d unconditioned
            // zone, e outside air, f no exchange).
            P0_DataModel_Data_0041 = InternalZone,
            P0_DataModel_Data_0053 = Ambient,
            P0_DataModel_Data_0054 = Ground,
            g = Undefined,
        }

        /// <summary>
        /// Air conditioning of a zone, in ascending order of conditioning (units keep the highest
        /// level of their zones); Undefined, the default, is a zone without air conditioning.
        /// </summary>
        public enum AirConditioning
        {
            // Conditioning of a zone by an air system, in rising order (a unit keeps the highest
            // level of its zones). The parts name each level differently; those names share the
            // value of the level. A zone without any setting has no air system.
            Undefined = 0,
            None = Undefined,
            NoAirConditioning = Undefined,
            no_air_conditioning = Undefined,
            noMechanicalVentilationOrAC = Undefined,
            // mechanical ventilation without heating or cooling of the air
            Without = 1,
            e_AC_WithOut_Both = Without,
            AirConditioningBelowMinimumAirChangeRate = Without,
            // the air is heated only
            OnlyHeating = 2,
            Heating = OnlyHeating,
            CentralHeating = OnlyHeating,
            // the air is cooled only
            OnlyCooling = 3,
            air_conditioning_cooling = OnlyCooling,
            e_AC_With_Cooling_Only = OnlyCooling,
            // the air is heated and cooled
            With = 4,
            AirConditioningAboveMinimumAirChangeRate = With,
            CentralHeatingAndCentralCooling = With,
            air_conditioning_heating_and_cooling = With,
            e_AC_With_HeatingAndCooling = With,
            Klimaanlage_mit_Entfeuchtung = With,
            // calculation methods of the supply air temperature (P3)
            ClassSimplified = 5,
            ClassExtended = 6,
            ClassDetailed = 7,
        }

        public enum ConstructionElementType
        {
            // The element type of Fx (Fx.enumConstructionElementType), the rows of the Fx table:
            // the oType values carry the numbers the calculators read (0 wall above ground,
            // 1 window, 2, 3 and 23 walls, 5 to 7 sloped roofs, 21 horizontal roof); the other
            // types follow from 24.
            AussenwandmitGekapseltemMassiv = 24,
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
            oTypeCeilingAbove2ndHeatedUseArea = 20,
            oTypeCeilingAboveHeatedLivingSpace = 14,
            oTypeCeilingAboveHeatedNonLivingSpace = 15,
            oTypeCeilingAboveHeatedNonLivingSpaceFlat = 16,
            oTypeCeilingToHeatedAttic = 17,
            oTypeFloorAboveNonEnclosedArea = 19,
            oTypeFloorTowards2ndHeatedUseArea = 22,
            oTypeFloorTowardsOuterAir = 18,
            oTypeFloorTowardsUnconditionedZone = 4,
            oTypeRoofFlatUnheated = 8,
            oTypeRoofFlatUnheatedAbove2ndHeatedUseArea = 9,
            oTypeRoofHorizontal = 21,
            oTypeRoofSlopedLargeSlopeToEast = 6,
            oTypeRoofSlopedLargeSlopeToWestToSouth = 7,
            oTypeRoofSlopedLowSlope = 5,
            oTypeRoofWithNonAccessibleRoofSpace = 10,
            oTypeRoofWithNonAccessibleRoofSpaceAbove2ndHeatedUseArea = 12,
            oTypeRoofWithNonAccessibleRoofSpaceFlat = 11,
            oTypeRoofWithNonAccessibleRoofSpaceFlatAbove2ndHeatedUseArea = 13,
            oTypeWallAboveGround = 0,
            oTypeWallAgainstUnheatedOrNotExistingParts = 3,
            oTypeWallToRoomBehindAccessibleRoofSpace = 23,
            oTypeWallTowardsNeighbouringProperty = 2,
            oTypeWindow = 1,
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

        /// <summary>
        /// Solar protection of a window (P0FenestrationSystem.enumTypeSolarProtection), with the
        /// codes of eTypeSolarProtection; automatic control only for non-residential zones.
        /// </summary>
        public enum TypeSolarProtection
        {
            noSolarProtection = 0,
            externalSolarProtection = 1,
            internalSolarProtection = 2,
            AutomaticControl = 3,
        }

        public enum UnconditionedType
        {
            UnconditionedInside,
        }

        public enum UseWhichHeatTransferCoefficient
        {
            // Numbered as the reference building sets them: 2 takes the reference values of EnEV.
            Values = 0,
            DefaultForTypeOfConstructionElement = 1,
            ProofEnEV = 2,
            // The 2018 consistency check's names for the same choices.
            UWertBaukonstruktio = Values,
            UWertDirekteingabe = DefaultForTypeOfConstructionElement,
            AutomatischYNachEnEV = ProofEnEV,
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

        /// <summary>
        /// Conditioning of a zone by static systems, as P0Zone.enumConditioningByStaticSystems.
        /// </summary>
        public enum ConditioningType
        {
            cooling = 2,
            heating_cooling = 3,
        }

        public static class ConsiderationOfThermalBridges
        {
            // The BEG confirmation's names of the zone's thermal-bridge codes (ModeThermalBridge).
            public const short CalculatedAs700 = (short)ModeThermalBridge.ON6946Method;
            public const short DefaultAs180_05 = (short)ModeThermalBridge.EnEVStandardDetails;
            public const short DefaultAs180_10 = (short)ModeThermalBridge.NegligedThermalBridgesPlus10perV2009;
            public const short DefaultAs180_15 = (short)ModeThermalBridge.NegligedThermalBridgesPlus15perV2009;
            public const short DefaultAs180_soundinsulation = (short)ModeThermalBridge.DIN4507RingmethodePassivhaus;
            // The 2018 check's names for the zone's thermal-bridge codes (P0Zone.enumModeThermalBridge,
            // ModeThermalBridge): none, 0.10, 0.15, 0.05, 0.03 W/(m²K), calculated ΔU_WB, H_T,WB
            // of the linear details; 0462 (also 0.10) has no code of its own.
            public const short P0_DataModel_Data_0715 = (short)ModeThermalBridge.NegligedThermalBridges;
            public const short P0_DataModel_Data_0716 = (short)ModeThermalBridge.NegligedThermalBridgesPlus10perV2009;
            public const short P0_DataModel_Data_0717 = (short)ModeThermalBridge.NegligedThermalBridgesPlus15perV2009;
            public const short P0_DataModel_Data_0718 = (short)ModeThermalBridge.EnEVStandardDetails;
            public const short P0_DataModel_Data_0719 = (short)ModeThermalBridge.ON6946Method;
            public const short P0_DataModel_Data_0720 = (short)ModeThermalBridge.SelectLinearThermalBridgeDetails;
            public const short P0_DataModel_Data_0722 = (short)ModeThermalBridge.DIN4507RingmethodePassivhaus;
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
            // The codes of P0FenestrationSystem.enumEnEV09FenestrationSystemType as the EnEV results
            // group them: 1-2 curtain walls, 3-5 rooflights, 6-9 windows (6 the normal window),
            // 0 (no type) and 10 (no fenestration) not counted.
            NoFenestration = 10,
            OtherNotUsedForDimx = 0,
            fenster_einseitig = 6,
            fenster_einseitig_WRG = 7,
            fensterkasten = 8,
            fensterkasten_WRG = 9,
            kegeloberlicht_WRG = 5,
            lichtkuppel_HF = 4,
            oberlicht = 3,
            vorhangfassade_glaslose_verglasung_parallel = 1,
            vorhangfassade_glaslose_verglasung_senkrecht = 2,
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
            // The zones' codes (as the certificates read them: 0 none, 0.10, 0.15, 0.05, 0.03 W/(m²K),
            // calculated); an element with 6 takes its zone's, as the reference building sets it.
            NegligedThermalBridges = 0,
            NegligedThermalBridgesPlus10perV2009 = 1,
            NegligedThermalBridgesPlus15perV2009 = 2,
            EnEVStandardDetails = 3,
            DIN4507RingmethodePassivhaus = 4,
            ON6946Method = 5,
            Inherited = 6,
            SelectLinearThermalBridgeDetails = 7,
        }

        public enum OperationModePumps
        {
            demand_based,
        }

        public enum ThermalBridgeMethodChoice
        {
            Detailed_By_Linear_Thermal_Bridges = 6,
            Individual_Calculation = 5,
            Simplified_Detailed = 1,
            Simplified_Existing_Construction = 2,
            Simplified_New_Built = 3,
            Simplified_New_Built_Energy_Efficient = 4,
            Without = 0,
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
            // The element types of Fx (ConstructionElementType) that count in full toward
            // unheated rooms, as the EnEV and GEG results read them: 2, 3 and 23.
            public const short external_wall = (short)ConstructionElementType.oTypeWallAgainstUnheatedOrNotExistingParts;
            public const short external_wall_curtain_wall_or_glass_facade = (short)ConstructionElementType.oTypeWallTowardsNeighbouringProperty;
            public const short roof = (short)ConstructionElementType.oTypeWallToRoomBehindAccessibleRoofSpace;
        }

        public enum eTypeShadingByBuildings
        {
            noShadingByBuildings,
            shadingCalculatedWithAngles,
            shadingDefaultValue,
        }

        public enum eTypeSolarProtection
        {
            noSolarProtection = TypeSolarProtection.noSolarProtection,
            externalSolarProtection = TypeSolarProtection.externalSolarProtection,
            internalSolarProtection = TypeSolarProtection.internalSolarProtection,
        }

    }
}
