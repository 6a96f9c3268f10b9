/*
 * Describes one small wind turbine by its hub height, rotor surface and energy yields, as plain
 * settable data.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A small wind turbine.
    /// </summary>
    public class MicroWindPower
    {
        public string Description { get; set; }
        public EnergyYields EnergyYields { get; set; }
        public float HubHeightOfWindTurbine { get; set; }
        public float RotorSurfaceOfWindTurbine { get; set; }
    }
}
