using System;
using System.Runtime.InteropServices;
using BeldeRen;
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
        public void AddEnergySource(P1EnergySource pTheEnergySource)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void AddUserProfile(P10UserProfile pUserProfileNew)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public AdditionalInterfaces AdditionalInterfaces { get; set; }
        public IBPHashtable<P4ArtificialLighting> ArtificialLightings { get; set; } = new IBPHashtable<P4ArtificialLighting>();
        public BuildingAreaAndVolume BuildingAreaAndVolume { get; set; } = new BuildingAreaAndVolume();
        public P0Geometry BuildingGeometry { get; set; } = new P0Geometry();
        public BuildingParameters BuildingParameters { get; set; } = new BuildingParameters();
        public IBPHashtable<P7AirCircuit> CircuitAir { get; set; } = new IBPHashtable<P7AirCircuit>();
        public IBPHashtable<P7ColdWaterCircuit> CircuitColdWater { get; set; } = new IBPHashtable<P7ColdWaterCircuit>();
        public IBPHashtable<P7ColdWaterForACCircuit> CircuitColdWaterAC { get; set; } = new IBPHashtable<P7ColdWaterForACCircuit>();
        public IBPHashtable<P6CoolingCircuit> CircuitCoolingRV { get; set; } = new IBPHashtable<P6CoolingCircuit>();
        public IBPHashtable<P8DHWCircuit> CircuitDHW { get; set; } = new IBPHashtable<P8DHWCircuit>();
        public IBPHashtable CircuitHeatAirRV { get; set; } = new IBPHashtable();
        public IBPHashtable<P5Circuit> CircuitHeatWater { get; set; } = new IBPHashtable<P5Circuit>();
        public IBPHashtable<P5HeatWaterForACCircuit> CircuitHeatWaterAC { get; set; } = new IBPHashtable<P5HeatWaterForACCircuit>();
        public IBPHashtable<P5HeatWaterForChillerCircuit> CircuitHeatWaterChiller { get; set; } = new IBPHashtable<P5HeatWaterForChillerCircuit>();
        public P10ClimaticZone ClimaticZone { get; set; } = new P10ClimaticZone();
        public DIN18599Building CloneThis()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue Co2BalanceAtSystemBoundary { get; set; } = new P0MonthlyValue();
        public void DeleteAllCircuitsAir()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsColdWater()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsColdWaterForAC()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsCoolingRV()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsHeatAirRV()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsHeatWater()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsHeatWaterForAC()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsHeatWaterForChiller()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllCircuitsHeatWaterForRV()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllUnitsAC()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllUnitsCooling()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllUnitsDHW()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllUnitsHeating()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllUnitsRV()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteCircuitDHW(string pSDHWCircuit)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteUnitDHW(string pValue1)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteUserProfile(string pStrKey)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPHashtable<P1EnergySource> EnergySources { get; set; } = new IBPHashtable<P1EnergySource>();
        public P1FinalEnergyBuilding FinalEnergy { get; set; }
        public List<P7ACSystemUnit> GetAllACUnits()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public List<P7ColdGenerationUnit> GetAllColdGenerationUnits()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public List<P8DHWGenerationUnit> GetAllDHWGenerationUnits()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public List<P5HeatGenerationUnit> GetAllHeatGenerationUnits()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58Circuit GetCircuit(object pStrParentID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7AirCircuit GetCircuitAir(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdWaterCircuit GetCircuitColdWater(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdWaterForACCircuit GetCircuitColdWaterForAC(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P6CoolingCircuit GetCircuitCoolingRV(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWCircuit GetCircuitDHW(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P6HeatAirCircuit GetCircuitHeatAirRV(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatWaterCircuit GetCircuitHeatWater(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatWaterForACCircuit GetCircuitHeatWaterForAC(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatWaterForChillerCircuit GetCircuitHeatWaterForChiller(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatWaterForRVCircuit GetCircuitHeatWaterForRV(object pStrCircuitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P1EnergySource GetEnergySource(string pStrEnergySource)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P1EnergySource GetEnergySourceOrDefault(string pStrEnergySourceProd, object pEnergySourceIDForHeating)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58HeatGeneratorBoiler GetHeatGeneratorBoiler(object pStrGeneratorID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58HeatGeneratorSorptionHeatPump GetHeatGeneratorSorptionHeatPump(object pStrGeneratorID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object GetStandardClimaticZone(string pValue1)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ACSystemUnit GetUnitAC(object pStrZoneID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdGenerationUnit GetUnitCooling(object pStrZoneID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWGenerationUnit GetUnitDHW(object pStrLinkedDHWUnitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatGenerationUnit GetUnitHeating(object pStrLinkingHeatUnitID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P6RVSystemUnit GetUnitRV(string pStrIDLink)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P10UserProfile GetUserProfile(string pText)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0Zone GetZone(string pStrZoneIDWhereDemandIsDefined)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public InputEnEV InputEnEV { get; set; } = new InputEnEV();
        public bool IsReferenceBuilding { get; set; }
        public P1NetEnergy NetEnergy { get; set; }
        public P4ArtificialLighting NewArtificialLighting(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdWaterCircuit NewCircuitColdWater(string pColdWaterCircuitId, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdWaterForACCircuit NewCircuitColdWaterAC(string pColdWaterACCircuitId, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWCircuit NewCircuitDHW(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P6HeatAirCircuit NewCircuitHeatAirRV(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatWaterCircuit NewCircuitHeatWater(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdGenerator NewColdGenerator(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWEmission NewDHWEmission(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWGeneratorElectric NewDHWGeneratorElectric(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdWaterEmission NewEmissionColdWater(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdWaterForACEmission NewEmissionColdWaterAC(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P6HeatAirEmission NewEmissionHeatAirRV(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object NewEnergySource(string pValue1, string pValue2, object pNotRenewable, object pProductionOnSite, object pFf_p, object pFf_p2, int pValue7)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatEmissionAir NewHeatEmissionAir(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatEmissionHallWarmAirHeating NewHeatEmissionHallWarmAir(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatEmissionWaterRadiator NewHeatEmissionWaterRadiator(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58HeatGeneratorBoiler NewHeatGeneratorBoiler(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatGeneratorHallHeatingDecentral NewHeatGeneratorHallDecentral(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58HeatGeneratorSolar NewHeatGeneratorSolar(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58Storage NewHeatStorage(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58CircuitPipe NewHeatingCircuitPipe(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58CircuitPump NewHeatingCircuitPump(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P4LightingControl NewLightingControl(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7CircuitPump NewP7CircuitPump(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P7ColdGenerationUnit NewUnitCooling(string pUnitId, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWGenerationUnit NewUnitDHW(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatGenerationUnit NewUnitHeating(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P6RVSystemUnit NewUnitRV(string pRvSystemUnitId, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPHashtable<P58CircuitPipe> P58CircuitPipes { get; set; } = new IBPHashtable<P58CircuitPipe>();
        public IBPHashtable<P58CircuitPump> P58CircuitPumps { get; set; } = new IBPHashtable<P58CircuitPump>();
        public IBPHashtable<P7Emission> P7Emissions { get; set; } = new IBPHashtable<P7Emission>();
        public P1PrimaryEnergyBuilding PrimaryEnergy { get; set; }
        public void ResetBuildingResultObjects()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public ResultsEnEV09Building ResultsEnEV13 { get; set; }
        public ResultsGEG20Building ResultsGEG20 { get; set; } = new ResultsGEG20Building();
        public ResultsParameterBuilding ResultsParameterBuilding { get; set; } = new ResultsParameterBuilding();
        public BuildingSettings Settings { get; set; } = new BuildingSettings();
        public SimplifiedGeometryAssigningFromBuilding SimplifiedGeometryAssigningFromBuilding { get; set; } = new SimplifiedGeometryAssigningFromBuilding();
        public void TransferVentilationFromVersion4()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPHashtable<P7ACSystemUnit> UnitAC { get; set; } = new IBPHashtable<P7ACSystemUnit>();
        public P0UnitCircuitInterrelation UnitCircuitInterrelation { get; set; } = new P0UnitCircuitInterrelation();
        public IBPHashtable<P7ColdGenerationUnit> UnitCooling { get; set; } = new IBPHashtable<P7ColdGenerationUnit>();
        public IBPHashtable<P58GenerationUnit> UnitDHW { get; set; } = new IBPHashtable<P58GenerationUnit>();
        public IBPHashtable<P58GenerationUnit> UnitHeating { get; set; } = new IBPHashtable<P58GenerationUnit>();
        public IBPHashtable<P6RVSystemUnit> UnitRV { get; set; } = new IBPHashtable<P6RVSystemUnit>();
        public UnitRenewable UnitRenewable { get; set; } = new UnitRenewable();
        public IBPHashtable UserProfiles { get; set; } = new IBPHashtable();
        public P2ZoneInterrelationMatrix ZoneInterrelation { get; set; } = new P2ZoneInterrelationMatrix();
        public IBPHashtable<P0Zone> Zones { get; set; } = new IBPHashtable<P0Zone>();
        public string strCurrentVersion { get; set; }
    }
}
