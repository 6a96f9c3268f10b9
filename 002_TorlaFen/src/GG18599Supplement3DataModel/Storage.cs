/*
 * Describes one storage of a system. It inherits Designation and carries the same result,
 * integration, specification and technical parts as a generator, with no logic.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A storage of a system.
    /// </summary>
    public class Storage : Designation
    {
        public HVACEnergyResults EnergyResults { get; set; }
        public Integration Integration { get; set; }
        public Specification Specification { get; set; }
        public SystemInfo SystemInfo { get; set; }
        public TechnicalCharacteristic TechnicalCharacteristic { get; set; }
    }
}
