/*
 * Holds the inputs and result objects of one zone of a DIN18599Building and derives its
 * conditioning flags. CheckConditioning fills ResultsParameterZone from the static-system code and
 * ZoneVentilation; CheckIfTemperatureMustBeCalculatedInUncooledZones then reads IsCooled of every
 * zone in Building, so its answer is correct only once CheckConditioning has run for all zones.
 * ResetResultsObjects reads IsVentilated and therefore also belongs after CheckConditioning. IsMFH
 * decides its case from the user profile of BoundaryCondition.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P7Cooling;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0Zone : P0BaseClass
    {
        /// <summary>
        /// This zone's own automation class object; P0ZoneResultsParameter holds a separate one,
        /// and no code shown links the two.
        /// </summary>
        public AutomationClassForZone AutomationClassForZone { get; set; } = new AutomationClassForZone();
        public P10BoundaryCondition BoundaryCondition { get; set; } = new P10BoundaryCondition();
        /// <summary>
        /// Back-reference to the owning building; when it is null,
        /// CheckIfTemperatureMustBeCalculatedInUncooledZones treats the building as having no
        /// cooled zone.
        /// </summary>
        public DIN18599Building Building { get; set; }
        /// <summary>
        /// Recomputes every conditioning flag from the current inputs and overwrites earlier
        /// values, so it can be called again after inputs change. ZoneVentilation and its
        /// MechanicalVentilationForNonResZone must be non-null.
        /// </summary>
        public void CheckConditioning()
        {
            // Static systems: 0 none, 1 heating, 2 cooling, 3 both. Air conditioning of non-residential
            // zones heats or cools by its kind; residential ventilation heats where it carries a share of
            // the heating.
            if (ResultsParameterZone == null)
            {
                // Creates the parameter object on demand, since its setter accepts null.
                ResultsParameterZone = new P0ZoneResultsParameter();
            }
            P0ZoneResultsParameter r = ResultsParameterZone;
            // Codes outside 0 to 3 set neither flag; e.g. 3 sets both, 2 sets only cooling.
            r.IsHeatedByStaticSystem = enumConditioningByStaticSystems == 1 || enumConditioningByStaticSystems == 3;
            r.IsCooledByStaticSystem = enumConditioningByStaticSystems == 2 || enumConditioningByStaticSystems == 3;

            DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning ac = ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning;
            bool acHeating, acCooling, acVentilation;
            // The out flags follow P0ZoneConditioning; e.g. OnlyCooling gives ventilation and
            // cooling but not heating.
            P0ZoneConditioning.ClassifyAirConditioning(ac, out acVentilation, out acHeating, out acCooling);
            // Any residential ventilation domain makes the zone ventilated, even when the
            // non-residential kind is None.
            bool rv = ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones.Count > 0;
            r.IsVentilated = acVentilation || rv;
            // The 0.0001 threshold treats tiny float shares as zero, and either the design or the
            // actual share suffices; e.g. fShareHeatingByRV 0.3 with a design share of 0 counts as
            // heating by the AC system, while a domain with both shares at 0 does not.
            r.IsHeatedByACSystem = acHeating || (rv && (ZoneVentilation.fShareHeatingByRV_design > 0.0001f || ZoneVentilation.fShareHeatingByRV > 0.0001f));
            r.IsCooledByACSystem = acCooling;
            // The combined flags come last, from the four partial ones, so they stay consistent;
            // e.g. static code 1 with OnlyCooling gives IsHeated and IsCooled both true and
            // IsNeitherHeatedNorCooled false.
            r.IsHeated = r.IsHeatedByStaticSystem || r.IsHeatedByACSystem;
            r.IsCooled = r.IsCooledByStaticSystem || r.IsCooledByACSystem;
            r.IsNeitherHeatedNorCooled = !r.IsHeated && !r.IsCooled;
        }

        /// <summary>
        /// With no parameter object the method changes nothing; otherwise the flag becomes true
        /// only for a zone that is not cooled itself in a building where some other zone is cooled.
        /// </summary>
        public void CheckIfTemperatureMustBeCalculatedInUncooledZones()
        {
            // The temperature of a zone that is not cooled is calculated for the cooling case when the
            // building has a cooled zone.
            if (ResultsParameterZone == null)
            {
                return;
            }
            bool anyCooled = false;
            if (Building != null)
            {
                foreach (P0Zone zone in Building.Zones.Values)
                {
                    // A zone whose parameter object is null counts as uncooled.
                    anyCooled = anyCooled || (zone.ResultsParameterZone != null && zone.ResultsParameterZone.IsCooled);
                }
            }
            ResultsParameterZone.IsConsideredForCalculationUncooledZones = !ResultsParameterZone.IsCooled && anyCooled;
        }

        public IBPHashtable<P0ConstructionElement> ConstructionElements { get; set; } = new IBPHashtable<P0ConstructionElement>();
        public P1FinalEnergy FinalEnergy { get; set; }
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        public InputForEnEV InputForEnEV { get; set; } = new InputForEnEV();
        /// <summary>
        /// Returns false for any profile marked non-residential; a missing profile falls through to
        /// the ID test. BoundaryCondition must be non-null.
        /// </summary>
        public bool IsMFH()
        {
            // A residential zone with the profile of an apartment building (multi-family house).
            if (BoundaryCondition.UserProfile != null && BoundaryCondition.UserProfile.bIsNonResidential)
            {
                return false;
            }
            // A null profile ID is replaced, so the search returns false instead of throwing.
            string id = BoundaryCondition.strUserProfileID ?? "";
            // Case-insensitive substring search; e.g. an ID "Wohnen_mfh_2" matches, as does any ID
            // that merely contains those three letters.
            return id.IndexOf("MFH", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public IBPHashtable<P4LightingDomain> LightingDomains { get; set; } = new IBPHashtable<P4LightingDomain>();
        public P1NetEnergy NetEnergy { get; set; }
        public P2ResultsZone P2Results { get; set; } = new P2ResultsZone();
        /// <summary>
        /// Unlike P2Results and P4LightingResults, P3Results through P8ResultsDHW start as null and
        /// are created by ResetResultsObjects, P3Results only for ventilated zones.
        /// </summary>
        public P3ResultsZone P3Results { get; set; }
        public P4Results P4LightingResults { get; set; } = new P4Results();
        public P5ResultsEnergyHeat P5ResultsHeating { get; set; }
        public P7ResultsEnergyAC P7ResultsAC { get; set; }
        public P7ResultsEnergyCold P7ResultsCooling { get; set; }
        public P8ResultsEnergyDHW P8ResultsDHW { get; set; }
        public P1EnergySummary PrimaryEnergy { get; set; }
        /// <summary>
        /// Replaces each result object instead of clearing it, so references held elsewhere keep
        /// the old results. NetEnergy, FinalEnergy, PrimaryEnergy and the EnEV results are left
        /// untouched.
        /// </summary>
        public void ResetResultsObjects()
        {
            // Fresh result objects for a new calculation; the results of ventilation exist only for
            // ventilated zones.
            P2Results = new P2ResultsZone();
            // A null parameter object yields no ventilation results, the same as an unventilated
            // zone.
            P3Results = ResultsParameterZone != null && ResultsParameterZone.IsVentilated ? new P3ResultsZone() : null;
            P4LightingResults = new P4Results();
            P5ResultsHeating = new P5ResultsEnergyHeat();
            P7ResultsAC = new P7ResultsEnergyAC();
            P7ResultsCooling = new P7ResultsEnergyCold();
            P8ResultsDHW = new P8ResultsEnergyDHW();
        }

        public ResultsEnEV07 ResultsEnEV07 { get; set; }
        public ResultsEnEV09Zone ResultsEnEV09 { get; set; } = new ResultsEnEV09Zone();
        /// <summary>
        /// Same type as ResultsEnEV09, but unlike it this starts as null.
        /// </summary>
        public ResultsEnEV09Zone ResultsEnEV13 { get; set; }
        /// <summary>
        /// Created with the zone but replaceable by null; CheckConditioning recreates it, and the
        /// other readers in this class check for null.
        /// </summary>
        public P0ZoneResultsParameter ResultsParameterZone { get; set; } = new P0ZoneResultsParameter();
        public P0ZoneVentilation ZoneVentilation { get; set; } = new P0ZoneVentilation();
        /// <summary>
        /// Named short codes for enumModeThermalBridge; the values do not follow declaration order,
        /// e.g. DIN is 1 and noThermalBridge is 6.
        /// </summary>
        public static class _enumModeThermalBridge
        {
            public const short BW1999 = 3;
            public const short DIN = 1;
            public const short KfW_NEH = 4;
            public const short NoBWRechecked = 2;
            public const short add_point_Calc = 5;
            public const short custom_Bpol_Standard = 0;
            public const short noThermalBridge = 6;
        }

        public bool bConsiderLinearThermalBridgesPerConstructionElementAdditionalToDelta_U_wb { get; set; }
        public bool bCoolingAlsoOutsideOperatingTimes { get; set; }
        public bool bCoolingSwitchedOffWhileNonOperatingTimes { get; set; }
        public bool bCoolingSystemIsDemandDependent { get; set; }
        public bool bHasAdaptiveTemperatureSetback { get; set; }
        public bool bHasNonOperatingTimes { get; set; }
        public bool bHasReheatingInformationLinkToReturnTemperature { get; set; }
        public bool bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled { get; set; }
        // The certificates' name of the zone's thermal-bridge code, enumModeThermalBridge.
        public short enModeThermalBridge { get => enumModeThermalBridge; set => enumModeThermalBridge = value; }
        public short enumCalculateC_wirk { get; set; }
        /// <summary>
        /// An int, unlike the short codes around it; CheckConditioning derives the static-system
        /// flags from it.
        /// </summary>
        public int enumConditioningByStaticSystems { get; set; }
        /// <summary>
        /// Backing store of enModeThermalBridge: both properties read and write this one value, so
        /// setting either to 5 makes both return 5.
        /// </summary>
        public short enumModeThermalBridge { get; set; }
        public short enumOperationModeHeatingNonOperatingTimes { get; set; }
        public short enumOperationModeHeatingOperatingTimes { get; set; }
        public short enumTypeUnconditionedZone { get; set; }
        public float fC_wirk_DIN13768 { get; set; }
        public float fHT_wb_calculated { get; set; }
        public float fdelta_U_wb_calculated { get; set; }
    }
}
