using DIN18599DataModel.P0GeneralModel;
using System.Runtime.InteropServices;
using TorlaFen.Utilities;
using TorlaFen.DataModel.Sanierungsfahrplan;
using TorlaFen.DataModel;

namespace TorlaFen {
    /// <summary>
    /// Implementation of the interface to accumulate the building data into an SFP data object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CreateCertificateSFP : ICreateCertificateSFP
    {
        public CreateCertificateSFP() { }
        private string sDetailErrors = "";

        /// <summary>
        /// Filling the SFP specific data objects from a corresponding DIN18599Building 
        /// </summary>
        /// <param name="pBuilding">Building containing at least the thermal zone </param>
        /// <returns></returns>
        public TiSFPProjekt CreateCertificateDataObjectFromBuildingResidential(DIN18599Building pBuilding)
        {
            // Unlike the other creators, this one has no null or zero-energy check and no
            // try/catch, so any failure in the transfer reaches the caller.
            TiSFPProjekt DataObject = new TiSFPProjekt();
            TransferBuildingDataSFP.SetEnEVDataObjectFromDIN1899Building_Residential(DataObject, pBuilding);
            return DataObject;
        }
        /// <summary>
        /// Some part of the SFP output have to use multiple building objects and thus they cant be easily
        /// transfered by CreateCertificateDataObjectFromBuildingResidential. For these cases there is
        /// this method, which is for known to be for all variants. 
        /// The idea was to be able to work with multiple building objects per certificate.
        /// </summary>
        /// <param name="pDataObject"></param>
        /// <param name="pModernisation"></param>
        /// <param name="pModBuilding"></param>
        public void AddModernisation(TiSFPProjekt pDataObject, TMassnahmenpaket pModernisation, DIN18599Building pModBuilding)
        {
            TransferBuildingDataSFP.AddModernisation(pDataObject, pModernisation, pModBuilding);
        }

        /// <summary>
        /// Check if pFilename is a valid SFP output file
        /// </summary>
        /// <param name="pFilename"></param>
        /// <returns></returns>
        public string ValidateCertificateXml(string pFilename) {
            string sErrors = "", sDetail = "";
            // The roadmap is written without a namespace, so the schema has no target namespace;
            // the local copy lies under InputFiles.
            Utilities.Utilities.ValidateXml(ref sErrors, ref sDetail,
                "",
                @$"{System.AppDomain.CurrentDomain.BaseDirectory}{"InputFiles/"}{"TiSFPProjekt.xsd"}",
                pFilename);
            // Keeps the details of the most recent validation only.
            sDetailErrors = sDetail;
            return sErrors;
        }

        ///<summary>
        ///Return details of the xml validation error if there is an invalid xml file.
        ///</summary>
        public string GetDetailErrors() { return sDetailErrors; }

        /// <summary>
        /// Store the SFP XML file to the disk
        /// </summary>
        /// <param name="pDataObject"></param>
        /// <param name="pFilename"></param>
        /// <returns></returns>
        public bool WriteCertificateXML(TiSFPProjekt pDataObject, string pFilename)
        {
            return Utilities.Utilities.WriteXmlFile(pFilename, pDataObject);
        }
    }
}
