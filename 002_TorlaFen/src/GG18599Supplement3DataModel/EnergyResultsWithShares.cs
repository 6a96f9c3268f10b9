/*
 * Holds energy split by use with its total, for one energy carrier or for all; the factors, Name
 * and ReferenceID identify the carrier.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Energy of one energy carrier (or the total) split by use.
    /// </summary>
    public class EnergyResultsWithShares
    {
        public float CO2Factor { get; set; }
        /// <summary>
        /// The AC-only parts sit beside the totals; nothing here derives one from the other or
        /// checks that Total matches the sum of the uses.
        /// </summary>
        public float CoolingOnlyAC { get; set; }
        public float CoolingTotal { get; set; }
        public float DHW { get; set; }
        public float HeatingOnlyAC { get; set; }
        public float HeatingTotal { get; set; }
        public float HsHi { get; set; }
        public float Humidification { get; set; }
        public float Lighting { get; set; }
        public string Name { get; set; }
        public float PrimaryEnergyFactor { get; set; }
        public string ReferenceID { get; set; }
        public float Total { get; set; }
        public float Ventilation { get; set; }
    }
}
