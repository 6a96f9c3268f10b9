using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// How a generator serves heating and hot water together, numbered as
    /// P58Enums.HcgwMultiProcessPrinciple: Direct is parallel (the larger output), Indirect is
    /// sequential (the sum).
    /// </summary>
    public enum generatorMultiProcessPrinciple
    {
        Direct = 0,
        Indirect = 1,
    }
}
