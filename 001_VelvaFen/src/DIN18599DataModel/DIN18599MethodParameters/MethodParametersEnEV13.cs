/*
 * Holds the EnEV13 method parameters: the current primary energy factor for electricity is passed
 * through unchanged, and the EnEV2016 variant yields a fixed 1.8.
 */
namespace DIN18599DataModel.DIN18599MethodParameters
{
    public class MethodParametersEnEV13 : MethodParameters
    {
        public MethodParametersEnEV13(BeldeRen.AdditionalInterfaces theAdditionalInterfaces) : base(theAdditionalInterfaces)
        {
        }

        public override float GetCurrentPrimaryEnergyFactorForElectricity(float pValue)
        {
            return pValue;
        }

        public float GetCurrentPrimaryEnergyFactorForElectricityEnEV2016(float pValue)
        {
            return 1.8f;
        }
    }
}
