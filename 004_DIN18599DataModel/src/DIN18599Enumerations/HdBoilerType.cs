using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum HdBoilerType
    {
        BiomassBoiler,
        CombinationBoiler,
        CondensingBoiler,
        ConventionalGasBoiler,
        ConventionalOilBoiler,
        SteelCastIron,
        TwoStageCombinationBoiler,
    }
}
