/*
 * Stores many-to-many links between generation units and the circuits they supply, keyed by the
 * unit ID and the circuit ID, and answers lookups in both directions against the tables of the
 * owning DIN18599Building. Every lookup reads a unit or circuit table of Building, so Building
 * must be set before any lookup; adding and deleting links does not need it. Lookups by unit go
 * through Relations, which filters the links by unit ID and by membership in one circuit table;
 * RelatedCircuits then turns the matching IDs into circuit objects. The reverse lookup from a
 * circuit to its heating units scans the links directly.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0UnitCircuitInterrelation
    {
        /// <summary>
        /// Both IDs form the key, so one unit-circuit pair maps to one entry; adding the same pair
        /// again assigns to the same key.
        /// </summary>
        public void AddRelation(string pHeatUnitId, string pStrObjectID)
        {
            P0UnitCircuitInterrelationElement lElement = new P0UnitCircuitInterrelationElement();
            lElement.strIDUnit = pHeatUnitId;
            lElement.strIDCircuit = pStrObjectID;
            // Every new link starts with a full contribution of 1; no method here changes it
            // later, so other shares must be set on the stored element directly.
            lElement.fContribution = 1f;
            Interrelations[pHeatUnitId + "|" + pStrObjectID] = lElement;
        }

        /// <summary>
        /// Removes each link whose unit ID equals the argument; links in which that ID appears only
        /// as the circuit ID are kept.
        /// </summary>
        public void DeleteAllRelationsOfUnit(string pStrObjectID)
        {
            // The keys are copied into a list first, because removing entries while enumerating
            // the live key collection would break the enumeration.
            foreach (string lKey in new System.Collections.Generic.List<string>(Interrelations.Keys.Cast<string>()))
            {
                if (Interrelations[lKey].strIDUnit == pStrObjectID)
                {
                    Interrelations.Remove(lKey);
                }
            }
        }

        /// <summary>
        /// Each GetAllRelatedCircuits wrapper picks one circuit table of the building and returns
        /// the circuit objects that the unit links to in that table; a unit without links there
        /// gives an empty array.
        /// </summary>
        public P8DHWCircuit[] GetAllRelatedCircuitsDHW(string pStrObjectID)
        {
            return RelatedCircuits(pStrObjectID, Building.CircuitDHW);
        }

        public P6HeatAirCircuit[] GetAllRelatedCircuitsHeatAirRV(string pStrObjectID)
        {
            return RelatedCircuits(pStrObjectID, Building.CircuitHeatAirRV);
        }

        public P5HeatWaterForRVCircuit[] GetAllRelatedCircuitsHeatWaterForRV(string pStrObjectID)
        {
            return RelatedCircuits(pStrObjectID, Building.CircuitHeatWaterRV);
        }

        /// <summary>
        /// The reverse direction: returns the heating units linked to one circuit. Links whose unit
        /// ID is not in Building.UnitHeating are skipped, so the lookup never fails on a missing
        /// unit.
        /// </summary>
        public P5HeatGenerationUnit[] GetAllRelatedHeatingUnits(string pStrObjectID)
        {
            System.Collections.Generic.List<P5HeatGenerationUnit> lUnits = new System.Collections.Generic.List<P5HeatGenerationUnit>();
            foreach (P0UnitCircuitInterrelationElement lElement in Interrelations.Values)
            {
                if (lElement.strIDCircuit == pStrObjectID && Building.UnitHeating.ContainsKey(lElement.strIDUnit))
                {
                    lUnits.Add(Building.UnitHeating[lElement.strIDUnit]);
                }
            }
            return lUnits.ToArray();
        }

        /// <summary>
        /// Each GetCircuitRelations wrapper returns, for one circuit table, the unit's links as
        /// P0CircuitRelation records with circuit ID and contribution rather than the circuit
        /// objects.
        /// </summary>
        public IBPArrayList<P0CircuitRelation> GetCircuitRelationsDHW(string pStrObjectID)
        {
            return Relations(pStrObjectID, Building.CircuitDHW);
        }

        public IBPArrayList<P0CircuitRelation> GetCircuitRelationsHeatAirRV(string pStrObjectID)
        {
            return Relations(pStrObjectID, Building.CircuitHeatAirRV);
        }

        public IBPArrayList<P0CircuitRelation> GetCircuitRelationsHeatWater(string pStrObjectID)
        {
            return Relations(pStrObjectID, Building.CircuitHeatWater);
        }

        public IBPArrayList<P0CircuitRelation> GetCircuitRelationsHeatWaterForAC(string pStrObjectID)
        {
            return Relations(pStrObjectID, Building.CircuitHeatWaterAC);
        }

        public IBPArrayList<P0CircuitRelation> GetCircuitRelationsHeatWaterForChiller(string pStrObjectID)
        {
            return Relations(pStrObjectID, Building.CircuitHeatWaterChiller);
        }

        public IBPArrayList<P0CircuitRelation> GetCircuitRelationsHeatWaterForRV(string pStrObjectID)
        {
            return Relations(pStrObjectID, Building.CircuitHeatWaterRV);
        }

        /// <summary>
        /// Link store keyed by unit ID, "|" and circuit ID; e.g. unit "U1" and circuit "C7" give
        /// the key "U1|C7". Each value repeats both IDs, so no method here parses a key.
        /// </summary>
        public IBPHashtable<P0UnitCircuitInterrelationElement> Interrelations { get; set; } = new IBPHashtable<P0UnitCircuitInterrelationElement>();

        /// <summary>
        /// The building whose units and circuits the relations name; set by the building.
        /// </summary>
        internal DIN18599Building Building { get; set; }

        /// <summary>
        /// The relations of a unit to the circuits of one table, with their contributions.
        /// </summary>
        private IBPArrayList<P0CircuitRelation> Relations(string pUnitID, System.Collections.Specialized.OrderedDictionary pCircuits)
        {
            // A new list on each call, so changes the caller makes to it do not touch the stored
            // links.
            IBPArrayList<P0CircuitRelation> lRelations = new IBPArrayList<P0CircuitRelation>();
            foreach (P0UnitCircuitInterrelationElement lElement in Interrelations.Values)
            {
                // Both tests are needed: one store holds links to the circuits of every table, so
                // the table check keeps only circuits of the requested kind, and links to circuits
                // missing from that table drop out.
                if (lElement.strIDUnit == pUnitID && pCircuits.Contains(lElement.strIDCircuit))
                {
                    lRelations.Add(new P0CircuitRelation { strCircuitID = lElement.strIDCircuit, fContribution = lElement.fContribution });
                }
            }
            return lRelations;
        }

        /// <summary>
        /// The relations of a unit to the circuits of the table pCircuits (the cooling circuits).
        /// </summary>
        internal IBPArrayList<P0CircuitRelation> GetCircuitRelations(string pUnitID, System.Collections.Specialized.OrderedDictionary pCircuits)
        {
            // Lets internal callers query a table that the public wrappers do not cover.
            return Relations(pUnitID, pCircuits);
        }

        /// <summary>
        /// The circuits of one table that a unit supplies.
        /// </summary>
        private T[] RelatedCircuits<T>(string pUnitID, IBPHashtable<T> pCircuits)
        {
            // Builds on Relations, so its filtering by unit and table applies unchanged.
            System.Collections.Generic.List<T> lCircuits = new System.Collections.Generic.List<T>();
            foreach (P0CircuitRelation lRelation in Relations(pUnitID, pCircuits))
            {
                // The lookup cannot miss, because Relations kept only circuit IDs that this same
                // table contains.
                lCircuits.Add(pCircuits[lRelation.strCircuitID]);
            }
            return lCircuits.ToArray();
        }
    }
}
