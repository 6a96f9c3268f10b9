/*
 * Ventilation inputs of one zone: the non-residential mechanical system, a list of residential
 * ventilation domains, and air-tightness, wind and design values. P0Zone.CheckConditioning reads
 * the non-residential air-conditioning kind, whether the domain list is empty, and the two heating
 * shares. Domains are added and found here by ID.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P6ResidentialVentilation;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ZoneVentilation
    {
        /// <summary>
        /// Created with the zone; CheckConditioning reads its enAirConditioning without a null
        /// check, so it must not be replaced by null.
        /// </summary>
        public MechanicalVentilationForNonResZone MechanicalVentilationForNonResZone { get; set; } = new MechanicalVentilationForNonResZone();
        /// <summary>
        /// Adds a residential ventilation domain with the given ID and name to the zone.
        /// </summary>
        public P6RVDomain AddDomainForMechanicalVentilationForResidentialZone(string pID, string pName)
        {
            // Each new domain gets its own new results object; IDs are not checked, so the same ID
            // can be added twice.
            P6RVDomain theDomain = new P6RVDomain(pID, pName) { ResultsParameterRVDomain = new P6RVDomainResultsParameter() };
            // From now on, P0Zone.CheckConditioning counts the zone as ventilated.
            DomainsForMechanicalVentilationForResidentialZones.Add(theDomain);
            return theDomain;
        }

        public IBPArrayList<P6RVDomain> DomainsForMechanicalVentilationForResidentialZones { get; set; } = new IBPArrayList<P6RVDomain>();
        /// <summary>
        /// The zone's residential ventilation domain with this ID, or null.
        /// </summary>
        public P6RVDomain GetDomainForMechanicalVentilationForResidentialZone(string pStrLinkedRVDomain)
        {
            // Linear search that returns the first match in the list's enumeration order; a null
            // argument matches a domain whose ID is null.
            foreach (P6RVDomain theDomain in DomainsForMechanicalVentilationForResidentialZones)
            {
                if (theDomain.strObjectID == pStrLinkedRVDomain)
                {
                    return theDomain;
                }
            }
            return null;
        }

        public bool bCalculateSupplyAirTemperturesWithSimplifiedApporachFromP2 { get; set; }
        public bool bHasAirTransferDevice { get; set; }
        public float[] c_v_GDF { get; set; } = new float[12];
        public short enSensorClassDemandControlledVentilation { get; set; }
        /// <summary>
        /// enAirTightness reads and writes this same short through a cast; e.g. setting the enum
        /// member whose value is 2 stores 2 here.
        /// </summary>
        public short enumAirTightness { get; set; }
        public short enumLocatedInBuilding { get; set; }
        public float fA_GDF { get; set; }
        public float fA_f_design { get; set; }
        public float fDistanceLayersOfDoubleSkinFacades { get; set; }
        public float fHeatRecoveryRateForSimplifiedApporachFromP2 { get; set; }
        /// <summary>
        /// When a residential domain exists, CheckConditioning counts either share above 0.0001 as
        /// heating by the AC system.
        /// </summary>
        public float fShareHeatingByRV { get; set; }
        public float fShareHeatingByRV_design { get; set; }
        public float fe_wind_design { get; set; }
        public float ff_wind_design { get; set; }
        public float fn_50_design { get; set; }
        public float fq_50_design { get; set; }
        public float fz_GDF_design { get; set; }
        /// <summary>
        /// Twelve monthly design values; their total is current only after AddUp or one of the
        /// import methods.
        /// </summary>
        public P0MonthlyValue n_ue_design { get; set; } = new P0MonthlyValue();
        public DIN18599Enumerations.P2Enums.AirTightness enAirTightness { get => (DIN18599Enumerations.P2Enums.AirTightness)enumAirTightness; set => enumAirTightness = (short)value; }
    }
}
