namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Energy of a system by stage: need (b), emission (ce), distribution (d), storage (s), generation (g), generator output (outg) and final energy (f, f_in, f_out, f_prod, f_self).
    /// </summary>
    public class HVACEnergyForConditionedAreas
    {
        public float b { get; set; }
        public float ce { get; set; }
        public float d { get; set; }
        public float f { get; set; }
        public float f_in { get; set; }
        public float f_out { get; set; }
        public float f_prod { get; set; }
        public float f_self { get; set; }
        public float g { get; set; }
        public float outg { get; set; }
        public float s { get; set; }
    }
}
