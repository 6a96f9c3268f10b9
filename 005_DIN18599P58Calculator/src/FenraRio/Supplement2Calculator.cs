/*
 * Exposes a COM-visible entry point that checks its inputs and hands the building to a
 * Supplement2Calculation. InitFenraRio must run first: until then m_Calculator is null, so
 * CalculateSupplement2 reports an error and returns false instead of calculating.
 */
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using FenraRio.Calculation;


namespace FenraRio
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Supplement2Calculator
    {
        /// <summary>
        /// Stays null until InitFenraRio creates it.
        /// </summary>
        internal Supplement2Calculation m_Calculator;
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces = new BeldeRen.AdditionalInterfaces();
        internal BeldeRen.CalculatorsInterfaces theCalculatorsInterfaces = new BeldeRen.CalculatorsInterfaces();
        public Supplement2Calculator()
        {

        }

        /// <summary>
        /// Replaces the default interface objects made at construction, so errors raised later go
        /// through the supplied events.
        /// </summary>
        public virtual void InitFenraRio(BeldeRen.AdditionalInterfaces pAdditionalInterfaces, BeldeRen.CalculatorsInterfaces pCalculatorsInterfaces, object pNav)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            theCalculatorsInterfaces = pCalculatorsInterfaces;
            // The calculation is built from the interfaces just assigned, so these steps must stay
            // in this order.
            m_Calculator = new Supplement2Calculation(theAdditionalInterfaces, pNav);
        }

        public bool CalculateSupplement2(DIN18599Building pBuilding)
        {

            if (pBuilding == null)
            {
                // Both checks report through the same events object with code 42 and then return
                // false.
                theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Building not set", true);
                return false;
            }
            if (m_Calculator == null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Calculator EnEV 09 not set", true);
                return false;
            }
            // The result comes straight from the inner calculation.
            return m_Calculator.CalculateSupplement2(pBuilding, false);
        }
    }
}
