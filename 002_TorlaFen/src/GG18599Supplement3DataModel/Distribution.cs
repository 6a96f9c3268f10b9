/*
 * Describes one distribution circuit of a system: its code and name from Designation plus results,
 * integration, specification, supplied-area geometry, system info and technical data, all
 * references that start null.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A distribution (circuit) of a system.
    /// </summary>
    public class Distribution : Designation
    {
        public HVACEnergyResults EnergyResults { get; set; }
        public Integration Integration { get; set; }
        public Specification Specification { get; set; }
        public CharacteristicGeometry SuppliedAreaGeometry { get; set; }
        public SystemInfo SystemInfo { get; set; }
        public TechnicalCharacteristic TechnicalCharacteristic { get; set; }
    }
}
