using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace TorlaFen
{
    /// <summary>
    /// Turns a calculated building into the KfW/BEG confirmation data and its XML file.
    /// </summary>
    [ComVisible(true)]
    public interface ICreateCertificateBEG
    {
        BEG_KfW_antragsbestaetigung.antragsbestaetigung CreateCertificateDataObjectFromBuilding(DIN18599Building pBuilding);
        string GetDetailErrors();
        bool WriteCertificateXML(BEG_KfW_antragsbestaetigung.antragsbestaetigung pDataObject, string pFilename);
        string ValidateCertificateXml(string pFilename);
    }
}
