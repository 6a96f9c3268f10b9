/*
 * Root object of the building model. It owns tables keyed by ID for zones, units, circuits,
 * generators, storages, emissions, pumps, lighting controls, energy sources and user profiles,
 * plus geometry, climate, settings and result objects. Each New… method builds a component with
 * the given ID and name, stores it in its table under that ID and returns it. Each Get… method
 * returns null for a null ID and otherwise reads one table, while GetCircuit and GetUnitSafe
 * search several tables in a fixed order. After a calculation, ResetBuildingResultObjects replaces
 * the result objects, and TransferVentilationFromVersion4 copies the computed ventilation values
 * back into the inputs.
 */
using System;
using System.Runtime.InteropServices;
using BeldeRen;
using DIN18599DataModel.DIN18599IO;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P7Cooling;
using System.Collections.Generic;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class DIN18599Building : P0BaseClass
    {
        /// <summary>
        /// Leaves AdditionalInterfaces null. GetStandardClimaticZone dereferences it, so it must be
        /// assigned before that method is called.
        /// </summary>
        public DIN18599Building()
        {
        }

        /// <summary>
        /// Sets only the interfaces; the ID and name stay as the parameterless base constructor
        /// leaves them.
        /// </summary>
        public DIN18599Building(AdditionalInterfaces pAdditionalInterfaces)
        {
            AdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Passes the ID and name to the base constructor and keeps the interfaces for lookups and
        /// cloning.
        /// </summary>
        public DIN18599Building(string pID, string pName, AdditionalInterfaces pAdditionalInterfaces)
            : base(pID, pName)
        {
            AdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// The key is the source's own strObjectID at the time of the call, not a separate
        /// parameter. A null source throws when its ID is read.
        /// </summary>
        public void AddEnergySource(P1EnergySource pEnergySource)
        {
            EnergySources[pEnergySource.strObjectID] = pEnergySource;
        }

        /// <summary>
        /// As with AddEnergySource, the table key is the profile's own strObjectID, and a null
        /// profile throws when its ID is read.
        /// </summary>
        public void AddUserProfile(P10UserProfile pUserProfile)
        {
            UserProfiles[pUserProfile.strObjectID] = pUserProfile;
        }

        /// <summary>
        /// The kernel's interfaces the building is calculated with; not part of a stored or copied
        /// building.
        /// </summary>
        [field: NonSerialized]
        public AdditionalInterfaces AdditionalInterfaces { get; set; }
        /// <summary>
        /// Keyed by the ID given to NewArtificialLighting.
        /// </summary>
        public IBPHashtable<P4ArtificialLighting> ArtificialLightings { get; set; } = new IBPHashtable<P4ArtificialLighting>();
        public BuildingAreaAndVolume BuildingAreaAndVolume { get; set; } = new BuildingAreaAndVolume();
        public P0Geometry BuildingGeometry { get; set; } = new P0Geometry();
        public BuildingParameters BuildingParameters { get; set; } = new BuildingParameters();
        public IBPHashtable<P7AirCircuit> CircuitAir { get; set; } = new IBPHashtable<P7AirCircuit>();
        public IBPHashtable<P7ColdWaterCircuit> CircuitColdWater { get; set; } = new IBPHashtable<P7ColdWaterCircuit>();
        public IBPHashtable<P7ColdWaterForACCircuit> CircuitColdWaterAC { get; set; } = new IBPHashtable<P7ColdWaterForACCircuit>();
        public IBPHashtable<P6CoolingCircuit> CircuitCoolingRV { get; set; } = new IBPHashtable<P6CoolingCircuit>();
        public IBPHashtable<P8DHWCircuit> CircuitDHW { get; set; } = new IBPHashtable<P8DHWCircuit>();
        public IBPHashtable<P6HeatAirCircuit> CircuitHeatAirRV { get; set; } = new IBPHashtable<P6HeatAirCircuit>();
        public IBPHashtable<P5HeatWaterCircuit> CircuitHeatWater { get; set; } = new IBPHashtable<P5HeatWaterCircuit>();
        public IBPHashtable<P5HeatWaterForACCircuit> CircuitHeatWaterAC { get; set; } = new IBPHashtable<P5HeatWaterForACCircuit>();
        public IBPHashtable<P5HeatWaterForChillerCircuit> CircuitHeatWaterChiller { get; set; } = new IBPHashtable<P5HeatWaterForChillerCircuit>();
        public P10ClimaticZone ClimaticZone { get; set; } = new P10ClimaticZone();
        /// <summary>
        /// Nothing is copied here. The whole copy is made by IO.CloneBuilding, which is constructed
        /// with this building's AdditionalInterfaces.
        /// </summary>
        public DIN18599Building CloneThis()
        {
            return new IO(AdditionalInterfaces).CloneBuilding(this);
        }

        public P0MonthlyValue Co2BalanceAtSystemBoundary { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Each DeleteAll… method clears exactly one table and touches no other. Units, circuits or
        /// UnitCircuitInterrelation may still refer to the removed IDs afterwards.
        /// </summary>
        public void DeleteAllCircuitsAir()
        {
            CircuitAir.Clear();
        }

        public void DeleteAllCircuitsColdWater()
        {
            CircuitColdWater.Clear();
        }

        public void DeleteAllCircuitsColdWaterForAC()
        {
            CircuitColdWaterAC.Clear();
        }

        public void DeleteAllCircuitsCoolingRV()
        {
            CircuitCoolingRV.Clear();
        }

        public void DeleteAllCircuitsHeatAirRV()
        {
            CircuitHeatAirRV.Clear();
        }

        public void DeleteAllCircuitsHeatWater()
        {
            CircuitHeatWater.Clear();
        }

        public void DeleteAllCircuitsHeatWaterForAC()
        {
            CircuitHeatWaterAC.Clear();
        }

        public void DeleteAllCircuitsHeatWaterForChiller()
        {
            CircuitHeatWaterChiller.Clear();
        }

        public void DeleteAllCircuitsHeatWaterForRV()
        {
            CircuitHeatWaterRV.Clear();
        }

        public void DeleteAllUnitsAC()
        {
            UnitAC.Clear();
        }

        public void DeleteAllUnitsCooling()
        {
            UnitCooling.Clear();
        }

        public void DeleteAllUnitsDHW()
        {
            UnitDHW.Clear();
        }

        public void DeleteAllUnitsHeating()
        {
            UnitHeating.Clear();
        }

        public void DeleteAllUnitsRV()
        {
            UnitRV.Clear();
        }

        /// <summary>
        /// Removes the single entry keyed by pID. Unlike the Get… methods, there is no null check
        /// before the table is called.
        /// </summary>
        public void DeleteCircuitDHW(string pID)
        {
            CircuitDHW.Remove(pID);
        }

        public void DeleteUnitDHW(string pID)
        {
            UnitDHW.Remove(pID);
        }

        public void DeleteUserProfile(string pID)
        {
            UserProfiles.Remove(pID);
        }

        /// <summary>
        /// Filled by AddEnergySource and NewEnergySource and read by GetEnergySource and
        /// GetEnergySourceOrDefault.
        /// </summary>
        public IBPHashtable<P1EnergySource> EnergySources { get; set; } = new IBPHashtable<P1EnergySource>();
        /// <summary>
        /// Has no initializer, so it is null until ResetBuildingResultObjects runs; the same holds
        /// for NetEnergy and PrimaryEnergy.
        /// </summary>
        public P1FinalEnergyBuilding FinalEnergy { get; set; }
        /// <summary>
        /// The four GetAll… methods each return the Values of one unit table. There is no such
        /// method for UnitRV or for the circuit tables.
        /// </summary>
        public List<P7ACSystemUnit> GetAllACUnits()
        {
            return UnitAC.Values;
        }

        public List<P7ColdGenerationUnit> GetAllColdGenerationUnits()
        {
            return UnitCooling.Values;
        }

        public List<P8DHWGenerationUnit> GetAllDHWGenerationUnits()
        {
            return UnitDHW.Values;
        }

        public List<P5HeatGenerationUnit> GetAllHeatGenerationUnits()
        {
            return UnitHeating.Values;
        }

        /// <summary>
        /// Searches the ten circuit tables in the listed order and returns the first match as
        /// P0CircuitHVAC. If the same ID is in two tables, the earlier table wins: an ID in both
        /// CircuitHeatWater and CircuitDHW returns the heat water circuit. A null ID, or an ID in
        /// no table, gives null.
        /// </summary>
        public P0CircuitHVAC GetCircuit(string pID)
        {
            // Holding the typed tables as the non-generic IBPHashtable lets one loop check all of
            // them.
            IBPHashtable[] theTables = { CircuitHeatWater, CircuitHeatWaterAC, CircuitHeatWaterChiller, CircuitHeatWaterRV, CircuitDHW,
                CircuitHeatAirRV, CircuitAir, CircuitColdWater, CircuitColdWaterAC, CircuitCoolingRV };
            foreach (IBPHashtable theTable in theTables)
            {
                // The null check is inside the loop, so a null ID fails every test and the method
                // ends at the final return null.
                if (pID != null && theTable.Contains(pID))
                {
                    // The cast throws InvalidCastException for any entry that does not derive from
                    // P0CircuitHVAC.
                    return (P0CircuitHVAC)((IBPHashtable)theTable)[(object)pID];
                }
            }
            return null;
        }

        /// <summary>
        /// Each typed getter returns null for a null ID and otherwise uses the table's indexer. The
        /// result for an unknown ID is whatever that indexer gives.
        /// </summary>
        public P7AirCircuit GetCircuitAir(string pID)
        {
            return pID == null ? null : CircuitAir[pID];
        }

        public P7ColdWaterCircuit GetCircuitColdWater(string pID)
        {
            return pID == null ? null : CircuitColdWater[pID];
        }

        public P7ColdWaterForACCircuit GetCircuitColdWaterForAC(string pID)
        {
            return pID == null ? null : CircuitColdWaterAC[pID];
        }

        public P6CoolingCircuit GetCircuitCoolingRV(string pID)
        {
            return pID == null ? null : CircuitCoolingRV[pID];
        }

        public P8DHWCircuit GetCircuitDHW(string pID)
        {
            return pID == null ? null : CircuitDHW[pID];
        }

        public P6HeatAirCircuit GetCircuitHeatAirRV(string pID)
        {
            return pID == null ? null : CircuitHeatAirRV[pID];
        }

        public P5HeatWaterCircuit GetCircuitHeatWater(string pID)
        {
            return pID == null ? null : CircuitHeatWater[pID];
        }

        public P5HeatWaterForACCircuit GetCircuitHeatWaterForAC(string pID)
        {
            return pID == null ? null : CircuitHeatWaterAC[pID];
        }

        public P5HeatWaterForChillerCircuit GetCircuitHeatWaterForChiller(string pID)
        {
            return pID == null ? null : CircuitHeatWaterChiller[pID];
        }

        public P5HeatWaterForRVCircuit GetCircuitHeatWaterForRV(string pID)
        {
            return pID == null ? null : CircuitHeatWaterRV[pID];
        }

        public P1EnergySource GetEnergySource(string pID)
        {
            return pID == null ? null : EnergySources[pID];
        }

        /// <summary>
        /// Falls back to pDefault both for a null ID and when the lookup yields null. For example,
        /// GetEnergySourceOrDefault(null, s) returns s.
        /// </summary>
        public P1EnergySource GetEnergySourceOrDefault(string pID, P1EnergySource pDefault)
        {
            return GetEnergySource(pID) ?? pDefault;
        }

        /// <summary>
        /// HeatGenerators holds several generator types, and 'as' gives null when the entry with
        /// this ID is of another type, such as a solar generator asked for as a boiler.
        /// </summary>
        public P58HeatGeneratorBoiler GetHeatGeneratorBoiler(string pID)
        {
            return pID == null ? null : HeatGenerators[pID] as P58HeatGeneratorBoiler;
        }

        public P58HeatGeneratorSorptionHeatPump GetHeatGeneratorSorptionHeatPump(string pID)
        {
            return pID == null ? null : HeatGenerators[pID] as P58HeatGeneratorSorptionHeatPump;
        }

        /// <summary>
        /// Does not search this building's tables; it asks the method parameters in
        /// AdditionalInterfaces and passes pID on unchecked.
        /// </summary>
        public P10ClimaticZone GetStandardClimaticZone(string pID)
        {
            return AdditionalInterfaces.theP10MethodParameters.GetStandardClimaticZone(pID);
        }

        public P7ACSystemUnit GetUnitAC(string pID)
        {
            return pID == null ? null : UnitAC[pID];
        }

        public P7ColdGenerationUnit GetUnitCooling(string pID)
        {
            return pID == null ? null : UnitCooling[pID];
        }

        public P8DHWGenerationUnit GetUnitDHW(string pID)
        {
            return pID == null ? null : UnitDHW[pID];
        }

        public P5HeatGenerationUnit GetUnitHeating(string pID)
        {
            return pID == null ? null : UnitHeating[pID];
        }

        public P6RVSystemUnit GetUnitRV(string pID)
        {
            return pID == null ? null : UnitRV[pID];
        }

        /// <summary>
        /// The heating, hot-water, ventilation, cooling or air-conditioning unit with this ID, or
        /// null when there is none.
        /// </summary>
        public P0BaseClass GetUnitSafe(string pID)
        {
            // Checks the unit tables in this order, and the first table that contains the ID wins.
            IBPHashtable[] theTables = { UnitHeating, UnitDHW, UnitRV, UnitCooling, UnitAC };
            foreach (IBPHashtable theTable in theTables)
            {
                if (pID != null && theTable.Contains(pID))
                {
                    // Returning P0BaseClass lets one method serve every unit type; callers must
                    // cast to the specific unit type themselves.
                    return (P0BaseClass)theTable[(object)pID];
                }
            }
            return null;
        }

        public P10UserProfile GetUserProfile(string pID)
        {
            return pID == null ? null : UserProfiles[pID];
        }

        public P0Zone GetZone(string pID)
        {
            return pID == null ? null : Zones[pID];
        }

        public InputEnEV InputEnEV { get; set; } = new InputEnEV();
        public bool IsReferenceBuilding { get; set; }
        public P1NetEnergy NetEnergy { get; set; }
        /// <summary>
        /// Each factory keys the new object by pID, the same value it writes into strObjectID, so
        /// the key and the object's ID agree when it is created.
        /// </summary>
        public P4ArtificialLighting NewArtificialLighting(string pID, string pName)
        {
            P4ArtificialLighting theNew = new P4ArtificialLighting { strObjectID = pID, strName = pName };
            ArtificialLightings[pID] = theNew;
            return theNew;
        }

        public P7ColdWaterCircuit NewCircuitColdWater(string pID, string pName)
        {
            P7ColdWaterCircuit theNew = new P7ColdWaterCircuit { strObjectID = pID, strName = pName };
            CircuitColdWater[pID] = theNew;
            return theNew;
        }

        public P7ColdWaterForACCircuit NewCircuitColdWaterAC(string pID, string pName)
        {
            P7ColdWaterForACCircuit theNew = new P7ColdWaterForACCircuit { strObjectID = pID, strName = pName };
            CircuitColdWaterAC[pID] = theNew;
            return theNew;
        }

        public P8DHWCircuit NewCircuitDHW(string pID, string pName)
        {
            P8DHWCircuit theNew = new P8DHWCircuit { strObjectID = pID, strName = pName };
            CircuitDHW[pID] = theNew;
            return theNew;
        }

        public P6HeatAirCircuit NewCircuitHeatAirRV(string pID, string pName)
        {
            P6HeatAirCircuit theNew = new P6HeatAirCircuit { strObjectID = pID, strName = pName };
            CircuitHeatAirRV[pID] = theNew;
            return theNew;
        }

        public P5HeatWaterCircuit NewCircuitHeatWater(string pID, string pName)
        {
            P5HeatWaterCircuit theNew = new P5HeatWaterCircuit { strObjectID = pID, strName = pName };
            CircuitHeatWater[pID] = theNew;
            return theNew;
        }

        public P7ColdGenerator NewColdGenerator(string pID, string pName)
        {
            P7ColdGenerator theNew = new P7ColdGenerator { strObjectID = pID, strName = pName };
            ColdGenerators[pID] = theNew;
            return theNew;
        }

        /// <summary>
        /// DHW emissions, ventilation air emissions and the P5 heat emissions all share
        /// HeatEmissions, so their IDs share one key space.
        /// </summary>
        public P8DHWEmission NewDHWEmission(string pID, string pName)
        {
            P8DHWEmission theNew = new P8DHWEmission { strObjectID = pID, strName = pName };
            HeatEmissions[pID] = theNew;
            return theNew;
        }

        /// <summary>
        /// Electric DHW generators share HeatGenerators, and so its key space, with the boiler,
        /// hall and solar generators.
        /// </summary>
        public P8DHWGeneratorElectric NewDHWGeneratorElectric(string pID, string pName)
        {
            P8DHWGeneratorElectric theNew = new P8DHWGeneratorElectric { strObjectID = pID, strName = pName };
            HeatGenerators[pID] = theNew;
            return theNew;
        }

        /// <summary>
        /// Cold water emissions and AC cold water emissions share P7Emissions, so their IDs share
        /// one key space.
        /// </summary>
        public P7ColdWaterEmission NewEmissionColdWater(string pID, string pName)
        {
            P7ColdWaterEmission theNew = new P7ColdWaterEmission { strObjectID = pID, strName = pName };
            P7Emissions[pID] = theNew;
            return theNew;
        }

        public P7ColdWaterForACEmission NewEmissionColdWaterAC(string pID, string pName)
        {
            P7ColdWaterForACEmission theNew = new P7ColdWaterForACEmission { strObjectID = pID, strName = pName };
            P7Emissions[pID] = theNew;
            return theNew;
        }

        public P6HeatAirEmission NewEmissionHeatAirRV(string pID, string pName)
        {
            P6HeatAirEmission theNew = new P6HeatAirEmission { strObjectID = pID, strName = pName };
            HeatEmissions[pID] = theNew;
            return theNew;
        }

        /// <summary>
        /// Unlike the other factories, this one passes every value to the P1EnergySource
        /// constructor; the table key is still pID.
        /// </summary>
        public P1EnergySource NewEnergySource(string pID, string pName, CategoryEnergySource pCategory, TypeOfEnergySource pTypeOfEnergySource, float pf_p_total, float pf_p_notRenewable, float pf_HS_HI)
        {
            P1EnergySource theNew = new P1EnergySource(pID, pName, pCategory, pTypeOfEnergySource, pf_p_total, pf_p_notRenewable, pf_HS_HI);
            EnergySources[pID] = theNew;
            return theNew;
        }

        public P5HeatEmissionAir NewHeatEmissionAir(string pID, string pName)
        {
            P5HeatEmissionAir theNew = new P5HeatEmissionAir { strObjectID = pID, strName = pName };
            HeatEmissions[pID] = theNew;
            return theNew;
        }

        public P5HeatEmissionHallWarmAirHeating NewHeatEmissionHallWarmAir(string pID, string pName)
        {
            P5HeatEmissionHallWarmAirHeating theNew = new P5HeatEmissionHallWarmAirHeating { strObjectID = pID, strName = pName };
            HeatEmissions[pID] = theNew;
            return theNew;
        }

        public P5HeatEmissionWaterRadiator NewHeatEmissionWaterRadiator(string pID, string pName)
        {
            P5HeatEmissionWaterRadiator theNew = new P5HeatEmissionWaterRadiator { strObjectID = pID, strName = pName };
            HeatEmissions[pID] = theNew;
            return theNew;
        }

        public P58HeatGeneratorBoiler NewHeatGeneratorBoiler(string pID, string pName)
        {
            P58HeatGeneratorBoiler theNew = new P58HeatGeneratorBoiler { strObjectID = pID, strName = pName };
            HeatGenerators[pID] = theNew;
            return theNew;
        }

        public P5HeatGeneratorHallHeatingDecentral NewHeatGeneratorHallDecentral(string pID, string pName)
        {
            P5HeatGeneratorHallHeatingDecentral theNew = new P5HeatGeneratorHallHeatingDecentral { strObjectID = pID, strName = pName };
            HeatGenerators[pID] = theNew;
            return theNew;
        }

        public P58HeatGeneratorSolar NewHeatGeneratorSolar(string pID, string pName)
        {
            P58HeatGeneratorSolar theNew = new P58HeatGeneratorSolar { strObjectID = pID, strName = pName };
            HeatGenerators[pID] = theNew;
            return theNew;
        }

        public P58Storage NewHeatStorage(string pID, string pName)
        {
            P58Storage theNew = new P58Storage { strObjectID = pID, strName = pName };
            HeatStorages[pID] = theNew;
            return theNew;
        }

        public P58CircuitPipe NewHeatingCircuitPipe(string pID, string pName)
        {
            P58CircuitPipe theNew = new P58CircuitPipe { strObjectID = pID, strName = pName };
            P58CircuitPipes[pID] = theNew;
            return theNew;
        }

        public P58CircuitPump NewHeatingCircuitPump(string pID, string pName)
        {
            P58CircuitPump theNew = new P58CircuitPump { strObjectID = pID, strName = pName };
            P58CircuitPumps[pID] = theNew;
            return theNew;
        }

        public P4LightingControl NewLightingControl(string pID, string pName)
        {
            P4LightingControl theNew = new P4LightingControl { strObjectID = pID, strName = pName };
            LightingControls[pID] = theNew;
            return theNew;
        }

        public P7CircuitPump NewP7CircuitPump(string pID, string pName)
        {
            P7CircuitPump theNew = new P7CircuitPump { strObjectID = pID, strName = pName };
            P7CircuitPumps[pID] = theNew;
            return theNew;
        }

        public P7ColdGenerationUnit NewUnitCooling(string pID, string pName)
        {
            P7ColdGenerationUnit theNew = new P7ColdGenerationUnit { strObjectID = pID, strName = pName };
            UnitCooling[pID] = theNew;
            return theNew;
        }

        public P8DHWGenerationUnit NewUnitDHW(string pID, string pName)
        {
            P8DHWGenerationUnit theNew = new P8DHWGenerationUnit { strObjectID = pID, strName = pName };
            UnitDHW[pID] = theNew;
            return theNew;
        }

        public P5HeatGenerationUnit NewUnitHeating(string pID, string pName)
        {
            P5HeatGenerationUnit theNew = new P5HeatGenerationUnit { strObjectID = pID, strName = pName };
            UnitHeating[pID] = theNew;
            return theNew;
        }

        /// <summary>
        /// This is the only factory that also sets a back-reference to this building on the new
        /// object.
        /// </summary>
        public P6RVSystemUnit NewUnitRV(string pID, string pName)
        {
            P6RVSystemUnit theNew = new P6RVSystemUnit { strObjectID = pID, strName = pName, Building = this };
            UnitRV[pID] = theNew;
            return theNew;
        }

        /// <summary>
        /// The generator, storage, emission, pump and lighting-control types of the building; the
        /// components of units and circuits name them by ID.
        /// </summary>
        public IBPHashtable<P58HeatGenerator> HeatGenerators { get; set; } = new IBPHashtable<P58HeatGenerator>();
        public IBPHashtable<P58Storage> HeatStorages { get; set; } = new IBPHashtable<P58Storage>();
        public IBPHashtable<P58Emission> HeatEmissions { get; set; } = new IBPHashtable<P58Emission>();
        public IBPHashtable<P7ColdGenerator> ColdGenerators { get; set; } = new IBPHashtable<P7ColdGenerator>();
        public IBPHashtable<P7CircuitPump> P7CircuitPumps { get; set; } = new IBPHashtable<P7CircuitPump>();
        public IBPHashtable<P4LightingControl> LightingControls { get; set; } = new IBPHashtable<P4LightingControl>();
        /// <summary>
        /// Listed here among the component tables, but GetCircuit and GetCircuitHeatWaterForRV read
        /// it as one of the circuit tables.
        /// </summary>
        public IBPHashtable<P5HeatWaterForRVCircuit> CircuitHeatWaterRV { get; set; } = new IBPHashtable<P5HeatWaterForRVCircuit>();
        public IBPHashtable<P58CircuitPipe> P58CircuitPipes { get; set; } = new IBPHashtable<P58CircuitPipe>();
        public IBPHashtable<P58CircuitPump> P58CircuitPumps { get; set; } = new IBPHashtable<P58CircuitPump>();
        public IBPHashtable<P7Emission> P7Emissions { get; set; } = new IBPHashtable<P7Emission>();
        public P1PrimaryEnergyBuilding PrimaryEnergy { get; set; }
        /// <summary>
        /// Replaces the four result objects with new ones instead of clearing them. References held
        /// elsewhere to the old objects keep the old values, and ResultsEnEV13 and ResultsGEG20 are
        /// left as they are.
        /// </summary>
        public void ResetBuildingResultObjects()
        {
            ResultsParameterBuilding = new ResultsParameterBuilding();
            NetEnergy = new P1NetEnergy();
            // FinalEnergy is the only result object that is built with this building passed in.
            FinalEnergy = new P1FinalEnergyBuilding(this);
            PrimaryEnergy = new P1PrimaryEnergyBuilding();
        }

        /// <summary>
        /// Has no initializer, and ResetBuildingResultObjects does not set it, so it stays null
        /// until assigned from outside; the same holds for ResultsGEG20.
        /// </summary>
        public ResultsEnEV09Building ResultsEnEV13 { get; set; }
        public ResultsGEG20Building ResultsGEG20 { get; set; }
        public ResultsParameterBuilding ResultsParameterBuilding { get; set; } = new ResultsParameterBuilding();
        public BuildingSettings Settings { get; set; } = new BuildingSettings();
        public SimplifiedGeometryAssigningFromBuilding SimplifiedGeometryAssigningFromBuilding { get; set; } = new SimplifiedGeometryAssigningFromBuilding();
        /// <summary>
        /// Takes the residential ventilation values that the calculation (the kernel's, which runs
        /// first) has determined into the inputs of the building, so that it carries them
        /// explicitly: the supply and exhaust air change rates of each ventilation domain, the
        /// zone's share of heating covered by the ventilation, and the heat recovery efficiency
        /// (annual and monthly) of the ventilation unit that supplies the zone. Zones without
        /// domains and domains without results stay as they are.
        /// </summary>
        public void TransferVentilationFromVersion4()
        {
            // Each zone is handled on its own, with its own share, domains and unit lookup.
            foreach (P0Zone lZone in Zones.Values)
            {
                P0ZoneVentilation lVentilation = lZone.ZoneVentilation;
                if (lVentilation.DomainsForMechanicalVentilationForResidentialZones.Count == 0)
                {
                    continue;
                }
                // The share is copied before the domains are visited, so it is taken over even
                // when no domain has results.
                lVentilation.fShareHeatingByRV_design = lVentilation.fShareHeatingByRV;
                // Looked up once per zone. GetUnitRVOfZone returns only the first matching unit,
                // so a second unit serving the same zone gets no values.
                P6RVSystemUnit lUnit = GetUnitRVOfZone(lZone.strObjectID);
                foreach (P6RVDomain lDomain in lVentilation.DomainsForMechanicalVentilationForResidentialZones)
                {
                    P6RVDomainResultsParameter lResults = lDomain.ResultsParameterRVDomain;
                    if (lResults == null)
                    {
                        continue;
                    }
                    // The design rates take the computed values even when these are 0, because
                    // only a missing results object is skipped.
                    lDomain.fn_mech_ZUL_design = lResults.fn_mech_ZUL;
                    lDomain.fn_mech_ABL_design = lResults.fn_mech_ABL;
                    // With several domains, each one that has a linked unit overwrites the unit's
                    // efficiencies, so the last such domain decides the final values.
                    if (lUnit != null && lResults.LinkedRVUnit != null)
                    {
                        lUnit.feta_WRG = lResults.LinkedRVUnit.feta_WRG;
                        // Copies the monthly array so the input unit holds its own values, and
                        // later writes to the result array do not reach it.
                        lUnit.feta_WUET_mth = (float[])lResults.LinkedRVUnit.feta_WUET_mth.fValues.Clone();
                    }
                }
            }
        }

        /// <summary>
        /// The residential ventilation unit whose air circuit has an emitter linked to the zone, or
        /// null.
        /// </summary>
        private P6RVSystemUnit GetUnitRVOfZone(string pZoneID)
        {
            // Walks every RV unit, then each air circuit related to it through
            // UnitCircuitInterrelation, then each circuit's emissions, looking for a link to the
            // zone. The first match in iteration order wins: two units feeding one zone yield
            // whichever comes first in UnitRV.Values.
            foreach (P6RVSystemUnit lUnit in UnitRV.Values)
            {
                // Reading the property binds the interrelation to this building before it is
                // queried.
                foreach (P6HeatAirCircuit lCircuit in UnitCircuitInterrelation.GetAllRelatedCircuitsHeatAirRV(lUnit.strObjectID))
                {
                    foreach (P58EmissionComponent lEmission in lCircuit.Emissions)
                    {
                        if (lEmission.strIDLink == pZoneID)
                        {
                            return lUnit;
                        }
                    }
                }
            }
            return null;
        }

        public IBPHashtable<P7ACSystemUnit> UnitAC { get; set; } = new IBPHashtable<P7ACSystemUnit>();
        /// <summary>
        /// The getter writes Building = this on every read. Whatever object was assigned, even one
        /// taken from another building, is bound to the building that reads it before it is
        /// returned.
        /// </summary>
        public P0UnitCircuitInterrelation UnitCircuitInterrelation
        {
            get { m_UnitCircuitInterrelation.Building = this; return m_UnitCircuitInterrelation; }
            // Stores the value as it is given; after null is assigned, the next read throws when
            // it sets Building.
            set { m_UnitCircuitInterrelation = value; }
        }
        /// <summary>
        /// Created together with the building, so the getter never starts from null unless null is
        /// assigned through the setter.
        /// </summary>
        private P0UnitCircuitInterrelation m_UnitCircuitInterrelation = new P0UnitCircuitInterrelation();
        public IBPHashtable<P7ColdGenerationUnit> UnitCooling { get; set; } = new IBPHashtable<P7ColdGenerationUnit>();
        public IBPHashtable<P8DHWGenerationUnit> UnitDHW { get; set; } = new IBPHashtable<P8DHWGenerationUnit>();
        public IBPHashtable<P5HeatGenerationUnit> UnitHeating { get; set; } = new IBPHashtable<P5HeatGenerationUnit>();
        public IBPHashtable<P6RVSystemUnit> UnitRV { get; set; } = new IBPHashtable<P6RVSystemUnit>();
        public UnitRenewable UnitRenewable { get; set; } = new UnitRenewable();
        public IBPHashtable<P10UserProfile> UserProfiles { get; set; } = new IBPHashtable<P10UserProfile>();
        public P2ZoneInterrelationMatrix ZoneInterrelation { get; set; } = new P2ZoneInterrelationMatrix();
        public IBPHashtable<P0Zone> Zones { get; set; } = new IBPHashtable<P0Zone>();
        public string strCurrentVersion { get; set; }
    }
}
