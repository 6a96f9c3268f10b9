using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0UnitCircuitInterrelation
    {
        public void AddRelation(string pHeatUnitId, string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void DeleteAllRelationsOfUnit(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWCircuit[] GetAllRelatedCircuitsDHW(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P6HeatAirCircuit[] GetAllRelatedCircuitsHeatAirRV(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatWaterForRVCircuit[] GetAllRelatedCircuitsHeatWaterForRV(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5HeatGenerationUnit[] GetAllRelatedHeatingUnits(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object GetCircuitRelationsDHW(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object GetCircuitRelationsHeatAirRV(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object GetCircuitRelationsHeatWater(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object GetCircuitRelationsHeatWaterForAC(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object GetCircuitRelationsHeatWaterForChiller(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public object GetCircuitRelationsHeatWaterForRV(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPHashtable<P0UnitCircuitInterrelationElement> Interrelations { get; set; } = new IBPHashtable<P0UnitCircuitInterrelationElement>();
    }
}
