/*
 * Holds the two monthly lighting energies, each created empty.
 * ResultsParameterLightingDomain.Reset replaces the whole object to clear them.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultEnergy
    {
        public P0MonthlyValue Q_l_b { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Q_l_f { get; set; } = new P0MonthlyValue();
    }
}
