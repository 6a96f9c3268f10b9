namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Geometry of the area a system part supplies.
    /// </summary>
    public class CharacteristicGeometry
    {
        public string CharacteristicLength { get; set; }
        public string CharacteristicWidth { get; set; }
        public float FloorHeight { get; set; }
        public float NetFloorArea { get; set; }
        public string NumberOfFloors { get; set; }
    }
}
