/*
 * Adds one rule to the inherited P7 consistency checks, run after the base checks. It visits every
 * generator of every cooling unit and reports an error for each one whose runtime type is exactly
 * P7ColdGeneratorComponent.
 */
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P7Cooling;
namespace SyraTia.P7Calculator2018
{
    class ColdGeneratorConsistencyChecker : DIN18599P7Calculator.P7CheckConsistency
    {
        public ColdGeneratorConsistencyChecker(BeldeRen.AdditionalInterfaces pAdditonalInterfaces) : base(pAdditonalInterfaces)
        {
            //Nothing to do here
        }
        

        protected internal override void CheckConsistency(DIN18599Building pBuilding)
        {
            base.CheckConsistency(pBuilding);

            CheckGeneratorTypes(pBuilding);
        }
        protected void CheckGeneratorTypes(DIN18599Building pBuilding)
        {
            foreach (var unit in pBuilding.UnitCooling.Values)
            {

                foreach (var gen in unit.Generators)
                {
                    // Comparing exact types lets generators of derived types pass. No error is
                    // reported while theEvents is null.
                    if (gen.GetType() == typeof(P7ColdGeneratorComponent) && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(gen.strObjectID, gen.strName, (short)ErrorMessages.PostProcessingError,
                           "P7_Calculator_Error_0003", true);
                    }
                }

            }
        }
    }
}
