/*
 * Holds one generator of a system as plain data. It inherits Designation and groups the
 * generator's results, integration, specification, geometry and technical data, with no logic of
 * its own.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A generator of a system.
    /// </summary>
    public class Generation : Designation
    {
        public BalancingOfGeneratedEnergy BalancingOfGeneratedEnergy { get; set; }
        public HVACEnergyResults EnergyResults { get; set; }
        public Integration Integration { get; set; }
        public string ObjectID { get; set; }
        public Specification Specification { get; set; }
        /// <summary>
        /// Unlike Storage, a generator also carries a balance of generated energy, a supplied-area
        /// geometry and an ObjectID.
        /// </summary>
        public CharacteristicGeometry SuppliedAreaGeometry { get; set; }
        public SystemInfo SystemInfo { get; set; }
        public TechnicalCharacteristic TechnicalCharacteristic { get; set; }
    }
}
