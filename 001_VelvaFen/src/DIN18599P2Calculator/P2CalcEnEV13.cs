/*
 * Specialises the 2011 part-2 calculator for EnEV13 by swapping in its own consistency checker.
 * That checker sets the solar absorption coefficient (alpha) from a per-element dark-painted-roof
 * flag and uses a fixed emissivity (epsilon).
 */
using BeldeRen;
using BeldeRen.DIN13370Calculator;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599P2Calculator
{
    public class P2CalcEnEV13 : P2Calc2011
    {
        public P2CalcEnEV13(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces) : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
            // Replaces the checker chosen by the base constructor, and hands it the base's
            // theCalculator13370Ground as the lower-completion calculator.
            this.CheckConsistency = new AlphaEpsilonEnEV13Calculator(pAdditionalInterfaces, this.theCalculator13370Ground);
        }
    }

    internal class AlphaEpsilonEnEV13Calculator : P2CheckConsistency
    {
        protected internal AlphaEpsilonEnEV13Calculator(AdditionalInterfaces pAdditionalInterfaces, Calculator13370LowerCompletion pLowerCompletion) : base(pAdditionalInterfaces, pLowerCompletion)
        {
        }

        protected internal override float GetAlpha(P0ConstructionElement pCE)
        {
            float result;
            // Dark painted roofs flagged for EnEV get alpha 0.8; every other element gets 0.5.
            if (pCE.bUseSolarAbsorptionCoefficientForDarkPaintedRoofsForEnEV)
            {
                result = 0.8f;
            }
            else
            {
                result = 0.5f;
            }
            return result;
        }

        protected internal override float GetEpsilon(P0ConstructionElement pCE)
        {
            // Epsilon is 0.8 for every construction element, whatever its properties.
            return 0.8f;
        }
    }

}
