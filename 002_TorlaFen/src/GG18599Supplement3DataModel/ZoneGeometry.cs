namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Areas and heights of a zone.
    /// </summary>
    public class ZoneGeometry
    {
        public float FloorHeight { get; set; }
        public float LivingArea { get; set; }
        public float MeanStoreyHeight { get; set; }
        public float NetFloorArea { get; set; }
        public float RoomHeight { get; set; }
    }
}
