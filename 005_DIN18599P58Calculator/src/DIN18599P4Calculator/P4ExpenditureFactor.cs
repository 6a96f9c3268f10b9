using BeldeRen;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;
namespace DIN18599P4Calculator
{
    /// <summary>
    /// Lighting expenditure step that works on a zone's lighting results; it holds the shared
    /// interfaces it was built with.
    /// </summary>
    class P4ExpenditureFactor
    {
        internal AdditionalInterfaces theAdditionalInterfaces;
        #region Constructor
        internal P4ExpenditureFactor(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        #endregion
        #region Calculation Functions

        protected internal virtual void CalculateExpenditureFactor(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            // The zone's Q_l_b, reset before the domains, takes each domain's net lighting energy
            // (as a new monthly value, so later writes go to the new instance).
            pZone.P4LightingResults.Q_l_b = new P0MonthlyValue(pZone.P4LightingResults.Q_l_b + pLD.ResultsParameterLightingDomain.ResultEnergy.Q_l_b);

        }
        #endregion
    }
}
