using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace TorlaFen
{
    /// <summary>
    /// Writes the text report of a calculated building.
    /// </summary>
    [ComVisible(true)]
    public interface ICreateOutputGG
    {
        string CreateOutputForGuetegemeinschaft(DIN18599Building pBuildingGEG, string pSoftware, string pHersteller, string pBearbeiter);
    }
}
