namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The control and emission of a system in a zone.
    /// </summary>
    public class ControlAndEmission : Designation
    {
        public HVACEnergyResults EnergyResults { get; set; }
        public Integration Integration { get; set; }
        public string ObjectID { get; set; }
        public SystemInfo SystemInfo { get; set; }
    }
}
