using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using TorlaFen.DataModel.Sanierungsfahrplan;

namespace TorlaFen
{
    /// <summary>
    /// Turns a calculated residential building into the renovation roadmap (iSFP) data and its XML
    /// file.
    /// </summary>
    [ComVisible(true)]
    public interface ICreateCertificateSFP
    {
        TiSFPProjekt CreateCertificateDataObjectFromBuildingResidential(DIN18599Building pBuilding);
        void AddModernisation(TiSFPProjekt pDataObject, TMassnahmenpaket pModernisation, DIN18599Building pModBuilding);
        string ValidateCertificateXml(string pFilename);
        string GetDetailErrors();
        bool WriteCertificateXML(TiSFPProjekt pDataObject, string pFilename);
    }
}
