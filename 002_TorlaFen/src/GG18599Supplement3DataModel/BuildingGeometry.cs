/*
 * Collects the building's net floor areas by kind of conditioning and the counts of zones and
 * living units; the area groups come as absolute values and as shares.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Areas and zone counts of the building.
    /// </summary>
    public class BuildingGeometry
    {
        public ConditionedAreaQuantities CalculatedArea { get; set; }
        public ConditionedAreaQuantities LivingArea { get; set; }
        public float NetFloorAreaOnlyNotThermallyConditioned { get; set; }
        public float NetFloorAreaOnlyThermallyConditioned { get; set; }
        public float NetFloorAreaTotal { get; set; }
        public ConditionedAreaQuantities NotConditionedAreas { get; set; }
        /// <summary>
        /// Holds shares from 0 to 1 when written by GetShares, which divides each area by NetArea
        /// and gives all zeros for a missing or zero net area.
        /// </summary>
        public ConditionedAreaQuantities NotConditionedAreaShares { get; set; }
        public int NumberOfLivingUnits { get; set; }
        public int NumberOfZonesNotThermallyConditioned { get; set; }
        public int NumberOfZonesThermallyConditioned { get; set; }
        public ConditionedAreaQuantities ThermalConditionedAreas { get; set; }
        public ConditionedAreaQuantities ThermalConditionedAreaShares { get; set; }
        /// <summary>
        /// Summarize can build this as the sum of two area sets, treating a null one as empty.
        /// </summary>
        public ConditionedAreaQuantities TotalAreas { get; set; }
        public ConditionedAreaQuantities TotalAreaShares { get; set; }
    }
}
