using System;
using BeldeRen;
using BeldeRen.DIN13370Calculator;
using DIN18599DataModel.P0GeneralModel;

namespace DIN13370ForSOLRETEC18599Kernel
{
    /// <summary>
    /// The kernels' access to the ground calculation after DIN EN ISO 13370: it sets the
    /// coupling coefficients L_s of a building's elements on the ground before the host
    /// calculates the building.
    /// </summary>
    public class DIN13370ForKernel
    {
        internal AdditionalInterfaces theAdditionalInterfaces;
        internal CalculatorsInterfaces theCalculatorsInterfaces;

        private readonly Calculator13370LowerCompletion m_Calculator = new Calculator13370LowerCompletion();

        public DIN13370ForKernel()
        {
        }

        /// <summary>
        /// Takes the kernel's interfaces (events and method parameters).
        /// </summary>
        public void AdviseMethodParameters(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            theCalculatorsInterfaces = pCalculatorsInterfaces;
        }

        /// <summary>
        /// Sets L_s of every element on the ground of pBuilding, for the EnEV kernels
        /// (pForEnEV) also that of the reference building from the reference U-values. Returns
        /// the number of elements on the ground, or -1 (with error 21) for a missing building.
        /// </summary>
        public short CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding, bool pForEnEV)
        {
            if (pBuilding == null)
            {
                if (theAdditionalInterfaces != null && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
                }
                return -1;
            }
            return m_Calculator.CalculateSteadyStateForAllElements(pBuilding, pForEnEV);
        }
    }
}
