/*
 * Groups one system's building-level balances and the lists of its parts, with no logic of its
 * own. Emission and distribution each come as a combined list and as Res and NonRes lists, while
 * generation and storage have one list each. No list is created here, so each stays null until a
 * caller sets it.
 */
using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A heating, hot-water, ventilation or cooling system: its balances and its parts.
    /// </summary>
    public class HVACSystem
    {
        public HVACEnergyBalanceAtBuildingLevel EnergyBalance { get; set; }
        /// <summary>
        /// The air and water balances are kept apart for residential and non-residential parts,
        /// next to the overall EnergyBalance.
        /// </summary>
        public HVACEnergyBalanceAtBuildingLevel EnergyBalanceAirNonRes { get; set; }
        public HVACEnergyBalanceAtBuildingLevel EnergyBalanceAirRes { get; set; }
        public HVACEnergyBalanceAtBuildingLevel EnergyBalanceWaterForACNonRes { get; set; }
        public HVACEnergyBalanceAtBuildingLevel EnergyBalanceWaterForACRes { get; set; }
        public List<ControlAndEmission> ListControlAndEmission { get; set; }
        public List<ControlAndEmission> ListControlAndEmissionNonRes { get; set; }
        public List<ControlAndEmission> ListControlAndEmissionRes { get; set; }
        public List<Distribution> ListDistribution { get; set; }
        public List<Distribution> ListDistributionNonRes { get; set; }
        public List<Distribution> ListDistributionRes { get; set; }
        public List<Generation> ListGeneration { get; set; }
        public List<Storage> ListStorage { get; set; }
    }
}
