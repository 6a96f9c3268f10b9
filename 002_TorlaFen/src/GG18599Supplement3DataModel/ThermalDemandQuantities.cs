/*
 * Holds a zone's annual heating or cooling demand per area together with the sinks, sources and
 * load behind it. ThermalDemandCharacteristics keeps one instance for heating and one for cooling.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Annual heating or cooling demand per area with its sinks and sources.
    /// </summary>
    public class ThermalDemandQuantities
    {
        public InternalThermalSources AllocationToInternalSources { get; set; }
        /// <summary>
        /// Amount and its usage-period and non-usage-period parts are stored separately; nothing
        /// here checks that the parts add up to Amount.
        /// </summary>
        public float Amount { get; set; }
        public float AmountPerNonUsagePeriod { get; set; }
        public float AmountPerUsagePeriod { get; set; }
        public float ExternalUtilizationFactor { get; set; }
        public float InternalSources { get; set; }
        public float OtherSinks { get; set; }
        public float OtherSources { get; set; }
        public float SolarSources { get; set; }
        public ThermalLoad ThermalLoad { get; set; }
        public float TransmissionSinks { get; set; }
        public float VentilationSinks { get; set; }
    }
}
