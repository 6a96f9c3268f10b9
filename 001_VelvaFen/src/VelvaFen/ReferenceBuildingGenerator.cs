/*
 * Replaces the heating, hot-water and residential ventilation systems of a building model with a
 * fixed set of reference systems. The reference set is an oil boiler, a solar-assisted central
 * hot-water store, electric decentral hot water, decentral gas hall heaters and a ventilation
 * unit, each joined to zones through new circuits and emissions. CreateReferenceBuilding drives
 * the work. The cooling builder scans the zones, then AnalyzeBuildingZones reads the
 * still-untouched units and circuits into flags, areas, average hall heights and emission lists.
 * ClearExistingUnits then removes the old systems, and the Add* methods rebuild the
 * non-residential and residential parts from those fields. Units and circuits find each other only
 * through fixed string IDs, so the call order and the IDs must stay in step.
 */
using System.Collections.Generic;
using BeldeRen;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P10BoundaryConditions;
using System.Runtime.InteropServices;
using HdDistributionType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HdDistributionType;
using HeatingDHW = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW;

namespace VelvaFen
{
    /// <summary>
    /// An instance holds state that passes from AnalyzeBuildingZones to the Add* and Set* methods.
    /// CreateReferenceBuilding runs the whole sequence, and the builder methods only give correct
    /// results after it has set originalBuilding and the cooling builder and the analysis has
    /// filled the fields.
    /// </summary>
    [ComVisible(false)]
    class ReferenceBuildingGenerator
    {
        /// <summary>
        /// Only SetDistributionDefaults reads this, to copy the building group and heating network
        /// type from the first heat distribution it finds. It is null until CreateReferenceBuilding
        /// sets it.
        /// </summary>
        private DIN18599Building originalBuilding;
        /// <summary>
        /// Only its theEvents member is used, in CheckSupplyGeometry. When theEvents is null,
        /// missing supply geometry raises no error.
        /// </summary>
        internal AdditionalInterfaces ExtraInterfaces;
        /// <summary>
        /// The constructor replaces this initial instance with the one passed in. The distribution
        /// calculator it carries gives the standard pipe lengths and maximum pump lengths used in
        /// SetPipeDefaults and SetPumpComponentDefaults.
        /// </summary>
        internal CalculatorsInterfaces Calculators = new CalculatorsInterfaces();
        private bool heatingUnitNeeded;              //heat generation unit for reference building
        private bool airHeatingNeeded;               //Umluftheizung für Referenzgebäude
        private bool decentralHallHeatingNeeded;     //heizung dezentral hall
        private bool dhwUnitNeeded;                  //dhw generation unit for reference building ninres
        private bool centralDhwUsed;                 //central dhw for ref building
        private bool decentralDhwUsed;               //decentral dhw for ref building
        /// <summary>
        /// AnalyzeBuildingZones sums fA_NGF over central DHW circuits that serve at least one
        /// non-residential zone and caps the sum at nonResidentialDhwArea. AddDhwUnit passes the
        /// result as the area for the non-residential storage and solar setters.
        /// </summary>
        private float centralDhwArea;                //dhw aufteilung ninres liegenschaft auf zentral und dezentral in ref gebäude
        private float nonResidentialDhwArea;         //kontrolle ob aufteilung funktioniert hat
        /// <summary>
        /// During AnalyzeBuildingZones this holds a running sum of heights and is then divided by
        /// the entry count. SetHallWarmAirDefaults uses the average as the room height of the hall
        /// emission type.
        /// </summary>
        private float hallHeightUpTo10m;             //mittlere höhe der heizkreiszonen im heizkreis für raumhöhen >4m und <= 10m bei mehreren zonen im heizkreis
        private float hallHeightAbove10m;            //mittlere höhe der heizkreiszonen im heizkreis für raumhöhen > 10m bei mehreren zonen im heizkreis
        private bool residentialHeatingUnitNeeded;   //heizung generation unit für wohnnutzung
        private bool residentialDhwUnitNeeded;       //dhw generation unit für wohnnutzung
        private float residentialDhwArea;
        private bool smallResidentialArea;           // fläche für wohnnutzung prüfung dhw <= 500 m²
        public P10StandardUserProfileIDs UserProfileIds = new P10StandardUserProfileIDs();
        #region ids
        /// <summary>
        /// These IDs link units to circuits through UnitCircuitInterrelation, and the residential
        /// variants append "_Res". A generator ID is also referenced by value: the combined DHW
        /// generator points at heatGeneratorId plus suffix, so renaming one use means renaming all
        /// uses.
        /// </summary>
        private string heatUnitId = "EnEV_HeatUnit";
        private string decentralHallUnitId = "EnEV_HeatUnitDecentralHall";
        private string heatGeneratorId = "EnEV_HeatUnit_Generator";
        private string centralDhwUnitId = "EnEV_DHWUnit_Central";
        private string decentralDhwUnitId = "EnEV_DHWUnit_Decentral";
        private string heatWaterCircuitId = "EnEV_HeatWaterCircuit";
        private string decentralHallCircuitId = "EnEV_HeatWaterCircuitDecentralHall";
        private string rvSystemUnitId = "EnEV_RVSystemUnit";
        #endregion
        /// <summary>
        /// Each list holds clones of existing water-circuit emissions that serve heated
        /// non-residential zones with static heating up to 4 m high, split by whether the emission
        /// type is air heating. AddHeatingCircuit turns each entry into one reference emission that
        /// keeps its zone link and contribution.
        /// </summary>
        private IBPArrayList radiatorEmissions = new IBPArrayList();
        private IBPArrayList airEmissions = new IBPArrayList();
        /// <summary>
        /// These lists hold entries for non-residential zones higher than 4 m, split at 10 m.
        /// AddDecentralHallCircuit links each entry's zone with contribution 1, and
        /// RemoveDuplicateEmissions first reduces them to one entry per zone.
        /// </summary>
        private IBPArrayList hallEmissionsUpTo10m = new IBPArrayList();
        private IBPArrayList hallEmissionsAbove10m = new IBPArrayList();
        /// <summary>
        /// A new one is made in each CreateReferenceBuilding call and stays null until then.
        /// HasNonResidentialZones and HasResidentialZones choose which half of the build runs.
        /// HasAirConditioning decides whether AC heat-water circuits survive clearing and which
        /// supply and return temperatures the boiler and circuit get.
        /// </summary>
        private ReferenceCoolingBuilder coolingBuilder;


        /// <summary>
        /// Stores the calculator and event interfaces. No model work happens until
        /// CreateReferenceBuilding is called.
        /// </summary>
        public ReferenceBuildingGenerator(CalculatorsInterfaces calculators, AdditionalInterfaces extraInterfaces)
        {
            this.Calculators = calculators;
            this.ExtraInterfaces = extraInterfaces;
        }

        /// <summary>
        /// The first building is changed in place; the second is only read for distribution
        /// settings. The sequence is: scan the zones, analyse, clear the old systems, then build
        /// the non-residential part and the residential part in turn. A mixed building gets both,
        /// and the residential IDs carry the "_Res" suffix so they do not collide with the
        /// non-residential ones.
        /// </summary>
        internal void CreateReferenceBuilding(DIN18599Building building, DIN18599Building originalBuilding)
        {
            this.originalBuilding = originalBuilding;

            this.coolingBuilder = new ReferenceCoolingBuilder();
            // The zone scan must come first because its flags decide every branch below.
            // DetermineReferenceSystems only runs when non-residential zones exist.
            this.coolingBuilder.ScanZones(building);
            if (this.coolingBuilder.HasNonResidentialZones)
            {
                this.coolingBuilder.DetermineReferenceSystems(building);
            }

            // Analysis must come before clearing. It reads the existing heat-water emissions, DHW
            // circuits and unit counts, and ClearExistingUnits deletes most of these.
            this.AnalyzeBuildingZones(building);
            this.ClearExistingUnits(building);
            if (this.coolingBuilder.HasNonResidentialZones)
            {
                // The heating unit is created before the DHW unit because the combined DHW
                // generator names heatGeneratorId by value. Units come before circuits because
                // each circuit adds a relation to its unit's fixed ID.
                this.AddHeatingUnit(building, true);
                this.AddDecentralHallHeatingUnit(building, true);
                this.AddDhwUnit(building, true);
                this.AddHeatingCircuit(building, true);
                this.AddDecentralHallCircuit(building, true);
                // This relates each retained AC heat-water circuit to heatUnitId, which the
                // AddHeatingUnit call above creates when non-residential heating or air heating is
                // needed.
                this.AddHeatWaterForACCircuits(building);
                this.AddDhwCircuits(building, true);
            }

            if (this.coolingBuilder.HasResidentialZones)
            {
                this.AddHeatingUnit(building, false);
                this.AddDhwUnit(building, false);
                this.AddHeatingCircuit(building, false);
                this.AddDhwCircuits(building, false);
                // Ventilation is built only for the residential part: one unit, then one circuit
                // that relates to it by rvSystemUnitId.
                this.AddRvUnit(building);
                this.AddRvCircuit(building);
            }


        }

        /// <summary>
        /// Reduces the hall lists to one entry per zone, keeping the first match. The found flag is
        /// not reset between the two lists, so a zone that already has an entry up to 10 m loses
        /// every entry it has in the above-10-m list. For example, a zone with entries A and B up
        /// to 10 m and C above 10 m keeps only A.
        /// </summary>
        internal void RemoveDuplicateEmissions(DIN18599Building building)
        {
            // One scratch list is reused for every zone and is cleared at the start of each zone's
            // pass.
            IBPArrayList sEmission = new IBPArrayList();
            foreach (P0Zone zValue in building.Zones.Values)
            {
                bool found = false;
                sEmission.Clear();
                // Matches entries by their zone link against the zone ID. The first match is kept
                // and later ones are collected.
                foreach (P5HeatEmissionComponent e in hallEmissionsUpTo10m)
                {
                    if (e.strIDLink == zValue.strObjectID)
                    {
                        if (!found)
                        {
                            found = true;
                        }
                        else
                        {
                            sEmission.Add(e);
                        }
                    }
                }
                // Removal runs after the loop because removing from the list while iterating over
                // it would break the enumeration.
                foreach (P5HeatEmissionComponent e in sEmission)
                {
                    this.hallEmissionsUpTo10m.Remove(e);
                }

                // found still carries the result of the previous list for the same zone. So here
                // only the first match counts when the zone had no earlier entry.
                foreach (P5HeatEmissionComponent e in hallEmissionsAbove10m)
                {
                    if (e.strIDLink == zValue.strObjectID)
                    {
                        if (!found)
                        {
                            found = true;
                        }
                        else
                        {
                            sEmission.Add(e);
                        }
                    }
                }
                foreach (P5HeatEmissionComponent e in sEmission)
                {
                    this.hallEmissionsAbove10m.Remove(e);
                }
            }
        }

        /// <summary>
        /// Reads the still-original systems of the working building into the fields used by the
        /// Add* methods. It sets which generation units are needed, the DHW areas, the residential
        /// area test, the hall height averages and the emission lists, and it writes each DHW
        /// circuit's distribution type. It also checks supply geometry and drops unit flags when
        /// the input had no heating or DHW units.
        /// </summary>
        internal void AnalyzeBuildingZones(DIN18599Building building)
        {
            // Every flag and area is reset first, so a second run on the same instance does not
            // carry over results from an earlier building.
            heatingUnitNeeded = false;
            airHeatingNeeded = false;
            decentralHallHeatingNeeded = false;
            dhwUnitNeeded = false;
            centralDhwUsed = false;
            decentralDhwUsed = false;
            centralDhwArea = 0;
            nonResidentialDhwArea = 0;
            residentialHeatingUnitNeeded = false;
            residentialDhwUnitNeeded = false;
            residentialDhwArea = 0;

            float sFlaecheHeizung = 0f;
            foreach (P0Zone fZone in building.Zones.Values)
            {
                if (fZone.ResultsParameterZone.IsHeated)
                {
                    if (fZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        // A room height below -0.01 means the zone's geometric height fh_G is used
                        // instead. For example, an input of -1 with fh_G 3.2 gives 3.2, which is
                        // at most 4, so the zone needs the central heating unit. A height of 6
                        // instead sets the decentral hall flag. In both cases, AC heating also
                        // sets airHeatingNeeded.
                        if ((fZone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem < -0.01 ? fZone.Geometry.fh_G : fZone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem) <= 4)
                        {
                            heatingUnitNeeded = true;
                            if (fZone.ResultsParameterZone.IsHeatedByACSystem)
                            {
                                airHeatingNeeded = true;
                            }
                        }
                        else
                        {
                            decentralHallHeatingNeeded = true;
                            if (fZone.ResultsParameterZone.IsHeatedByACSystem)
                            {
                                airHeatingNeeded = true;
                            }
                        }
                    }
                    else
                    {
                        if (fZone.ResultsParameterZone.IsHeated)
                        {
                            residentialHeatingUnitNeeded = true;
                        }
                    }
                }
            }

            // Only zones with DHW demand fQ_w_b_d above zero count. Non-residential zones add to
            // nonResidentialDhwArea, and residential zones add to residentialDhwArea and to the
            // area used for the 500 m² test.
            foreach (P0Zone rZone in building.Zones.Values)
            {
                if (rZone.ResultsParameterZone.fQ_w_b_d > 0)
                {
                    if (rZone.ResultsParameterZone.bIsNonResidentialZone)
                    {
                        dhwUnitNeeded = true;
                        nonResidentialDhwArea += rZone.ResultsParameterZone.fA_NGF;
                    }
                    else
                    {
                        residentialDhwUnitNeeded = true;
                        // The size test uses fA_N from ResultsEnEV13, not fA_NGF, so the two
                        // residential sums can differ.
                        sFlaecheHeizung += rZone.ResultsEnEV13.fA_N;
                        residentialDhwArea += rZone.ResultsParameterZone.fA_NGF;
                    }
                }
            }

            // For example, residential zones with fA_N 300 and 150 sum to 450, so the small-area
            // case applies. With no residential DHW zones the sum stays 0 and the result is also
            // true. The flag selects tatFreeE ambience for residential boiler and storage
            // components.
            if (sFlaecheHeizung <= 500)
            {
                smallResidentialArea = true;
            }
            else
            {
                smallResidentialArea = false;
            }


            // The resolved type is written into each circuit's OperatingData. A circuit with no
            // distribution counts as decentral; otherwise the first distribution's type is used.
            // AddDhwCircuits later uses this value to attach the circuit to the central or
            // decentral reference unit.
            foreach (P8DHWCircuit DHWCircuit in building.CircuitDHW.Values)
            {
                if (DHWCircuit.Distributions.Count == 0)
                {
                    DHWCircuit.OperatingData.enumDistributionType = (short)HdDistributionType.hddtDecentral;
                }
                else
                {
                    DHWCircuit.OperatingData.enumDistributionType = (DHWCircuit.Distributions[0] as P8DHWDistribution).enumDistributionType;
                }

                if (DHWCircuit.OperatingData.enumDistributionType == (short)HdDistributionType.hddtCentral)
                {
                    // The break adds a circuit's area once even when several of its emissions
                    // reach non-residential zones. For example, a 200 m² circuit serving two
                    // office zones adds 200, not 400.
                    foreach (P8DHWEmissionComponent dhwEmissionComponent in ((P58Circuit)DHWCircuit).Emissions)
                    {
                        P0Zone emissionHeadZone = building.GetZone(((P58EmissionComponent)dhwEmissionComponent).strIDLink);
                        if (emissionHeadZone.ResultsParameterZone.bIsNonResidentialZone)
                        {
                            centralDhwArea += DHWCircuit.OperatingData.fA_NGF;
                            break;
                        }
                    }
                }
            }
            // For example, central circuits summing 900 m² against 600 m² of non-residential DHW
            // zones are capped to 600.
            if (centralDhwArea > nonResidentialDhwArea)
            {
                centralDhwArea = nonResidentialDhwArea;
            }

            // The lists are cleared so that repeated analysis does not add to entries from an
            // earlier run.
            radiatorEmissions.Clear();
            airEmissions.Clear();
            hallEmissionsUpTo10m.Clear();
            hallEmissionsAbove10m.Clear();

            var zoneList = new Dictionary<string, List<float>>();
            foreach (P0Zone sZone in building.Zones.Values)
            {
                if (sZone.ResultsParameterZone.bIsNonResidentialZone && sZone.ResultsParameterZone.IsHeated)
                {
                    zoneList.Add(sZone.strObjectID, new List<float> { 0, 0, 0, 0 });
                }
            }

            int c = 0;
            int ce = 0;
            hallHeightUpTo10m = 0;
            hallHeightAbove10m = 0;
            // Only emissions whose link is a key in the zone collection are considered. For each
            // zone related to such an emission, a clone is stored if the zone is non-residential
            // and heated by a static system.
            foreach (P5HeatWaterCircuit wCircuit in building.CircuitHeatWater.Values)
            {
                foreach (P5HeatEmissionComponent e in ((P58Circuit)wCircuit).Emissions)
                {
                    if (building.Zones.ContainsKey(((P58EmissionComponent)e).strIDLink))
                    {
                        foreach (P0ZoneRelation zE in ((P58EmissionComponent)e).GetRelatedZone())
                        {
                            P0Zone zone2 = building.GetZone(zE.strZoneID);
                            if (zone2.ResultsParameterZone.IsHeatedByStaticSystem && zone2.ResultsParameterZone.bIsNonResidentialZone)
                            {
                                // A clone goes into the lists, so later edits to the list entries
                                // leave the original emission untouched.
                                P5HeatEmissionComponent eNew = e.CloneThis();
                                float height = zone2.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem < -0.01 ? zone2.Geometry.fh_G : zone2.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem;
                                // For example, a 3 m zone goes to the radiator or air list
                                // depending on the emission type, a 7 m zone to the up-to-10-m
                                // list, and a 12 m zone to the above-10-m list. Each hall entry
                                // adds its height to the running sum and one to the counter.
                                if (height <= 4)
                                {
                                    if (((P58EmissionComponent)e).Emission.enumEmissionType == (short)HeatEmissionType.hetAir)
                                    {
                                        airEmissions.Add(eNew); //airheating
                                        zoneList[zone2.strObjectID][1] += ((P58EmissionComponent)eNew).fContribution;
                                    }
                                    else
                                    {
                                        radiatorEmissions.Add(eNew);
                                        zoneList[zone2.strObjectID][0] = ((P58EmissionComponent)eNew).fContribution;
                                    }
                                }
                                else if (height <= 10)
                                {

                                    hallEmissionsUpTo10m.Add(eNew);
                                    c++;
                                    hallHeightUpTo10m += height;
                                    zoneList[zone2.strObjectID][2] = 1;
                                }
                                else
                                {
                                    hallEmissionsAbove10m.Add(eNew);
                                    ce++;
                                    hallHeightAbove10m += height;
                                    zoneList[zone2.strObjectID][3] = 1;
                                }
                            }
                        }

                    }
                }
            }

            // A second pass adds a new entry with contribution 1 for every heated non-residential
            // zone above 4 m, whatever its heating system or circuit. Hall zones without a water
            // circuit are therefore still covered. A zone already found in the pass above gets a
            // second entry here.
            foreach (P0Zone zone in building.Zones.Values)
            {
                if (zone.ResultsParameterZone.IsHeated && zone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    float height = zone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem < -0.01 ? zone.Geometry.fh_G : zone.InputForEnEV.fRoomHeightToDetermineReferenceHeatingSystem;
                    if (height > 10)
                    {
                        P5HeatEmissionComponent e = new P5HeatEmissionComponent();
                        e.fContribution = 1;
                        e.LinkZone(zone);
                        hallEmissionsAbove10m.Add(e);
                        ce++;
                        hallHeightAbove10m += height;
                        zoneList[zone.strObjectID][3] = 1;
                    }
                    else if (height > 4)
                    {
                        P5HeatEmissionComponent e = new P5HeatEmissionComponent();
                        e.fContribution = 1;
                        e.LinkZone(zone);
                        hallEmissionsUpTo10m.Add(e);
                        c++;
                        hallHeightUpTo10m += height;
                        zoneList[zone.strObjectID][2] = 1;
                    }
                }
            }

            // The averages are taken before duplicates are removed, so a zone with two entries
            // counts twice. For example, entries at 6, 6 and 9 m give 21 / 3 = 7 m. With no
            // entries the sum stays 0 and no division happens.
            if (c > 0)
            {
                hallHeightUpTo10m = hallHeightUpTo10m / c;
            }

            if (ce > 0)
            {
                hallHeightAbove10m = hallHeightAbove10m / ce;
            }

            // Decentral hall heating is turned off when no hall entries were collected, even if a
            // zone above 4 m set the flag earlier.
            if (hallEmissionsUpTo10m.Count < 1 && hallEmissionsAbove10m.Count < 1)
            {
                decentralHallHeatingNeeded = false;
            }

            // This runs after the averaging, so it changes the lists used to build emissions but
            // not the averaged heights.
            this.RemoveDuplicateEmissions(building); 

            // Each supply geometry is checked only when the matching unit is needed. The names
            // passed in appear in the error text.
            this.CheckSupplyGeometry(building.InputEnEV.GeometryHeatSupply, heatingUnitNeeded, "Heizung");
            this.CheckSupplyGeometry(building.InputEnEV.GeometryDHWSupply, dhwUnitNeeded, "Warmwasser");
            this.CheckSupplyGeometry(building.InputEnEV.GeometryHeatSupplyResidential, residentialHeatingUnitNeeded, "Heizung Wohngebäude");
            this.CheckSupplyGeometry(building.InputEnEV.GeometryDHWSupplyResidential, residentialDhwUnitNeeded, "Warmwasser Wohngebäude");

            // These counts still describe the input building's units because clearing has not run
            // yet. An input with no heating unit gets no non-residential heating or hall unit and
            // circuit, though airHeatingNeeded is not changed here.
            if (building.UnitHeating.Count < 1)
            {
                this.heatingUnitNeeded = false;
                this.decentralHallHeatingNeeded = false;
            }

            // Likewise, when the input has no DHW unit, non-residential DHW is skipped. The
            // residential flags are not touched by these two checks.
            if (building.UnitDHW.Count < 1)
            {
                this.dhwUnitNeeded = false;
                this.centralDhwUsed = false;
                this.decentralDhwUsed = false;
            }


        }

        /// <summary>
        /// Removes the input's heating, DHW and ventilation units, all heat-water and air circuits,
        /// and the renewable generators. AC heat-water circuits are kept when the cooling builder
        /// reports air conditioning. DHW circuits are kept but lose their residential emissions,
        /// and any circuit left empty is deleted.
        /// </summary>
        internal void ClearExistingUnits(DIN18599Building building)
        {
            // Relations are removed while the unit collections still exist and can be enumerated
            // for their IDs. The bulk deletes follow.
            foreach (P58GenerationUnit hUnit in building.UnitHeating.Values)
            {
                building.UnitCircuitInterrelation.DeleteAllRelationsOfUnit(hUnit.strObjectID);
            }
            foreach (P58GenerationUnit dUnit in building.UnitDHW.Values)
            {
                building.UnitCircuitInterrelation.DeleteAllRelationsOfUnit(dUnit.strObjectID);
            }
            foreach (P6RVSystemUnit rUnit in building.UnitRV.Values)
            {
                building.UnitCircuitInterrelation.DeleteAllRelationsOfUnit(rUnit.strObjectID);
            }

            building.DeleteAllUnitsHeating();
            building.DeleteAllUnitsDHW();
            building.DeleteAllUnitsRV();

            building.DeleteAllCircuitsHeatAirRV();
            building.DeleteAllCircuitsHeatWaterForRV();
            building.DeleteAllCircuitsHeatWater();
            building.DeleteAllCircuitsHeatWaterForChiller();
            // Kept AC circuits are reconfigured and related to the reference heating unit later,
            // in AddHeatWaterForACCircuits.
            if (!this.coolingBuilder.HasAirConditioning)
            {
                building.DeleteAllCircuitsHeatWaterForAC();
            }

            IBPArrayList sDHW = new IBPArrayList();

            IBPArrayList deleteCircuit = new IBPArrayList();
            deleteCircuit.Clear();

            // Non-residential DHW circuits stay so that AddDhwCircuits can reattach them. The
            // residential part gets a new circuit of its own instead.
            foreach (P8DHWCircuit sDHWCircuit in building.CircuitDHW.Values)
            {
                sDHW.Clear();


                // An emission is unlinked and marked for deletion when any of its related zones is
                // residential.
                foreach (P8DHWEmissionComponent sDHWEmission in ((P58Circuit)sDHWCircuit).Emissions)
                {
                    foreach (P0ZoneRelation zoneLink in ((P58EmissionComponent)sDHWEmission).GetRelatedZone())
                    {
                        P0Zone zone = building.GetZone(zoneLink.strZoneID);
                        if (!zone.ResultsParameterZone.bIsNonResidentialZone)
                        {
                            ((P58EmissionComponent)sDHWEmission).DeleteLink();
                            sDHW.Add(((P0BaseClass)sDHWEmission).strObjectID);
                        }
                    }
                }

                // Deletion waits until the emission enumeration has finished.
                foreach (string sDHWDelete in sDHW)
                {
                    ((P58Circuit)sDHWCircuit).DeleteEmission(sDHWDelete);
                }

                // A circuit whose emissions all went to residential zones ends up empty and is
                // collected for deletion, again outside the enumeration.
                if (((P58Circuit)sDHWCircuit).Emissions.Count < 1)
                {
                    deleteCircuit.Add(((P0BaseClass)sDHWCircuit).strObjectID);
                }
            }

            foreach (string sDHWCircuit in deleteCircuit)
            {
                building.DeleteCircuitDHW(sDHWCircuit);
            }

            building.UnitRenewable.Generators.Clear();

        }

        /// <summary>
        /// Adds one heat generation unit with an oil boiler. For the non-residential part it runs
        /// when central or air heating is needed; for the residential part it runs when a
        /// residential zone is heated.
        /// </summary>
        internal void AddHeatingUnit(DIN18599Building building, bool nonResidential)
        {
            if (nonResidential)
            {
                if (!heatingUnitNeeded && !airHeatingNeeded)
                {
                    return;
                }
            }
            else
            {
                if (!residentialHeatingUnitNeeded)
                {
                    return;
                }
            }

            // The "_Res" suffix keeps the residential IDs apart from the non-residential ones in a
            // mixed building.
            string sAddRNB;
            if (nonResidential)
            {
                sAddRNB = "";
            }
            else
            {
                sAddRNB = "_Res";
            }

            P5HeatGenerationUnit hGUnit = building.NewUnitHeating(heatUnitId + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Heizung");

            this.SetGenerationUnitGeometry(hGUnit, building, nonResidential);

            // The boiler type is created at building level and the boiler component inside the
            // unit. The component refers to the type through strGeneratorID.
            P58HeatGeneratorBoiler hGT = building.NewHeatGeneratorBoiler("EnEV_HeatUnit_GeneratorType" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Heizung Erzeuger Type");
            this.SetBoilerDefaults(hGT);

            P58HeatGeneratorBoilerComponent hG = hGUnit.NewGeneratorBoiler(heatGeneratorId + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Heizung Erzeuger");
            hG.strGeneratorID = hGT.strObjectID;
            this.SetBoilerComponentDefaults(hG, nonResidential);

        }

        /// <summary>
        /// Adds the unit for zones higher than 4 m, with a decentral gas hall heater. The flag is
        /// checked only for the non-residential call, and CreateReferenceBuilding only makes that
        /// call.
        /// </summary>
        internal void AddDecentralHallHeatingUnit(DIN18599Building building, bool nonResidential)
        {
            if (nonResidential)
            {
                if (!decentralHallHeatingNeeded)
                {
                    return;
                }
            }

            string sAddRNB = "";
            P5HeatGenerationUnit hGUnit = building.NewUnitHeating(decentralHallUnitId + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Heizung dezentral Raumhöhen > 4 m");

            this.SetGenerationUnitGeometry(hGUnit, building, nonResidential);

            P5HeatGeneratorHallHeatingDecentral hGT = building.NewHeatGeneratorHallDecentral("EnEV_HeatUnitDecentralHall_GeneratorType" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Heizung dezentral Raumhöhen > 4 m Erzeuger Type");
            this.SetHallDecentralDefaults(hGT);

            P58HeatGeneratorComponent hG = hGUnit.NewGeneratorHallDecentral("EnEV_HeatUnitDecentralHall_Generator" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Heizung dezentral Raumhöhen > 4 m Erzeuger");
            hG.strGeneratorID = hGT.strObjectID;
            // its nominal output by the standard sizing, as the reference boiler's
            hG.bQdot_N_Standard = true;
            // Unlike the boiler, this generator burns natural gas.
            this.SetGasEnergySource(hG);
        }

        /// <summary>
        /// Adds a central DHW unit with a generator, a solar-type storage and a solar collector,
        /// plus a decentral unit with an electric generator. Both units are always created, and
        /// AddDhwCircuits later deletes the one that gets no circuit.
        /// </summary>
        internal void AddDhwUnit(DIN18599Building building, bool nonResidential)
        {
            if (nonResidential)
            {
                if (!dhwUnitNeeded)
                {
                    return;
                }
            }
            else
            {
                if (!residentialDhwUnitNeeded)
                {
                    return;
                }
            }

            string sAddRNB;
            if (nonResidential)
            {
                sAddRNB = "";
            }
            else
            {
                sAddRNB = "_Res";
            }

            P8DHWGenerationUnit DHWUnit = building.NewUnitDHW(centralDhwUnitId + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral");

            this.SetDhwUnitGeometry(DHWUnit, building, nonResidential);

            // When the same part also has a central heating unit, DHW uses a generator linked to
            // that heating boiler. Otherwise the DHW unit gets a boiler of its own with the same
            // defaults.
            if ((nonResidential && heatingUnitNeeded) || (!nonResidential && residentialHeatingUnitNeeded))
            {
                P8DHWGeneratorLinkedToHeating dhwGLToH = DHWUnit.NewGeneratorLinkedToHeating("EnEV_DHWUnit_Central_GeneratorCombined" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral Erzeuger, kombinierte Erzeugung");
                // The link is the heating generator's ID as a string. It matches because
                // AddHeatingUnit ran earlier with the same suffix and the same condition.
                dhwGLToH.strLinkedGeneratorID = heatGeneratorId + sAddRNB;
            }
            else
            {

                P58HeatGeneratorBoiler hGT = building.NewHeatGeneratorBoiler("EnEV_DHWUnit_GeneratorType" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral Erzeuger Type");
                this.SetBoilerDefaults(hGT);

                P58HeatGeneratorBoilerComponent hG = DHWUnit.NewGeneratorBoiler("EnEV_DHWUnit_Generator" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral Erzeuger");
                hG.strGeneratorID = hGT.strObjectID;
                this.SetBoilerComponentDefaults(hG, nonResidential);
            }

            // The area is centralDhwArea for the non-residential part and residentialDhwArea for
            // the residential part. It is passed to the storage and solar setters.
            float sV = 0;
            if (nonResidential)
            {
                sV = this.centralDhwArea;
            }
            else
            {
                sV = this.residentialDhwArea;
            }
            P58Storage hsT = building.NewHeatStorage("EnEV_DHWUnit_Central_StorageType" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral Speicher Type");
            this.SetStorageDefaults(hsT, sV);
            P58StorageComponent hs = DHWUnit.NewStorage("EnEV_DHWUnit_Central_Storage" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral Speicher");
            hs.strStorageID = hsT.strObjectID;
            this.SetStorageComponentDefaults(hs, sV, nonResidential);

            // Generator is set on the component as well as the ID, because
            // SetSolarComponentDefaults casts Generator to set the collector type.
            P58HeatGeneratorSolar hsGT = building.NewHeatGeneratorSolar("EnEV_DHWUnit_GeneratorSolarType" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral Erzeuger solar Type");
            this.SetSolarGeneratorDefaults(hsGT);
            P58HeatGeneratorSolarComponent hsG = DHWUnit.NewGeneratorSolar("EnEV_DHWUnit_GeneratorSolar" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser zentral Erzeuger solar");
            hsG.strGeneratorID = hsGT.strObjectID;
            hsG.Generator = hsGT;
            this.SetSolarComponentDefaults(hsG, sV, nonResidential);

            // The solar component feeds the storage created just above, matched by that storage's
            // object ID.
            hsG.strLinkedStorageDHWID = hs.strObjectID;

            P8DHWGenerationUnit DHWUnitDecentral = building.NewUnitDHW(decentralDhwUnitId + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser dezentral");

            this.SetDhwUnitGeometry(DHWUnitDecentral, building, nonResidential);

            P8DHWGeneratorElectric hGT1 = building.NewDHWGeneratorElectric("EnEV_DHWUnit_Decentral_GeneratorType" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser dezentral Erzeuger Type");
            this.SetElectricGeneratorDefaults(hGT1);

            P58HeatGeneratorComponent hG1 = DHWUnitDecentral.NewGeneratorElectric("EnEV_DHWUnit_Decentral_Generator" + sAddRNB, "EnEV Referenzanlage - Erzeugungseinheit Trinkwarmwasser dezentral Erzeuger");
            hG1.strGeneratorID = hGT1.strObjectID;
            // The decentral electric generator takes the building's own electricity source ID, not
            // a fixed one.
            this.SetElectricEnergySource(building, hG1);

        }

        /// <summary>
        /// Adds the single residential ventilation unit, which AddRvCircuit relates to by
        /// rvSystemUnitId.
        /// </summary>
        internal void AddRvUnit(DIN18599Building building)
        {
            P6RVSystemUnit RVUnit = building.NewUnitRV(rvSystemUnitId, "EnEV Referenzanlage - Erzeugungseinheit Wohnungslüftungssystem");
            this.SetRvSystemUnitDefaults(RVUnit);
        }

        /// <summary>
        /// Adds the central heat-water circuit and relates it to the heating unit. For the
        /// non-residential part, emissions are rebuilt from the radiator and air lists. For the
        /// residential part, every heated residential zone gets one radiator emission. Both parts
        /// then get one distribution with V, S and A pipes and a pump.
        /// </summary>
        internal void AddHeatingCircuit(DIN18599Building building, bool nonResidential)
        {
            if (nonResidential)
            {
                if (!heatingUnitNeeded)
                {
                    return;
                }
            }
            else
            {
                if (!residentialHeatingUnitNeeded)
                {
                    return;
                }
            }

            string sAddRNB;
            if (nonResidential)
            {
                sAddRNB = "";
            }
            else
            {
                sAddRNB = "_Res";
            }

            P5HeatWaterCircuit wCircuit = building.NewCircuitHeatWater(heatWaterCircuitId + sAddRNB, "EnEV Referenzanlage - Heizkreis");
            // The relation uses the unit ID by value, so it joins the circuit to the unit that
            // AddHeatingUnit created with the same suffix.
            building.UnitCircuitInterrelation.AddRelation(heatUnitId + sAddRNB, heatWaterCircuitId + sAddRNB);

            this.SetHeatWaterCircuitDefaults(wCircuit, nonResidential);

            P5HeatEmissionComponent wEmission;

            int n = 0;
            if (nonResidential)
            {
                P5HeatEmissionWaterRadiator rType = building.NewHeatEmissionWaterRadiator("EnEV_HeatWaterCircuit_EmissionTypeRadiator", "EnEV Referenzanlage - Heizkreis Übergabe Radiator Type");

                this.SetRadiatorDefaults(rType, nonResidential);

                P5HeatEmissionAir ahType = building.NewHeatEmissionAir("EnEV_HeatWaterCircuit_EmissionTypeAir", "EnEV Referenzanlage - Heizkreis Übergabe Umluftheizung Type");

                this.SetAirEmissionDefaults(ahType);

                n = 0;
                // Each collected entry becomes one emission, numbered from 1, that keeps the
                // entry's zone and contribution. For example, three entries give Radiator_1 to
                // Radiator_3.
                foreach (P5HeatEmissionComponent e in radiatorEmissions)
                {
                    n++;
                    wEmission = wCircuit.NewEmissionHeatWater("EnEV_HeatWaterCircuit_Emission_Radiator_" + n.ToString() + sAddRNB, "EnEV Referenzanlage - Heizkreis Übergabe Radiator " + n.ToString());
                    wEmission.strEmissionID = rType.strObjectID;
                    // Entries with an empty zone link still produce an emission, but it has no
                    // zone link.
                    if (e.strIDLink != "")
                    {

                        wEmission.LinkZone(e.strIDLink, e.fContribution);
                    }
                }

                // The counter restarts, so air emissions are numbered from 1 in their own ID
                // series without clashing with the radiator IDs.
                n = 0;
                foreach (P5HeatEmissionComponent e in airEmissions)
                {
                    n++;
                    wEmission = wCircuit.NewEmissionHeatWater("EnEV_HeatWaterCircuit_Emission_Air_" + n.ToString() + sAddRNB, "EnEV Referenzanlage - Heizkreis Übergabe Luftheizung " + n.ToString());
                    wEmission.strEmissionID = ahType.strObjectID;
                    if (e.strIDLink != "")
                    {
                        wEmission.LinkZone(e.strIDLink, e.fContribution);
                    }
                }

            }
            else
            {
                P5HeatEmissionWaterRadiator rType = building.NewHeatEmissionWaterRadiator("EnEV_HeatWaterCircuit_EmissionTypeRadiator_Res", "EnEV Referenzanlage - Heizkreis Übergabe Radiator Type Wohnnutzung");

                this.SetRadiatorDefaults(rType, nonResidential);

                // Every heated residential zone gets a full link with no contribution value
                // passed, using the residential radiator type.
                foreach (P0Zone sZone in building.Zones.Values)
                {
                    if (!sZone.ResultsParameterZone.bIsNonResidentialZone && (sZone.ResultsParameterZone.IsHeated))
                    {
                        n++;
                        wEmission = wCircuit.NewEmissionHeatWater("EnEV_HeatWaterCircuit_Emission_" + n.ToString() + sAddRNB, "EnEV Referenzanlage - Heizkreis Übergabe " + n.ToString());
                        wEmission.LinkZone(sZone.strObjectID);
                        wEmission.strEmissionID = rType.strObjectID;
                    }
                }
            }



            // The distribution gets network, balancing, building-group and network-type defaults
            // from SetDistributionDefaults. That method reads originalBuilding unless the input
            // flags override it.
            P5HeatDistribution hD = wCircuit.NewDistribution("EnEV_HeatWaterCircuit_Distribution" + sAddRNB, "EnEV Referenzanlage - Heizkreis Verteilung");
            this.SetDistributionDefaults(hD, building);

            P58CircuitPipe hPl = building.NewHeatingCircuitPipe("EnEV_HeatWaterCircuit_PipeType" + sAddRNB, "EnEV Referenzanlage - Heizkreis Rohrabschnitt Type");
            this.SetPipeInsulation(hPl);

            // The three pipe sections share one pipe type. Each is set up as a central
            // distribution with the distribution's own heating/DHW kind.
            P58CircuitPipeComponent hP = hD.NewPipe("EnEV_HeatWaterCircuit_PipeV" + sAddRNB, "EnEV Referenzanlage - Heizkreis Rohrabschnitt V");
            hP.enumPipeType = (short)HeatingDHWPipes.hdaPipeV;
            hP.strPipeID = hPl.strObjectID;
            this.SetPipeDefaults(hP, hD.enTypeOfDistribution, HdDistributionType.hddtCentral, building, nonResidential, hD);

            hP = hD.NewPipe("EnEV_HeatWaterCircuit_PipeS" + sAddRNB, "EnEV Referenzanlage - Heizkreis Rohrabschnitt S");
            hP.enumPipeType = (short)HeatingDHWPipes.hdaPipeS;
            hP.strPipeID = hPl.strObjectID;
            this.SetPipeDefaults(hP, hD.enTypeOfDistribution, HdDistributionType.hddtCentral, building, nonResidential, hD);

            hP = hD.NewPipe("EnEV_HeatWaterCircuit_PipeA" + sAddRNB, "EnEV Referenzanlage - Heizkreis Rohrabschnitt A");
            hP.enumPipeType = (short)HeatingDHWPipes.hdaPipeA;
            hP.strPipeID = hPl.strObjectID;
            this.SetPipeDefaults(hP, hD.enTypeOfDistribution, HdDistributionType.hddtCentral, building, nonResidential, hD);

            P58CircuitPump hPul = building.NewHeatingCircuitPump("EnEV_HeatWaterCircuit_PumpType" + sAddRNB, "EnEV Referenzanlage - Heizkreis Pumpe Type");
            this.SetCircuitPumpDefaults(hPul);

            // The pump component refers to the pump type by ID, and its defaults depend on the
            // distribution kind and the part being built.
            P58CircuitPumpComponent hPu = hD.NewPump("EnEV_HeatWaterCircuit_Pump" + sAddRNB, "EnEV Referenzanlage - Heizkreis Pumpe");
            hPu.strPumpID = hPul.strObjectID;
            this.SetPumpComponentDefaults(hPu, hD.enTypeOfDistribution, building, nonResidential);

        }

        /// <summary>
        /// Adds the circuit for zones higher than 4 m and relates it to the decentral hall unit.
        /// Two hall warm-air emission types are made, one for each height class, each with its
        /// class's average height. Each hall entry then becomes an emission that links its zone
        /// fully.
        /// </summary>
        internal void AddDecentralHallCircuit(DIN18599Building building, bool nonResidential)
        {
            if (nonResidential)
            {
                if (!decentralHallHeatingNeeded)
                {
                    return;
                }
            }

            string sAddRNB = "";

            P5HeatWaterCircuit wCircuit = building.NewCircuitHeatWater(decentralHallCircuitId + sAddRNB, "EnEV Referenzanlage - Heizkreis dezentral Raumhöhen > 4 m");
            building.UnitCircuitInterrelation.AddRelation(decentralHallUnitId + sAddRNB, decentralHallCircuitId + sAddRNB);

            if (nonResidential)
            {

                // The true/false argument chooses which averaged height is written into the type:
                // up to 10 m or above 10 m.
                P5HeatEmissionHallWarmAirHeating wEmissionT = building.NewHeatEmissionHallWarmAir("EnEV_HeatWaterCircuit_EmissionTypeHallUpTo10m", "EnEV Referenzanlage - Heizkreis dezentral Raumhöhen > 4 m Übergabe Hallenheizung Raumhöhe > 4 m <= 10 m Type");
                this.SetHallWarmAirDefaults(wEmissionT, true);
                P5HeatEmissionHallWarmAirHeating wEmissionT1 = building.NewHeatEmissionHallWarmAir("EnEV_HeatWaterCircuit_EmissionTypeHallAbove10m", "EnEV Referenzanlage - Heizkreis dezentral Raumhöhen > 4 m Übergabe Hallenheizung Raumhöhe > 10 m Type");
                this.SetHallWarmAirDefaults(wEmissionT1, false);

                int n = 0;

                P5HeatEmissionComponent wEmission;
                P5HeatEmissionComponent wEmissionCI;



                // The circuit's area is built as the sum of the linked zones' areas. For example,
                // hall zones of 800 and 1200 m² give 2000 m².
                wCircuit.Geometry.fA_NGF = 0;
                foreach (P5HeatEmissionComponent e in hallEmissionsUpTo10m)
                {
                    n++;
                    wEmission = (P5HeatEmissionComponent)wCircuit.NewEmissionHeatWater("EnEV_HeatWaterCircuit_Emission_" + n.ToString() + sAddRNB, "EnEV Referenzanlage - Heizkreis dezentral Raumhöhen > 4 m Übergabe " + n.ToString());

                    wEmissionCI = e;
                    wEmission.strEmissionID = wEmissionT.strObjectID;
                    if (wEmissionCI.strIDLink != "")
                    {
                        P0Zone sZone = building.GetZone(wEmissionCI.strIDLink);
                        wEmission.LinkZone(wEmissionCI.strIDLink, 1);
                        wCircuit.Geometry.fA_NGF += sZone.Geometry.fA_NGF;
                    }
                }

                // The counter n continues from the first loop, so IDs stay unique. Two entries up
                // to 10 m and one above give emissions _1, _2 and _3.
                foreach (P5HeatEmissionComponent e in hallEmissionsAbove10m)
                {
                    n++;
                    wEmission = (P5HeatEmissionComponent)wCircuit.NewEmissionHeatWater("EnEV_HeatWaterCircuit_Emission_" + n.ToString() + sAddRNB, "EnEV Referenzanlage - Heizkreis dezentral Raumhöhen > 4 m Übergabe " + n.ToString());

                    wEmissionCI = e;
                    wEmission.strEmissionID = wEmissionT1.strObjectID;
                    if (wEmissionCI.strIDLink != "")
                    {
                        P0Zone sZone = building.GetZone(wEmissionCI.strIDLink);
                        wEmission.LinkZone(wEmissionCI.strIDLink, 1);
                        wCircuit.Geometry.fA_NGF += building.GetZone(wEmissionCI.strIDLink).Geometry.fA_NGF;
                    }
                }
            }

        }

        /// <summary>
        /// Relates each retained AC heat-water circuit to the non-residential heating unit and
        /// resets its distribution, pipe and pump settings to reference defaults. It does nothing
        /// when the cooling builder reports no air conditioning, because ClearExistingUnits then
        /// deleted those circuits.
        /// </summary>
        internal void AddHeatWaterForACCircuits(DIN18599Building building)
        {
            if (!this.coolingBuilder.HasAirConditioning)
            {
                return;
            }

            foreach (P5HeatWaterForACCircuit sAC in building.CircuitHeatWaterAC.Values)
            {
                building.UnitCircuitInterrelation.AddRelation(heatUnitId, ((P0BaseClass)sAC).strObjectID);

                // Pipe and pump types are building-wide, so every type in the building is reset,
                // not only those used by this circuit. This repeats for each circuit with the same
                // result.
                foreach (P58CircuitPipe sPipe in building.P58CircuitPipes.Values)
                {
                    this.SetPipeInsulation(sPipe);
                }

                foreach (P58CircuitPump sPipeP in building.P58CircuitPumps.Values)
                {
                    this.SetCircuitPumpDefaults(sPipeP);
                }

                // Only the U-value standard flag is set on pipes here. Full pipe placement and
                // length settings are not applied to AC circuits.
                foreach (P5HeatDistribution sDistribution in sAC.Distributions)
                {
                    this.SetDistributionDefaults(sDistribution, building);

                    foreach (P58CircuitPipeComponent sPipe in sDistribution.Pipes)
                    {
                        this.SetPipeStandardFlags(sPipe);
                    }

                    foreach (P58CircuitPumpComponent sPipe in sDistribution.Pumps)
                    {
                        this.SetCircuitPumpComponentDefaults(sPipe);
                    }
                }
            }
        }

        /// <summary>
        /// For the non-residential part this reuses the DHW circuits left after clearing and
        /// relates each one to the central or decentral unit by its stored distribution type. For
        /// the residential part it builds one new circuit. It finally deletes whichever of the two
        /// DHW units got no circuit.
        /// </summary>
        internal void AddDhwCircuits(DIN18599Building building, bool nonResidential)
        {
            if (nonResidential)
            {
                if (!dhwUnitNeeded)
                {
                    return;
                }
            }
            else
            {
                if (!residentialDhwUnitNeeded)
                {
                    return;
                }
            }

            string sAddRNB;
            if (nonResidential)
            {
                sAddRNB = "";
            }
            else
            {
                sAddRNB = "_Res";
            }

            if (nonResidential)
            {
                // The type comes from AnalyzeBuildingZones. A circuit whose type is neither
                // central nor decentral is related to neither unit and does not set either
                // used-flag.
                foreach (P8DHWCircuit sDHWCircuit in building.CircuitDHW.Values)
                {
                    if (sDHWCircuit.OperatingData.enumDistributionType == (short)HdDistributionType.hddtCentral)
                    {
                        building.UnitCircuitInterrelation.AddRelation(centralDhwUnitId, sDHWCircuit.strObjectID);
                        centralDhwUsed = true;
                    }
                    else if (sDHWCircuit.OperatingData.enumDistributionType == (short)HdDistributionType.hddtDecentral)
                    {
                        building.UnitCircuitInterrelation.AddRelation(decentralDhwUnitId, sDHWCircuit.strObjectID);
                        decentralDhwUsed = true;
                    }
                }

                // Building-wide pipe and pump types are reset once per circuit, and each circuit's
                // own distributions, pipes and pumps are then given reference defaults.
                foreach (P8DHWCircuit sDHWCircuit in building.CircuitDHW.Values)
                {
                    foreach (P58CircuitPipe sPipe in building.P58CircuitPipes.Values)
                    {
                        this.SetPipeInsulation(sPipe);
                    }

                    foreach (P58CircuitPump sPipeP in building.P58CircuitPumps.Values)
                    {
                        this.SetCircuitPumpDefaults(sPipeP);
                    }

                    foreach (P8DHWDistribution sDistribution in sDHWCircuit.Distributions)
                    {
                        // With the part set to non-residential, the distribution keeps its
                        // existing central or decentral type and only the matching circulation
                        // settings are applied.
                        this.SetDhwDistributionDefaults(sDistribution, nonResidential, false);

                        foreach (P58CircuitPipeComponent sPipe in sDistribution.Pipes)
                        {
                            this.SetPipeDefaults(sPipe, sDistribution.enTypeOfDistribution, sDistribution.enDistributionType, building, nonResidential, sDistribution);
                        }

                        foreach (P58CircuitPumpComponent sPipe in sDistribution.Pumps)
                        {
                            this.SetPumpComponentDefaults(sPipe, sDistribution.enTypeOfDistribution, building, nonResidential);
                        }
                    }
                }

            }
            else
            {
                // The new residential circuit is related to the decentral unit when the input
                // selects electric residential DHW, and to the central unit otherwise.
                P8DHWCircuit DHWCircuit = building.NewCircuitDHW("EnEV_DHWCircuit" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis");
                string sDHWUnit;
                if (building.InputEnEV.bIsElectricalDHWSystemForResidential)
                {
                    sDHWUnit = decentralDhwUnitId + sAddRNB;

                }
                else
                {
                    sDHWUnit = centralDhwUnitId + sAddRNB;
                }
                building.UnitCircuitInterrelation.AddRelation(sDHWUnit, "EnEV_DHWCircuit" + sAddRNB);

                P8DHWDistribution DHWDistribution = DHWCircuit.NewDistribution("EnEV_DHWCircuit_Distribution" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Verteilung");
                this.SetDhwDistributionDefaults(DHWDistribution, nonResidential, building.InputEnEV.bIsElectricalDHWSystemForResidential);

                P58CircuitPipe DHWPipeType = building.NewHeatingCircuitPipe("EnEV_DHWCircuit_PipeType" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Rohrabschnitt Type");
                this.SetPipeInsulation(DHWPipeType);

                P58CircuitPipeComponent DHWPipe;
                // Electric residential DHW gets only the A pipe section; otherwise V and S
                // sections are added first. All three share one pipe type.
                if (!building.InputEnEV.bIsElectricalDHWSystemForResidential)
                {
                    DHWPipe = DHWDistribution.NewPipe("EnEV_DHWCircuit_PipeV" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Rohrabschnitt V");
                    DHWPipe.enumPipeType = (short)HeatingDHWPipes.hdaPipeV;
                    DHWPipe.strPipeID = DHWPipeType.strObjectID;
                    this.SetPipeDefaults(DHWPipe, DHWDistribution.enTypeOfDistribution, HdDistributionType.hddtCentral, building, nonResidential, DHWDistribution);

                    DHWPipe = DHWDistribution.NewPipe("EnEV_DHWCircuit_PipeS" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Rohrabschnitt S");
                    DHWPipe.enumPipeType = (short)HeatingDHWPipes.hdaPipeS;
                    DHWPipe.strPipeID = DHWPipeType.strObjectID;
                    this.SetPipeDefaults(DHWPipe, DHWDistribution.enTypeOfDistribution, HdDistributionType.hddtCentral, building, nonResidential, DHWDistribution);
                }

                DHWPipe = DHWDistribution.NewPipe("EnEV_DHWCircuit_PipeA" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Rohrabschnitt A");
                DHWPipe.enumPipeType = (short)HeatingDHWPipes.hdaPipeA;
                DHWPipe.strPipeID = DHWPipeType.strObjectID;
                this.SetPipeDefaults(DHWPipe, DHWDistribution.enTypeOfDistribution, HdDistributionType.hddtCentral, building, nonResidential, DHWDistribution);

                P58CircuitPump DHWPump = building.NewHeatingCircuitPump("EnEV_DHWCircuit_PumpType" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Pumpe Type");
                this.SetCircuitPumpDefaults(DHWPump);

                P58CircuitPumpComponent DHWPumpi = DHWDistribution.NewPump("EnEV_DHWCircuit_Pump" + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Pumpe");
                DHWPumpi.strPumpID = DHWPump.strObjectID;
                this.SetPumpComponentDefaults(DHWPumpi, DHWDistribution.enTypeOfDistribution, building, nonResidential);

                P8DHWEmission dhwEmission = building.NewDHWEmission("EnEV_DHWCircuit_EmissionType_Res", "EnEV Referenzanlage - Trinkwarmwasserkreis Übergabe Type Wohnnutzung");
                P8DHWEmissionComponent dhwEmissioni;

                int n = 0;

                // Each residential zone with DHW demand gets one emission linked fully to it, all
                // using one shared emission type.
                foreach (P0Zone sZone in building.Zones.Values)
                {
                    if (!sZone.ResultsParameterZone.bIsNonResidentialZone && (sZone.ResultsParameterZone.fQ_w_b_d > 0))
                    {
                        n++;
                        dhwEmissioni = DHWCircuit.NewEmissionDHW("EnEV_DHWCircuit_Emission_" + n.ToString() + sAddRNB, "EnEV Referenzanlage - Trinkwarmwasserkreis Übergabe " + n.ToString());

                        dhwEmissioni.LinkZone(sZone.strObjectID);

                        dhwEmissioni.strEmissionID = dhwEmission.strObjectID;
                    }
                }


            }

            // For the non-residential part, central is deleted when no circuit was central. For
            // the residential part, central is deleted when the DHW is electric. For example,
            // residential with gas DHW keeps EnEV_DHWUnit_Central_Res and deletes
            // EnEV_DHWUnit_Decentral_Res.
            if ((nonResidential && !centralDhwUsed) || (!nonResidential && building.InputEnEV.bIsElectricalDHWSystemForResidential))
            {
                building.DeleteUnitDHW(centralDhwUnitId + sAddRNB);
            }

            if ((nonResidential && !decentralDhwUsed) || (!nonResidential && !building.InputEnEV.bIsElectricalDHWSystemForResidential))
            {
                building.DeleteUnitDHW(decentralDhwUnitId + sAddRNB);
            }

        }

        /// <summary>
        /// Adds one ventilation circuit, relates it to the ventilation unit and gives each heated
        /// residential zone one emission. Every emission uses the same emission type and the fixed
        /// domain name "EnEVRVDomain".
        /// </summary>
        internal void AddRvCircuit(DIN18599Building building)
        {
            P6HeatAirCircuit RVCircuit = building.NewCircuitHeatAirRV("EnEV_RVCircuit", "EnEV Referenzanlage - Wohnungslüftungskreis");
            building.UnitCircuitInterrelation.AddRelation(rvSystemUnitId, RVCircuit.strObjectID);

            RVCircuit.NewDistribution("EnEV_RVDistribution", "EnEV Referenzanlage - Wohnungslüftungsverteilung");

            P6HeatAirEmission RVEmission = building.NewEmissionHeatAirRV("EnEV_RVSystem_EmissionType", "EnEV Referenzanlage - Wohnungslüftungskreis Übergabe");
            P6HeatAirEmissionComponent RVEmissioni;

            int n = 0;

            foreach (P0Zone sZone in building.Zones.Values)
            {
                if (!sZone.ResultsParameterZone.bIsNonResidentialZone && (sZone.ResultsParameterZone.IsHeated))
                {
                    n++;
                    RVEmissioni = RVCircuit.NewEmissionHeatAir("EnEV_RVSystemCircuit_Emission_" + n.ToString(), "EnEV Referenzanlage - Wohnungslüftungskreis Übergabe " + n.ToString());
                    RVEmissioni.LinkZone(sZone.strObjectID);
                    RVEmissioni.strEmissionID = RVEmission.strObjectID;
                    RVEmissioni.strLinkedRVDomain = "EnEVRVDomain";
                }
            }

        }

        /// <summary>
        /// The unit gets its geometry from the heat supply area input rather than adopting it. The
        /// non-residential or residential input is chosen, and these are the same geometries that
        /// CheckSupplyGeometry validated.
        /// </summary>
        internal void SetGenerationUnitGeometry(P5HeatGenerationUnit unit, DIN18599Building building, bool nonResidential)
        {
            unit.bAdoptGeometry = false;

            if (nonResidential)
            {
                unit.Geometry.fL = building.InputEnEV.GeometryHeatSupply.fL;
                unit.Geometry.fB = building.InputEnEV.GeometryHeatSupply.fB;
                unit.Geometry.fh_G = building.InputEnEV.GeometryHeatSupply.fh_G;
                unit.Geometry.sn_G = building.InputEnEV.GeometryHeatSupply.sn_G;
                unit.Geometry.fA_NGF = building.InputEnEV.GeometryHeatSupply.fA_NGF;
            }
            else
            {
                unit.Geometry.fL = building.InputEnEV.GeometryHeatSupplyResidential.fL;
                unit.Geometry.fB = building.InputEnEV.GeometryHeatSupplyResidential.fB;
                unit.Geometry.fh_G = building.InputEnEV.GeometryHeatSupplyResidential.fh_G;
                unit.Geometry.sn_G = building.InputEnEV.GeometryHeatSupplyResidential.sn_G;
                unit.Geometry.fA_NGF = building.InputEnEV.GeometryHeatSupplyResidential.fA_NGF;
            }
        }

        /// <summary>
        /// Same copying as for heat units, but from the DHW supply geometry inputs.
        /// </summary>
        internal void SetDhwUnitGeometry(P8DHWGenerationUnit unit, DIN18599Building building, bool nonResidential)
        {
            unit.bAdoptGeometry = false;

            if (nonResidential)
            {
                unit.Geometry.fL = building.InputEnEV.GeometryDHWSupply.fL;
                unit.Geometry.fB = building.InputEnEV.GeometryDHWSupply.fB;
                unit.Geometry.fh_G = building.InputEnEV.GeometryDHWSupply.fh_G;
                unit.Geometry.sn_G = building.InputEnEV.GeometryDHWSupply.sn_G;
                unit.Geometry.fA_NGF = building.InputEnEV.GeometryDHWSupply.fA_NGF;
            }
            else
            {
                unit.Geometry.fL = building.InputEnEV.GeometryDHWSupplyResidential.fL;
                unit.Geometry.fB = building.InputEnEV.GeometryDHWSupplyResidential.fB;
                unit.Geometry.fh_G = building.InputEnEV.GeometryDHWSupplyResidential.fh_G;
                unit.Geometry.sn_G = building.InputEnEV.GeometryDHWSupplyResidential.sn_G;
                unit.Geometry.fA_NGF = building.InputEnEV.GeometryDHWSupplyResidential.fA_NGF;
            }
        }

        /// <summary>
        /// Fixed ventilation settings: fan type budftM, system year 2014, standard fan power and
        /// factor, fan auxiliary energy calculated, and no heat recovery (efficiency 0, no
        /// exchanger, no electric preheating).
        /// </summary>
        internal void SetRvSystemUnitDefaults(P6RVSystemUnit unit)
        {
            unit.enumFanType = (short)BuildingUnitFanType.budftM;
            unit.sSystemAge = 2014;
            unit.bCalculateAuxiliaryEnergyFans = true;

            unit.bElectricalPreheating = false;
            unit.bp_el_Vent_Standard = true;
            unit.bf_z_Standard = true;
            unit.feta_WRG = 0;
            unit.bRVHeatExchanger = false;
        }

        /// <summary>
        /// Boiler type settings shared by the heating boiler and the stand-alone DHW boiler: oil,
        /// atmospheric, year 2014.
        /// </summary>
        internal void SetBoilerDefaults(P58HeatGeneratorBoiler boiler)
        {
            boiler.enumBoilerType = (short)P58Enums.HGBtexHeatingOil;
            boiler.enumBoilerTypeAdditional = (short)P58Enums.HGBtadAthmospheric;

            boiler.sGeneratorAge = 2014;

            boiler.bq_A_alternative = false;
            boiler.bElectricBoilerControl = true;

        }

        /// <summary>
        /// Flat-plate glazed collectors from 2014, with every performance value left to the
        /// standard.
        /// </summary>
        internal void SetSolarGeneratorDefaults(P58HeatGeneratorSolar solar)
        {
            solar.enumCollectorType = (short)SolarCollectors.sctFlatPlate_Glazed;
            solar.sGeneratorAge = 2014;

            solar.beta_0_Standard = true;
            solar.bk_1_Standard = true;
            solar.bk_2_Standard = true;
            solar.bIAM_50_Standard = true;
            solar.bc_Standard = true;
            solar.bQ_w_g_aux_Standard = true;
        }

        /// <summary>
        /// The ambient type is tatFreeE only for the residential part when its area passed the 500
        /// m² test, and tatINZ in all other cases.
        /// </summary>
        internal void SetBoilerComponentDefaults(P58HeatGeneratorBoilerComponent boiler, bool nonResidential)
        {
            if (!nonResidential && smallResidentialArea)
            {
                boiler.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatFreeE;
            }
            else
            {
                boiler.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatINZ;
            }

            // Non-residential with air conditioning runs the boiler at 70/55; every other case
            // runs it at 55/45.
            if (nonResidential && coolingBuilder.HasAirConditioning)
            {
                boiler.ftheta_VA = 70;
                boiler.ftheta_RA = 55;
            }
            else
            {
                boiler.ftheta_VA = 55;
                boiler.ftheta_RA = 45;
            }

            boiler.strEnergySource = (new P10EnergySrcIDs()).id_FuelOil;

            // Nominal output, part-load and auxiliary power values are all left to standard
            // calculation, with no pump management.
            boiler.bQdot_N_Standard = true;
            boiler.bq_B70_Standard = true;
            boiler.bbeta_k_pl_Standard = true;
            boiler.beta_k_Pint_Standard = true;
            boiler.beta_k_Pn_Standard = true;
            boiler.bP_aux_Pn_Standard = true;
            boiler.bP_aux_pint_Standard = true;
            boiler.bP_aux_P0_Standard = true;
            boiler.enumPumpmanagement = (short)HeatGeneratorReference.hgrNoPumpmanagement;
        }

        internal void SetElectricGeneratorDefaults(P8DHWGeneratorElectric generator)
        {
            generator.sGeneratorAge = 2014;
        }

        internal void SetElectricEnergySource(DIN18599Building building, P58HeatGeneratorComponent generator)
        {
            generator.strEnergySource = building.BuildingParameters.strEnergySourceIDForElectricalEnergy;
        }

        /// <summary>
        /// Sets the collector area to standard, repeats the collector type on the linked type
        /// object, and sets environmental energy as the source. Generator must already be assigned,
        /// as AddDhwUnit does, or the cast has nothing to act on.
        /// </summary>
        internal void SetSolarComponentDefaults(P58HeatGeneratorSolarComponent solar, float area, bool nonResidential)
        {
            solar.bA_c_Standard = true;
            (solar.Generator as P58HeatGeneratorSolar).enumCollectorType = (short)SolarCollectors.sctFlatPlate_Glazed;
            solar.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatINZ;
            solar.strEnergySource = (new P10EnergySrcIDs()).id_Environmental;
            solar.bOrientation_Standard = true;
            solar.bSlope_Standard = true;

        }

        /// <summary>
        /// Marks the storage type as a solar DHW store from 2014. The area argument is not used by
        /// this setter.
        /// </summary>
        internal void SetStorageDefaults(P58Storage storage, float area)
        {
            storage.enumDHWStorageType = (short)P58Enums.DHWStorageType.dwdSolar;
            storage.sAgeStorage = 2014;
        }

        /// <summary>
        /// The free-standing storage takes its volume, loss and pump values from standards. It is
        /// placed in the generator's room and adopts geometry.
        /// </summary>
        internal void SetStorageComponentDefaults(P58StorageComponent storage, float area, bool nonResidential)
        {
            if (nonResidential)
            {
                storage.bV_s_sol_Standard = true;
            }
            else
            {
                storage.bV_s_sol_Standard = true;
            }

            storage.enumPositioningType = (short)P58Enums.LSPositioningTypes.lsptFreeStandig;
            // Same rule as for the boiler: tatFreeE only for the residential part when its area
            // passed the 500 m² test.
            if (!nonResidential && smallResidentialArea)
            {
                storage.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatFreeE;
            }
            else
            {
                storage.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatINZ;
            }

            storage.bq_B_s_Standard = true;
            storage.bV_s_Standard = true;
            storage.bV_s_aux_Standard = true;
            storage.bP_Pumpe_Standard = true;
            storage.bUA_sb_s_Standard = true;
            storage.bStorageGeneratorSameRoom = true;
            storage.bAdoptGeometry = true;

        }

        /// <summary>
        /// A gas infrared decentral hall heater with nominal output in the hghldpH_NKleiner60
        /// class.
        /// </summary>
        internal void SetHallDecentralDefaults(P5HeatGeneratorHallHeatingDecentral generator)
        {
            generator.enumHallDecentralType = (short)HeatGeneratorHallHeatingDecentral.hghldtGasIRH;
            generator.enumNominalHeatOutput = (short)HeatGeneratorHallHeatingDecentral.hghldpH_NKleiner60;
            generator.enumHallDecentralTypeDetailed = (short)Heating2014EnEV.hghldFlueGasTemperatureDecrease;
        }

        internal void SetGasEnergySource(P58HeatGeneratorComponent generator)
        {
            generator.strEnergySource = (new P10EnergySrcIDs()).id_NaturalGas;
        }

        /// <summary>
        /// The lower temperature level at 55/45 is set only for the non-residential part with air
        /// conditioning. Otherwise the circuit's temperatures are left as created.
        /// </summary>
        internal void SetHeatWaterCircuitDefaults(P5HeatWaterCircuit circuit, bool nonResidential)
        {
            if (nonResidential && coolingBuilder.HasAirConditioning)
            {
                circuit.bLowerTemperatureLevel = true;
                circuit.ftheta_VA = 55;
                circuit.ftheta_RA = 45;
            }
            circuit.bAdoptGeometry = true;
        }

        /// <summary>
        /// The non-residential and residential parts differ only in the circuit position. Both use
        /// manual control with no controls, fans or pumps counted.
        /// </summary>
        internal void SetRadiatorDefaults(P5HeatEmissionWaterRadiator radiator, bool nonResidential)
        {
            if (nonResidential)
            {
                radiator.enumPositionCircuit = (short)P58Enums.P58PositionCircuitEmission.HeatingEmission;
            }
            else
            {
                radiator.enumPositionCircuit = (short)P58Enums.P58PositionCircuitEmission.RadiatorInFacade;
            }

            radiator.enumControlType = (short)P58Enums.P58ControlType.tcManualPZ;
            radiator.sNumControls = 0;
            radiator.sNumFans = 0;
            radiator.sNumPumps = 0;

        }

        //ohne Vor- und Rücklauftemperatur
        internal void SetAirEmissionDefaults(P5HeatEmissionAir emission)
        {
            // Low-temperature air heater without control and with average performance, again
            // counting no controls, fans or pumps.
            emission.enumHeaterType = (short)HeatEmissionHeatingElementAir.heheaLowTemperature;
            emission.enumControlVariable = (short)HeatEmissionControlVariable.hecvNoControl;
            emission.enumPerformance = (short)P58Enums.P58HeatEmissionAirPerformance.hpAverage;

            emission.sNumControls = 0;
            emission.sNumFans = 0;
            emission.sNumPumps = 0;
        }

        /// <summary>
        /// The type's room height is the average collected for its height class.
        /// AnalyzeBuildingZones must therefore have run, or the value is 0.
        /// </summary>
        internal void SetHallWarmAirDefaults(P5HeatEmissionHallWarmAirHeating emission, bool upTo10m)
        {
            if (upTo10m)
            {
                emission.fRoomHeight = hallHeightUpTo10m;
            }
            else
            {
                emission.fRoomHeight = hallHeightAbove10m;
            }

            emission.enumHallEmissionType = (short)P58Enums.P58HeatEmissionHallHotAir.hehWarmAir;
            emission.enumAirDistributionType = (short)P58Enums.P58HeatEmissionAirDistributionType.hehadteF_ED;
            emission.enumPositionAirOutlet = (short)P58Enums.P58PositionAirOutlet.hehtiPAOClose;
            emission.enumControlType = (short)P58Enums.P58ControlType.tcManualPZ;
            emission.enumHallEmissionTypeDetailed = (short)P58Enums.P58HallEmissionHotAirType.hehtBlowingDevice;
            emission.enumBlowOffTemperature = (short)P58Enums.P58BlowOffTemperature.hehbtLower80;
            emission.bWithRecirculation = false;
            emission.enumHeatAirEmissionType = (short)P58Enums.P5HeatAirEmissionType.haetCondensingAppliance;
            emission.bHeatingDirect = true;
            emission.enumBurnerType = (short)P58Enums.P58HallBurnerType.heBConstantBlower;
            emission.bP_h_ce_aux_Standard = true;
        }

        /// <summary>
        /// Network and balancing are fixed. The building group and heating network type come from
        /// the input building parameters when the override flags are set. Otherwise they are copied
        /// from the first distribution of the first circuit in originalBuilding that has one. If no
        /// such circuit exists, those two values stay as they were.
        /// </summary>
        internal void SetDistributionDefaults(P5HeatDistribution distribution, DIN18599Building building)
        {
            distribution.enumNetworkType = (short)P58Enums.P5HdTemperatureDifferences.hdtdDT_35_25;
            distribution.enumHydraulicBalance = (short)P58Enums.P5HeatHydraulicBalances.hhbPressure22;

            P5HeatDistribution pCircuit = null;

            if (building.InputEnEV.bSetBuildingGroupForHeatingDistributionInReferenceBuilding)
            {
                distribution.enumBuildingGroup_design = building.BuildingParameters.enumBuildingGroupForHeating;
            }
            else
            {
                foreach (P5HeatWaterCircuit sCircuit in originalBuilding.CircuitHeatWater.Values)
                {
                    if ((sCircuit.Distributions.Count > 0) && (sCircuit.Distributions[0] is P5HeatDistribution))
                    {
                        pCircuit = (P5HeatDistribution)sCircuit.Distributions[0];
                        break;
                    }
                }
                if (pCircuit != null)
                {
                    distribution.enumBuildingGroup_design = pCircuit.enumBuildingGroup;
                }
            }

            if (building.InputEnEV.bSetNetTypeForHeatingDistributionInReferenceBuilding)
            {
                distribution.enumNetworkTypeHeating = building.InputEnEV.enumNetTypeForHeatingDistributionInReferenceBuilding;
            }
            else
            {
                // The same first circuit is found again. pCircuit may already hold it from the
                // building-group search.
                foreach (P5HeatWaterCircuit sCircuit in originalBuilding.CircuitHeatWater.Values)
                {
                    if ((sCircuit.Distributions.Count > 0) && (sCircuit.Distributions[0] is P5HeatDistribution))
                    {
                        pCircuit = (P5HeatDistribution)sCircuit.Distributions[0];
                        break;
                    }
                }
                if (pCircuit != null)
                {
                    distribution.enumNetworkTypeHeating = pCircuit.enumNetworkTypeHeating;
                }
            }
        }

        /// <summary>
        /// For the residential part the distribution type is forced from the electric flag; a
        /// non-residential distribution keeps its own type. Central distributions get circulation
        /// and standard settings, decentral ones get no circulation, and any other type is left
        /// unchanged.
        /// </summary>
        internal void SetDhwDistributionDefaults(P8DHWDistribution distribution, bool nonResidential, bool electrical)
        {
            if (!nonResidential)
            {
                if (electrical)
                {
                    distribution.enDistributionType = HdDistributionType.hddtDecentral;
                }
                else
                {
                    distribution.enDistributionType = HdDistributionType.hddtCentral;
                }
            }

            if (distribution.enDistributionType == HdDistributionType.hddtCentral)
            {
                distribution.enumCirculation = (short)P8DHWEnums.P8DHWCirculation.dhc1CirculationWithHotWaterLine;
                distribution.enumDHWSystemType = (short)P8DHWEnums.P8DHWDistributionSystem.hdsDHWSystem;
                distribution.bz_Standard = true;
            }
            else if (distribution.enDistributionType == HdDistributionType.hddtDecentral)
            {
                distribution.enumCirculation = (short)P8DHWEnums.P8DHWCirculation.dhc3NoCirculation;
            }
        }

        /// <summary>
        /// Applied to every pipe type the reference touches, including building-wide types reused
        /// by existing circuits.
        /// </summary>
        internal void SetPipeInsulation(P58CircuitPipe pipe)
        {
            pipe.enumPipeInsulation = (short)HeatingDHWPipeInsulation.hdiStandard;
        }

        /// <summary>
        /// Sets the standard U-value flag only; AddHeatWaterForACCircuits uses it for AC circuit
        /// pipes.
        /// </summary>
        internal void SetPipeStandardFlags(P58CircuitPipeComponent pipe)
        {
            pipe.bU_Standard = true;
        }

        /// <summary>
        /// Configures one pipe section by distribution kind, central or decentral, non-residential
        /// or residential part, and pipe type. Zone-ambient pipes link every heated zone of their
        /// part, and fall back to ambient type eNone when there are no such zones.
        /// </summary>
        internal void SetPipeDefaults(P58CircuitPipeComponent pipe, HeatingDHW heatingDhw, HdDistributionType distributionType, DIN18599Building building, bool nonResidential, P58Distribution distribution)
        {
            pipe.bU_Standard = true;

            //Heating
            if (heatingDhw == HeatingDHW.hdwHeating)
            {
                pipe.bAdoptGeometry = true;
                if (nonResidential == true)
                {
                    // For the non-residential part, the V section runs through an inhomogeneous
                    // area at tatINZ ambience. S and A sections run in a homogeneous area and take
                    // their ambience from the heated non-residential zones.
                    if (pipe.enumPipeType == (short)HeatingDHWPipes.hdaPipeV)
                    {
                        pipe.enumPositionType = (short)HeatingDHWPosition.hdpInhomogeneousAreaRC;
                        pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatINZ;
                    }
                    else
                    {
                        pipe.enumPositionType = (short)HeatingDHWPosition.hdpHomogeneousArea;
                        pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatZone;
                        // Zones are taken by position here, and each heated non-residential zone
                        // is added as an ambient link.
                        for (int n = 0; n < building.Zones.Count; n++)
                        {
                            P0Zone sZone = ((P0Zone)building.Zones[n]);
                            if (sZone.ResultsParameterZone.IsHeated && sZone.ResultsParameterZone.bIsNonResidentialZone)
                            {
                                ((P0AmbientZone)pipe.AmbientTemperature).NewAmbientZoneLink(sZone);
                            }
                        }
                        if (((P0AmbientZone)pipe.AmbientTemperature).AmbientZone.Count == 0)
                        {
                            pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.eNone;
                        }
                    }

                    float fL = 0;
                    pipe.bL_Standard = true;
                    // Asks the distribution calculator for the standard length from the
                    // non-residential heat supply geometry, pipe type, heating network type and
                    // building group. It needs a P5HeatDistribution, as the heating circuits pass.
                    fL = this.Calculators.CalculatorP58.m_CalculatorDistribution.Standard_L(
                        pipe.bL_Standard,
                        pipe.fL,
                        building.InputEnEV.GeometryHeatSupply,
                        pipe.enumPipeType,
                        (distribution as P5HeatDistribution).enumNetworkTypeHeating,
                        (distribution as P5HeatDistribution).enumBuildingGroup,
                        false,
                        0f);

                }
                else
                {

                    // For the residential part, all sections are homogeneous and ambient to the
                    // heated residential zones. Length uses the standard calculation with
                    // bL_StandardCalculate4107 set.
                    pipe.enumPositionType = (short)HeatingDHWPosition.hdpHomogeneousArea;
                    pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatZone;
                    for (int n = 0; n < building.Zones.Count; n++)
                    {
                        P0Zone sZone = ((P0Zone)building.Zones[n]);
                        if (sZone.ResultsParameterZone.IsHeated && !sZone.ResultsParameterZone.bIsNonResidentialZone)
                        {
                            ((P0AmbientZone)pipe.AmbientTemperature).NewAmbientZoneLink(sZone);
                        }
                    }
                    if (((P0AmbientZone)pipe.AmbientTemperature).AmbientZone.Count == 0)
                    {
                        pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.eNone;
                    }

                    pipe.bL_Standard = true;
                    pipe.bL_StandardCalculate4107 = true;
                }
            }

            //DHW
            if (heatingDhw == HeatingDHW.hdwDHW)
            {
                // Central DHW pipes for the non-residential part only get their position and a
                // non-shared installation. The ambience and length fields are not touched.
                if (distributionType == HdDistributionType.hddtCentral)
                {
                    if (nonResidential == true)
                    {

                        if (pipe.enumPipeType == (short)HeatingDHWPipes.hdaPipeV)
                        {
                            pipe.enumPositionType = (short)HeatingDHWPosition.hdpInhomogeneousAreaRC;
                        }
                        else
                        {
                            pipe.enumPositionType = (short)HeatingDHWPosition.hdpHomogeneousArea;
                        }
                        pipe.bSharedInstallation = false;

                    }
                    else
                    {
                        pipe.enumPositionType = (short)HeatingDHWPosition.hdpHomogeneousArea;
                        pipe.bSharedInstallation = true;
                        pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatZone;
                        for (int n = 0; n < building.Zones.Count; n++)
                        {
                            P0Zone sZone = ((P0Zone)building.Zones[n]);
                            if (sZone.ResultsParameterZone.IsHeated && !sZone.ResultsParameterZone.bIsNonResidentialZone)
                            {
                                ((P0AmbientZone)pipe.AmbientTemperature).NewAmbientZoneLink(sZone);
                            }
                        }
                        if (((P0AmbientZone)pipe.AmbientTemperature).AmbientZone.Count == 0)
                        {
                            pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.eNone;
                        }

                        pipe.bAdoptGeometry = true;

                        pipe.bL_Standard = true;
                        pipe.bL_StandardCalculate4107 = true;
                    }
                }
                else if (distributionType == HdDistributionType.hddtDecentral)
                {
                    if (nonResidential == true)
                    {
                        // Non-residential decentral DHW pipes get a fixed length instead of the
                        // standard one. The decentral count from Standard_n_decentral, for
                        // non-apartment use and the pipe's area, is multiplied by 6. For example,
                        // a result of 4 gives fL = 24.
                        pipe.enumDHWDecentralType = (short)HeatingDHWPipesDecentral.hdadTree8_10;

                        float fL;
                        fL = this.Calculators.CalculatorP58.m_CalculatorDistribution.Standard_n_decentral(
                            pipe.bn_decentral_Standard,
                            pipe.sn_decentral,
                            (short)RealEstate.reNonApartment,
                            pipe.Geometry.fA_NGF);
                        pipe.bL_Standard = false;
                        pipe.fL = fL * 6;

                    }
                    else
                    {
                        // Residential decentral DHW pipes keep the standard length and take the
                        // heated residential zones as ambience.
                        pipe.enumDHWDecentralType = (short)HeatingDHWPipesDecentral.hdadTree66_80;

                        pipe.bL_Standard = true;
                        pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatZone;
                        for (int n = 0; n < building.Zones.Count; n++)
                        {
                            P0Zone sZone = ((P0Zone)building.Zones[n]);
                            if (sZone.ResultsParameterZone.IsHeated && !sZone.ResultsParameterZone.bIsNonResidentialZone)
                            {
                                ((P0AmbientZone)pipe.AmbientTemperature).NewAmbientZoneLink(sZone);
                            }
                        }
                        if (((P0AmbientZone)pipe.AmbientTemperature).AmbientZone.Count == 0)
                        {
                            pipe.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.eNone;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Pump types are sized by the standard method with standard power and temperature
        /// difference.
        /// </summary>
        internal void SetCircuitPumpDefaults(P58CircuitPump pump)
        {
            pump.enumDimensioningPump = (short)P58Enums.HeatingPumpDesignings.hpdStandard;

            pump.bP_Pump_Standard = true;
            pump.bdeltatheta_z_Standard = true;
        }

        /// <summary>
        /// Component defaults for pumps of retained AC circuits: constant Δp, hydraulically
        /// balanced, intermittent, no overflow valve, and small water content.
        /// </summary>
        internal void SetCircuitPumpComponentDefaults(P58CircuitPumpComponent pump)
        {
            pump.enumPumpControl = (short)P58Enums.HeatingPumpControls.hpcDeltaPConstant;
            pump.bHydraulicBalance = true;
            pump.bIntermittendOperation = true;
            pump.bOverflowValve = false;
            pump.bWaterContentLess150mL = true;
            pump.bf_P_A_Standard = true;
            pump.bdeltap_WE_Standard = true;
        }

        /// <summary>
        /// Heating pumps get constant Δp, balancing and intermittent operation. The non-residential
        /// part computes a fixed maximum length, while the residential part keeps it standard. DHW
        /// pumps only set standard pressure-loss and, for the residential part, standard length and
        /// factor flags.
        /// </summary>
        internal void SetPumpComponentDefaults(P58CircuitPumpComponent pump, HeatingDHW heatingDhw, DIN18599Building building, bool nonResidential)
        {
            pump.enumPumpControl = (short)P58Enums.HeatingPumpControls.hpcDeltaPConstant;
            pump.bAdoptGeometry = true;

            if (heatingDhw == HeatingDHW.hdwHeating)
            {
                pump.bHydraulicBalance = true;
                pump.bIntermittendOperation = true;
                pump.bOverflowValve = false;
                if (nonResidential)
                {
                    // The maximum length comes from the non-residential heat supply geometry and
                    // the value 10. The standard flag is then turned off so the computed length is
                    // used.
                    pump.fL_max = this.Calculators.CalculatorP58.m_CalculatorDistribution.Standard_L_max(
                        pump.bL_max_Standard,
                        pump.fL_max,
                        building.InputEnEV.GeometryHeatSupply,
                        10);
                    pump.bL_max_Standard = false;
                    pump.bWaterContentLess150mL = false;
                }
                else
                {
                    pump.bL_max_Standard = true;
                    pump.bWaterContentLess150mL = true;
                }
                pump.bf_P_A_Standard = true;
                pump.bdeltap_WE_Standard = true;
            }
            else if (heatingDhw == HeatingDHW.hdwDHW)
            {
                pump.bAdoptGeometry = true;
                pump.bdeltap_App_Standard = true;
                if (!nonResidential)
                {
                    pump.bL_max_Standard = true;
                    pump.bf_P_A_Standard = true;
                    pump.bdeltap_WE_Standard = true;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the unit is required. Every failed check raises the same error, 44,
        /// whose text names the supply area. Processing continues afterwards and no flag is changed
        /// here.
        /// </summary>
        private void CheckSupplyGeometry(P0Geometry geometry, bool required, string supplyName)
        {
            if (required)
            {
                // Each dimension must exceed 0.0001 and the zone count sn_G must be at least 1.
                // For example, a width fB of 0 or an sn_G of 0 fails even when every other value
                // is set.
                if (geometry.fB <= 0.0001 || geometry.fL <= 0.0001 || geometry.fh_G <= 0.0001 || geometry.sn_G < 1 || geometry.fA_NGF <= 0.0001)
                {
                    if (this.ExtraInterfaces.theEvents != null)
                    {
                        this.ExtraInterfaces.theEvents.TriggerError(44, "EnEV_Error_0002", "Versorgungsbereich aller Zonen - " + supplyName, true);
                    }
                }
            }

        }

    }
}
