/*
 * Uses the 2018 variants for the P2 and P10 method parameters and passes the electricity primary
 * energy factor through unchanged.
 */
using BeldeRen;

namespace DIN18599DataModel.DIN18599MethodParameters
{
    public class MethodParameters2018 : MethodParameters
    {
        #region Constructors
        /// <summary>
        /// Constructor for data tables 
        /// </summary>
        public MethodParameters2018(AdditionalInterfaces theAdditionalInterfaces)
            : base(theAdditionalInterfaces)
        {
            // Runs after the base constructor and replaces the P2 and P10 entries of the shared
            // AdditionalInterfaces with their 2018 variants.
            theAdditionalInterfaces.theP2MethodParameters = new P2HeatingCooling.P2MethodParameters2018(theAdditionalInterfaces);
            theAdditionalInterfaces.theP10MethodParameters = new P10BoundaryConditions.P10MethodParameters2018(theAdditionalInterfaces);
        }
        #endregion

        /// <summary>
        /// Returns the primary energy factor for electricity unchanged
        /// </summary>
        public override float GetCurrentPrimaryEnergyFactorForElectricity(float pValue)
        {
            // No adjustment: an input of 1.8 returns 1.8.
            return pValue;
        }
    }
}
