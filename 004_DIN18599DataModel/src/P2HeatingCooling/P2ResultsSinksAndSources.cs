/*
 * Bundles one monthly balance: the sink and source trees, the utilisation factor eta, the
 * ventilation coefficient, a storage term, an internal temperature and a short for the net-energy
 * type. Neither tree is summed here; their totals come from their own AddUp methods.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ResultsSinksAndSources : P0ResultsBaseClass
    {
        public P2HeatTransferCoefficientVentilation H_V { get; set; } = new P2HeatTransferCoefficientVentilation();
        public P2ResultsSinks Q_sink { get; set; } = new P2ResultsSinks();
        public P2ResultsSources Q_source { get; set; } = new P2ResultsSources();
        public short enumTypeNetEnergy { get; set; }
        public P2UtilisationFactor eta { get; set; } = new P2UtilisationFactor();
        public float fdelta_Q_C_b { get; set; }
        public float ftheta_i { get; set; }
    }
}
