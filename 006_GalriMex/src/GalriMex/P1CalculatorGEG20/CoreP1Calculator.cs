using BeldeRen;

namespace GalriMex.P1CalculatorGEG20
{
    /// <summary>
    /// Calculator for part 1 (balances, final and primary energy) of the GEG kernels. The GEG
    /// balances after DIN V 18599:2018; its reference building is set up by AuxiliaryInterfaces.
    /// </summary>
    public class CoreP1Calculator : SyraTia.P1Calculator2018.P1Calc2018
    {
        public CoreP1Calculator(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
            : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
        }
    }
}
