/*
 * Pairs two P2ResultsSinksAndSources balances for a month, Q_b_nutz and Q_b_we. Both are created
 * on construction, so neither is null until a caller replaces it.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2NetEnergyPerMonth : P0ResultsBaseClass
    {
        public P2ResultsSinksAndSources Q_b_nutz { get; set; } = new P2ResultsSinksAndSources();
        public P2ResultsSinksAndSources Q_b_we { get; set; } = new P2ResultsSinksAndSources();
    }
}
