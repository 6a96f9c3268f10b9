namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Pipe lengths of a distribution: connection pipes, distribution pipes and risers.
    /// </summary>
    public class Network
    {
        public float Connection { get; set; }
        public float Distribution { get; set; }
        public float Risers { get; set; }
    }
}
