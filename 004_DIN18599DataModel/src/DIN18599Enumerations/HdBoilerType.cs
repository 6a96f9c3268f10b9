/*
 * Gives the boiler codes a second set of names; every member takes its value straight from a
 * P58Enums.HeatGeneratorBoilerType constant, so a change to those codes carries over here.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// The 2018 operating-data calculator's names of the boiler types (P58HeatGeneratorBoiler.enumBoilerType),
    /// with the values of P58Enums.HeatGeneratorBoilerType.
    /// </summary>
    public enum HdBoilerType
    {
        BiomassBoiler = P58Enums.HeatGeneratorBoilerType.Biomass,
        /// <summary>
        /// This name carries the Cogener code, so match on the value rather than the name.
        /// </summary>
        CombinationBoiler = P58Enums.HeatGeneratorBoilerType.Cogener,
        CondensingBoiler = P58Enums.HeatGeneratorBoilerType.Condensing,
        ConventionalGasBoiler = P58Enums.HeatGeneratorBoilerType.ConstantTemperatureGasBoiler,
        /// <summary>
        /// Carries the HeavyOil code.
        /// </summary>
        ConventionalOilBoiler = P58Enums.HeatGeneratorBoilerType.HeavyOil,
        SteelCastIron = P58Enums.HeatGeneratorBoilerType.ConstantTemperatureBoiler,
        /// <summary>
        /// Carries the CondensingCogener code.
        /// </summary>
        TwoStageCombinationBoiler = P58Enums.HeatGeneratorBoilerType.CondensingCogener,
    }
}
