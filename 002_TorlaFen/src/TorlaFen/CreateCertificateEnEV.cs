using DIN18599DataModel.P0GeneralModel;
using System.Runtime.InteropServices;
using TorlaFen.Utilities;
using TorlaFen.DataModel.EnEV;
using TorlaFen.DataModel;

namespace TorlaFen {
    /// <summary>
    /// Implementation of the interface to accumulate the building data into an EnEV data object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CreateCertificateEnEV : ICreateCertificateEnEV
    {
        public CreateCertificateEnEV() { }
        private string sDetailErrors = "";

        /// <summary>
        /// Create an EnEV data object for a residential building energy certificate
        /// Meaning the certificate contains any of the consumption information but not both
        /// </summary>
        /// <returns></returns>
        public EnEVDaten CreateCertificateDataObjectForConsumptionResidential()
        {
            EnEVDaten DataObject = new EnEVDaten();
            DataObject.EnergieausweisDaten = new anonymeEnEVDaten();
            DataObject.EnergieausweisDaten.Item = new WohngebaeudeDaten();
            // The ItemWohngebaeudeDaten accessor reads back the Item set on the line above, so
            // this line must come after it.
            DataObject.EnergieausweisDaten.ItemWohngebaeudeDaten.Item = new WohngebaeudeVerbrauchsDaten();

            return DataObject;
        }

        /// <summary>
        /// Create an EnEV data object for a non residential building energy certificate
        /// Meaning the certificate contains any of the consumption information but not both
        /// </summary>
        /// <returns></returns>
        public EnEVDaten CreateCertificateDataObjectForConsumptionNonResidential()
        {
            EnEVDaten DataObject = new EnEVDaten();
            DataObject.EnergieausweisDaten = new anonymeEnEVDaten();
            DataObject.EnergieausweisDaten.Item = new NichtwohngebaeudeDaten();
            // The ItemNichtwohngebaeudeDaten accessor depends on Item having been set to
            // NichtwohngebaeudeDaten on the line above.
            DataObject.EnergieausweisDaten.ItemNichtwohngebaeudeDaten.Item = new NichtwohngebaeudeVerbrauchsDaten();

            return DataObject;
        }

        /// <summary>
        /// Filling the EnEV specific data objects from a corresponding Non-Residential DIN18599Building 
        /// </summary>
        /// <param name="pBuilding">Building containing at least the thermal zone </param>
        /// <returns></returns>
        public EnEVDaten? CreateCertificateDataObjectFromBuildingNonResidential(DIN18599Building pBuilding)
        {
            try {
                if (pBuilding == null) { return null; }
                // Zero total final energy input means no calculation result, so the method returns
                // null and does not write an empty certificate. An exception during transfer also
                // gives null.
                if (pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue == 0) { return null; }

                EnEVDaten DataObject = new EnEVDaten();
                TransferBuildingDataEnEV.SetEnEVDataObjectFromDIN1899Building_NonResidential(DataObject, pBuilding);
                return DataObject;
            } catch { return null; }
        }

        /// <summary>
        /// Filling the EnEV specific data objects from a corresponding Residential DIN18599Building 
        /// </summary>
        /// <param name="pBuilding">Building containing at least the thermal zone </param>
        /// <returns></returns>
        public EnEVDaten? CreateCertificateDataObjectFromBuildingResidential(DIN18599Building pBuilding)
        {
            try {
                if (pBuilding == null) { return null; }
                if (pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue == 0) { return null; }

                EnEVDaten DataObject = new EnEVDaten();
                TransferBuildingDataEnEV.SetEnEVDataObjectFromDIN1899Building_Residential(DataObject, pBuilding);
                return DataObject;
            }
            catch { return null; }
        }

        /// <summary>
        /// Check if pFilename is a valid EnEV output file
        /// </summary>
        /// <param name="pFilename"></param>
        /// <returns></returns>
        public string ValidateCertificateXml(string pFilename) {
            string sErrors = "", sDetail = "";
            // The schema is fixed to this version state; the same file name is loaded from
            // InputFiles in the application base directory.
            Utilities.Utilities.ValidateXml(ref sErrors, ref sDetail,
                "https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd",
                @$"{System.AppDomain.CurrentDomain.BaseDirectory}{"InputFiles/"}{"Kontrollsystem_Versionsstand_2016-06-30.xsd"}",
                pFilename);
            // GetDetailErrors returns what this assignment stored, so it reflects only the most
            // recent validation.
            sDetailErrors = sDetail;
            return sErrors;
        }

        ///<summary>
        ///Return details of the xml validation error if there is an invalid xml file.
        ///</summary>
        public string GetDetailErrors() { return sDetailErrors; }

        /// <summary>
        /// Store the EnEV XML file to the disk
        /// </summary>
        /// <param name="pDataObject"></param>
        /// <param name="pFilename"></param>
        /// <returns></returns>
        public bool WriteCertificateXML(EnEVDaten pDataObject, string pFilename)
        {
            return Utilities.Utilities.WriteXmlFile(pFilename, pDataObject);
        }
    }
}
