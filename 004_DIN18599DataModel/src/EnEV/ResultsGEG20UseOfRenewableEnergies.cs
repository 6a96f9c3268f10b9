/*
 * Adds nothing to Supplement2Result; it gives the residential GEG results a type name of their own
 * for the same data.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.EnEV.Supplement2.Measures;

namespace DIN18599DataModel.EnEV
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ResultsGEG20UseOfRenewableEnergies : Supplement2.Supplement2Result
    {
    }
}
