using DIN18599DataModel.EnEV;
using DIN18599DataModel.P0GeneralModel;
using BeldeRen;

namespace GalriMex
{
    /// <summary>
    /// Set-up of the GEG reference building. The GEG takes over the reference building of the
    /// EnEV, so the steps are those of ReferenceBuildingEnEV13; the GEG adds its own result object,
    /// which the calculators and the GEG results read.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class AuxiliaryInterfaces : VelvaFen.ReferenceBuildingEnEV13
    {
        internal AuxiliaryInterfaces(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
        }

        /// <summary>
        /// Fresh EnEV and GEG results for the building and its zones (with the zones' A_N), the
        /// zones' consider flags and the simplified calculation for non-residential buildings
        /// (PrepareReferenceBuilding). The GEG results take over whether the simplified calculation
        /// applies and whether the calculation is one for the BEG 2021.
        /// </summary>
        internal void SetNewMethodParameters(DIN18599Building pBuilding, bool pForBEG21)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                // The zone's A_N after the EnEV, which the zone preparation has determined.
                lZone.ResultsEnEV13 = new ResultsEnEV09Zone { fA_N = lZone.ResultsParameterZone.fA_N };
            }
            PrepareReferenceBuilding(pBuilding);
            pBuilding.ResultsGEG20 = new ResultsGEG20Building();
            pBuilding.ResultsGEG20.bSimplifiedCalculationForNRBuildingsIsApplied = pBuilding.ResultsEnEV13.bSimplifiedCalculationForNRBuildingsIsApplied;
            pBuilding.ResultsGEG20.bIsForBEG21 = pForBEG21;
        }
    }
}
