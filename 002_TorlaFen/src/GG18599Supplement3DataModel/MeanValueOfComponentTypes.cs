/*
 * Holds one mean U-value per component type; HeatTransferCoefficients keeps one instance for
 * normal zones and one for low-temperature zones.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Mean U-values by component type.
    /// </summary>
    public class MeanValueOfComponentTypes
    {
        public float GlassDoubleAndCurtainFacade { get; set; }
        public float GlassRoofsAndSkylightDome { get; set; }
        public float OpaqueComponents { get; set; }
        public float WallAndRoofWindows { get; set; }
    }
}
