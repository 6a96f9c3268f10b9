using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using TorlaFen.DataModel.EnEV;

namespace TorlaFen
{
    /// <summary>
    /// Turns a calculated building into the data of an EnEV energy certificate and its XML file.
    /// </summary>
    [ComVisible(true)]
    public interface ICreateCertificateEnEV
    {
        EnEVDaten CreateCertificateDataObjectForConsumptionResidential();
        EnEVDaten CreateCertificateDataObjectForConsumptionNonResidential();
        EnEVDaten CreateCertificateDataObjectFromBuildingNonResidential(DIN18599Building pBuilding);
        EnEVDaten CreateCertificateDataObjectFromBuildingResidential(DIN18599Building pBuilding);
        string ValidateCertificateXml(string pFilename);
        string GetDetailErrors();
        bool WriteCertificateXML(EnEVDaten pDataObject, string pFilename);
    }
}
