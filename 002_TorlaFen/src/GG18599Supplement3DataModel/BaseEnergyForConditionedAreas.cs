namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Energy of one service per stage: net (b), final (f), final bought in (f_in), self-produced and used (f_self), and the overhead of the system.
    /// </summary>
    public class BaseEnergyForConditionedAreas
    {
        public float b { get; set; }
        public float f { get; set; }
        public float f_in { get; set; }
        public float f_self { get; set; }
        public float OverheadOfSystem { get; set; }
    }
}
