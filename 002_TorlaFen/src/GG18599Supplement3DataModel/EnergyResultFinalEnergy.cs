/*
 * Holds the final-energy results of a building or zone, each as an EnergyResult whose Absolute
 * value splits energy by use and carrier. Six variants cross with or without environmental energy
 * and including, only or without auxiliary energy; the rest cover electricity in, needed, produced
 * and self-used, other sources and thermal energy produced and used.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The final energy of a building or zone in its variants.
    /// </summary>
    public class EnergyResultFinalEnergy
    {
        public EnergyResult ElectricalEnergyEnergyIn { get; set; }
        public EnergyResult ElectricalEnergyEnergyNeed { get; set; }
        public EnergyResult ElectricalEnergyEnergyProduced { get; set; }
        public EnergyResult ElectricalEnergyEnergyUsedProduced { get; set; }
        public EnergyResult FinalEnergyIncludingEnvironmentalIncludingAux { get; set; }
        public EnergyResult FinalEnergyIncludingEnvironmentalOnlyAux { get; set; }
        public EnergyResult FinalEnergyIncludingEnvironmentalWithoutAux { get; set; }
        public EnergyResult FinalEnergyWithoutEnvironmentalIncludingAux { get; set; }
        public EnergyResult FinalEnergyWithoutEnvironmentalOnlyAux { get; set; }
        public EnergyResult FinalEnergyWithoutEnvironmentalWithoutAux { get; set; }
        public EnergyResult OtherEnergySources { get; set; }
        public EnergyResult ProducedAndUsedThermalEnergies { get; set; }
    }
}
