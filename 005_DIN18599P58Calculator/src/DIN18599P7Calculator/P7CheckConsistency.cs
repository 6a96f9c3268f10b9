/*
 * Links each cooling component to the type object its ID names and reports what cannot be linked.
 * CheckConsistency walks the cold generation units, giving each one its building and resolving its
 * generators and the pumps of its primary and recooling circuits. It then hands the four kinds of
 * circuits to CheckCircuits, which resolves emissions and distribution pumps, checks each
 * emission's zone link and sets the air flags. A failed lookup is reported through the events
 * interface and the walk continues; without that interface nothing is reported.
 */
using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P7Cooling;

namespace DIN18599P7Calculator
{
    /// <summary>
    /// Checks the cooling systems before they are calculated: every component gets the type
    /// object its ID names (generator, emission, pump), emissions must name an existing zone, and
    /// the emissions of air circuits are flagged as carrying cold and warm air.
    /// </summary>
    public class P7CheckConsistency
    {
        internal AdditionalInterfaces theAdditionalInterfaces;

        public P7CheckConsistency(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        protected internal virtual void CheckConsistency(DIN18599Building pBuilding)
        {
            foreach (P7ColdGenerationUnit lUnit in pBuilding.UnitCooling.Values)
            {
                // The building back-reference is overwritten on every check, so the unit always
                // points to the building currently being checked.
                lUnit.Building = pBuilding;
                foreach (P7ColdGeneratorComponent lGen in lUnit.Generators)
                {
                    // A null ID becomes an empty string, so the lookup key is never null; an
                    // unresolved ID leaves Generator null, which is reported just below.
                    lGen.Generator = pBuilding.ColdGenerators[lGen.strGeneratorID ?? ""];
                    if (lGen.Generator == null)
                    {
                        ReportMissingType(pBuilding, lGen, lGen.strGeneratorID);
                    }
                }
                CheckPumps(pBuilding, lUnit.PrimaryCircuitPumps);
                CheckPumps(pBuilding, lUnit.RecoolingCircuitPumps);
            }

            // The flags are (cold air, warm air): air circuits carry both, residential cooling
            // circuits carry only cold air, and both kinds of cold water circuit carry neither.
            CheckCircuits(pBuilding, pBuilding.CircuitAir.Values, true, true);
            CheckCircuits(pBuilding, pBuilding.CircuitCoolingRV.Values, true, false);
            CheckCircuits(pBuilding, pBuilding.CircuitColdWater.Values, false, false);
            CheckCircuits(pBuilding, pBuilding.CircuitColdWaterAC.Values, false, false);
        }

        /// <summary>
        /// Emissions of a kind of circuit: their type object, their zone and their air flags.
        /// </summary>
        protected internal virtual void CheckCircuits<T>(DIN18599Building pBuilding, System.Collections.Generic.IEnumerable<T> pCircuits, bool pColdAir, bool pHeatAir) where T : P7Circuit
        {
            foreach (T lCircuit in pCircuits)
            {
                foreach (P7EmissionComponent lEmission in lCircuit.Emissions)
                {
                    lEmission.Emission = pBuilding.P7Emissions[lEmission.strEmissionID ?? ""];
                    if (lEmission.Emission == null)
                    {
                        ReportMissingType(pBuilding, lEmission, lEmission.strEmissionID);
                    }
                    // This zone check only reports and changes nothing, and it is skipped without
                    // an events interface; the emission keeps its resolved or null type either
                    // way.
                    if (pBuilding.GetZone(lEmission.strIDLink) == null && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, lEmission.strObjectID, lEmission.strName, 32,
                            "P7_Calculator_Error_0002", lEmission.strIDLink, true);
                    }
                    // The flags are set even when the type or zone is missing, so every emission
                    // of a checked circuit gets the flags of its circuit kind.
                    lEmission.bHasColdAir = pColdAir;
                    lEmission.bHasHeatAir = pHeatAir;
                }
                foreach (object lDistribution in lCircuit.Distributions)
                {
                    // Only distributions of type P7DistributionWithPump have pumps to resolve; any
                    // other distribution is passed over.
                    if (lDistribution is P7DistributionWithPump)
                    {
                        CheckPumps(pBuilding, ((P7DistributionWithPump)lDistribution).Pumps);
                    }
                }
            }
        }

        private void CheckPumps(DIN18599Building pBuilding, DIN18599DataModel.P0GeneralModel.IBPArrayList<P7CircuitPumpComponent> pPumps)
        {
            foreach (P7CircuitPumpComponent lPump in pPumps)
            {
                lPump.Pump = pBuilding.P7CircuitPumps[lPump.strPumpID ?? ""];
                if (lPump.Pump == null)
                {
                    ReportMissingType(pBuilding, lPump, lPump.strPumpID);
                }
            }
        }

        private void ReportMissingType(DIN18599Building pBuilding, P0BaseClass pComponent, string pTypeID)
        {
            // Without an events interface a missing type goes unreported, and the component keeps
            // a null type reference.
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pComponent.strObjectID, pComponent.strName, 32,
                    "P7_Calculator_Error_0001", pTypeID, true);
            }
        }
    }
}
