/*
 * Produces the Gütegemeinschaft text output by passing the building, its first zone and the three
 * caller strings to Worker_OutputGG.FormatOutput.
 */
using DIN18599DataModel.P0GeneralModel;
using System.Runtime.InteropServices;

namespace TorlaFen {
    /// <summary>
    /// Class for Format GuteGemeinschaft Dämm
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CreateOutputGG : ICreateOutputGG{

        public string CreateOutputForGuetegemeinschaft(DIN18599Building pBuildingGEG, 
                                                       string pSoftware,
                                                       string pHersteller,
                                                       string pBearbeiter) {
            // Only the first zone is used; if it is not a P0Zone, the as cast passes null to the
            // formatter.
            return Worker_OutputGG.FormatOutput(pBuildingGEG, pBuildingGEG.Zones[0] as P0Zone, pSoftware, pHersteller, pBearbeiter);
        }
    }
}
