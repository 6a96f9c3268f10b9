/*
 * Models a construction element lying between the zones named by strAdjacentZoneID1 and
 * strAdjacentZoneID2. It holds the element's fenestration systems, thermal bridges, ground
 * heat-transfer data and result objects. The GetResults methods choose a side by comparing a zone
 * ID with the two adjacent IDs, create that side's result object on first request and cache it.
 * GetAdjacentZone finds the other side through Building, which is not serialized and must be set
 * before the call. Most en properties are typed views over stored short or int codes.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P2HeatingCooling;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ConstructionElement : P0BaseClass
    {
        /// <summary>
        /// Compares the stored short enumAdjacentTo, not enAdjacentTo.
        /// </summary>
        public bool ConsiderIncludedFenestrationSystemsForDaylightCalculation(object pStrObjectID)
        {
            // The windows of an element bring daylight into the zone when the element faces the outside.
            return enumAdjacentTo == (short)P2Enums.AdjacentTo.Outside;
        }

        public P2Construction Construction { get; set; }
        public DIN13370Ground DIN13370Ground { get; set; } = new DIN13370Ground();
        public IBPArrayList<P0FenestrationSystem> FenestrationSystems { get; set; } = new IBPArrayList<P0FenestrationSystem>();
        public Fx Fx { get; set; } = new Fx();
        /// <summary>
        /// A zone ID equal to strAdjacentZoneID1 yields zone 2; any other ID yields zone 1. For
        /// example, with sides Z1 and Z2, asking for Z1 gives Z2, while asking for Z3 gives Z1. The
        /// method returns null when Building is unset or the chosen ID is null or empty.
        /// </summary>
        public P0Zone GetAdjacentZone(string pStrObjectID)
        {
            // The zone on the other side of the element from the given zone, or null.
            string lOther = pStrObjectID == strAdjacentZoneID1 ? strAdjacentZoneID2 : strAdjacentZoneID1;
            return Building == null || string.IsNullOrEmpty(lOther) ? null : Building.GetZone(lOther);
        }

        /// <summary>
        /// Returns HeatTransferToGroundProperty itself, never the _ReferenceBuilding variant.
        /// </summary>
        public P2HeatTransmissionCoefficientDIN13370 GetHeatTransferToGround()
        {
            return HeatTransferToGroundProperty;
        }

        /// <summary>
        /// The element's results for the zone with the given ID: the second adjacent zone's when
        /// the ID is that zone's, else the first one's.
        /// </summary>
        public P2ResultsTransmissionAndSolar GetResultsForCe(string pStrObjectID)
        {
            // The results of the side of the element that faces the given zone.
            if (pStrObjectID != null && pStrObjectID == strAdjacentZoneID2 && pStrObjectID != strAdjacentZoneID1)
            {
                // Side 2 is chosen only when the ID equals strAdjacentZoneID2 and differs from
                // strAdjacentZoneID1. A null ID, or two equal IDs, selects side 1. strZoneID is
                // copied when the object is created, so later changes to the zone IDs do not reach
                // a cached result.
                return ResultsCe_Zone2 ?? (ResultsCe_Zone2 = new P2ResultsTransmissionAndSolar { strZoneID = strAdjacentZoneID2 });
            }
            // Any other ID falls through to side 1, including one that matches neither zone.
            return ResultsCe_Zone1 ?? (ResultsCe_Zone1 = new P2ResultsTransmissionAndSolar { strZoneID = strAdjacentZoneID1 });
        }

        /// <summary>
        /// Uses the same side choice and lazy creation as GetResultsForCe, but caches in the
        /// separate ResultsCeFs properties.
        /// </summary>
        public P2ResultsTransmissionAndSolar GetResultsForCeAndFs(string pStrObjectID)
        {
            if (pStrObjectID != null && pStrObjectID == strAdjacentZoneID2 && pStrObjectID != strAdjacentZoneID1)
            {
                return ResultsCeFs_Zone2 ?? (ResultsCeFs_Zone2 = new P2ResultsTransmissionAndSolar { strZoneID = strAdjacentZoneID2 });
            }
            return ResultsCeFs_Zone1 ?? (ResultsCeFs_Zone1 = new P2ResultsTransmissionAndSolar { strZoneID = strAdjacentZoneID1 });
        }

        public P2HeatTransmissionCoefficientDIN13370 HeatTransferToGroundProperty { get; set; } = new P2HeatTransmissionCoefficientDIN13370();
        public P2HeatTransmissionCoefficientDIN13370 HeatTransferToGroundProperty_ReferenceBuilding { get; set; } = new P2HeatTransmissionCoefficientDIN13370();
        public IBPArrayList<P2LinearThermalBridge> LinearThermalBridges { get; set; } = new IBPArrayList<P2LinearThermalBridge>();
        /// <summary>
        /// These result properties start null and are filled by the GetResults methods. Setting one
        /// to null makes the next call create a new object.
        /// </summary>
        public P2ResultsTransmissionAndSolar ResultsCeFs_Zone1 { get; set; }
        public P2ResultsTransmissionAndSolar ResultsCeFs_Zone2 { get; set; }
        public P2ResultsTransmissionAndSolar ResultsCe_Zone1 { get; set; }
        public P2ResultsTransmissionAndSolar ResultsCe_Zone2 { get; set; }
        public P2ResultsParameterConstructionElement ResultsParameter { get; set; }
        public TransparentThermalInsulation TransparentThermalInsulation { get; set; } = new TransparentThermalInsulation();
        public enum _enumConstructionElementType
        {
            Opaque,
            Transparent,
        }

        public bool bConsiderExternalDoorsOrGateAsRoofLightForBEG { get; set; }
        public bool bExcludeThisForHeatTransferringAreaForHeatBridges { get; set; }
        public bool bUseSolarAbsorptionCoefficientForDarkPaintedRoofsForEnEV { get; set; }
        /// <summary>
        /// Unlike the other en properties, this one has its own storage. It is not tied to
        /// enumAdjacentTo, which ConsiderIncludedFenestrationSystemsForDaylightCalculation reads.
        /// </summary>
        public DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo enAdjacentTo { get; set; }
        public EnEVEnums.EnEV09ConstructionElementType enEnEV09ConstructionElementType { get => (EnEVEnums.EnEV09ConstructionElementType)enumEnEV09ConstructionElementType; set => enumEnEV09ConstructionElementType = (short)value; }
        /// <summary>
        /// enIncline is stored as an int, while the other typed codes are stored as shorts.
        /// </summary>
        public DIN18599Enumerations.P0Enums.Inclines enIncline { get => (DIN18599Enumerations.P0Enums.Inclines)enumIncline; set => enumIncline = (int)value; }
        public DIN18599Enumerations.P0Enums.Orientations enOrientation { get => (DIN18599Enumerations.P0Enums.Orientations)enumOrientation; set => enumOrientation = (short)value; }
        public short enumAdjacentTo { get; set; }
        public short enumEnEV09ConstructionElementType { get; set; }
        public int enumIncline { get; set; }
        public short enumModeThermalBridge { get; set; }
        public short enumOptionalOrientationOfFenestrationSystemsForCalculationAccordingPart4 { get; set; }
        public short enumOrientation { get; set; }
        public short enumTypeOfConstructionElement { get; set; }
        public int enumUseWhichHeatTransferCoefficient { get; set; }
        public float fA { get; set; }
        public float fIncline { get; set; }
        public float fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m { get; set; }
        public float fUValueForUMean_CEsToGround { get; set; }
        public float fU_design { get; set; }
        public float falpha { get; set; }
        public float fdelta_U_wb_calculated { get; set; }
        public float fepsilon { get; set; }
        /// <summary>
        /// GetAdjacentZone and both GetResults methods match these IDs by exact, case-sensitive
        /// string equality.
        /// </summary>
        public string strAdjacentZoneID1 { get; set; }
        public string strAdjacentZoneID2 { get; set; }

        /// <summary>
        /// The building the element belongs to (set by the kernel before a calculation); not part
        /// of a stored or copied element.
        /// </summary>
        [field: NonSerialized]
        public DIN18599Building Building { get; set; }
    }
}
