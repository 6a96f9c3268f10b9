namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A net floor area and the parts of it that are heated, cooled, ventilated, supplied with hot
    /// water and lit.
    /// </summary>
    public class ConditionedAreaQuantities
    {
        public float Cooling { get; set; }
        public float DHW { get; set; }
        public float Heating { get; set; }
        public bool IsReferenceArea { get; set; }
        public float Lighting { get; set; }
        public float MechanicalVentilation { get; set; }
        public float NetArea { get; set; }
    }
}
