using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using Kontrollsystem_GEG_2020;

namespace TorlaFen
{
    /// <summary>
    /// Turns a calculated building into the data of a GEG 2020 energy certificate and its XML file.
    /// </summary>
    [ComVisible(true)]
    public interface ICreateCertificateGEG
    {
        GEGDaten CreateCertificateDataObjectForConsumptionResidential();
        GEGDaten CreateCertificateDataObjectForConsumptionNonResidential();
        GEGDaten CreateCertificateDataObjectFromBuildingNonResidential(DIN18599Building pBuilding);
        GEGDaten CreateCertificateDataObjectFromBuildingResidential(DIN18599Building pBuilding);
        string ValidateCertificateXml(string pFilename);
        string GetDetailErrors();
        bool WriteCertificateXML(GEGDaten pDataObject, string pFilename);
    }
}
