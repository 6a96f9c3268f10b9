/*
 * Fills GEG 2020 certificate data objects from a DIN18599Building, either as empty consumption
 * skeletons or through TransferBuildingDataGEG for calculated residential and non-residential
 * certificates. The filled object goes to WriteCertificateXML for serialization, and
 * ValidateCertificateXml then checks the written file against the local schema copy. Validation
 * stores its detail text on the instance, so GetDetailErrors only has meaning after a
 * ValidateCertificateXml call.
 */
using Kontrollsystem_GEG_2020;
using DIN18599DataModel.P0GeneralModel;
using TorlaFen.Utilities;
using System.Runtime.InteropServices;

namespace TorlaFen {
    /// <summary>
    /// Implementation of the interface to accumulate the building data into an GEG 2020 data object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CreateCertificateGEG : ICreateCertificateGEG {
        public CreateCertificateGEG() { }
        /// <summary>
        /// Holds the detail text of the most recent validation and stays empty until
        /// ValidateCertificateXml has run once.
        /// </summary>
        private string sDetailErrors = "";

        /// <summary>
        /// Only the outer data and the residential branch are created; everything inside
        /// WohngebaeudeDaten is left for the caller to fill.
        /// </summary>
        public GEGDaten CreateCertificateDataObjectForConsumptionResidential() {
            GEGDaten DataObject = new GEGDaten();
            DataObject.EnergieausweisDaten = new anonymeGEGDaten();
            DataObject.EnergieausweisDaten.Item = new WohngebaeudeDaten();

            return DataObject;
        }

        /// <summary>
        /// Only the outer data and the non-residential branch are created; everything inside
        /// NichtwohngebaeudeDaten is left for the caller to fill.
        /// </summary>
        public GEGDaten CreateCertificateDataObjectForConsumptionNonResidential() {
            GEGDaten DataObject = new GEGDaten();
            DataObject.EnergieausweisDaten = new anonymeGEGDaten();
            DataObject.EnergieausweisDaten.Item = new NichtwohngebaeudeDaten();

            return DataObject;
        }

        /// <summary>
        /// Returns null for a null building, missing GEG 2020 results, zero net energy or any
        /// exception in the transfer, so a caller cannot tell these cases apart.
        /// </summary>
        public GEGDaten? CreateCertificateDataObjectFromBuildingNonResidential(DIN18599Building pBuilding) {
            try {
                if (pBuilding == null) { return null; }
                if (pBuilding.ResultsGEG20 == null) { return null; }
                if (pBuilding.NetEnergy.fValue == 0) { return null; }

                GEGDaten DataObject = new GEGDaten();
                TransferBuildingDataGEG.SetGEGDataObjectFromDIN1899Building_NonResidential(DataObject, pBuilding);
                return DataObject;
            } catch { return null; }
        }

        /// <summary>
        /// Follows the non-residential path, except that the zero check uses total final energy
        /// input rather than net energy.
        /// </summary>
        public GEGDaten? CreateCertificateDataObjectFromBuildingResidential(DIN18599Building pBuilding) {
            try {
                if (pBuilding == null) { return null; }
                if (pBuilding.ResultsGEG20 == null) { return null; }
                if (pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue == 0) { return null; }

                GEGDaten DataObject = new GEGDaten();
                TransferBuildingDataGEG.SetGEGDataObjectFromDIN1899Building_Residential(DataObject, pBuilding);
                return DataObject;
            } catch { return null; }
        }

        public string ValidateCertificateXml(string pFilename) {
            string sErrors = "", sDetail = "";
            // The schema URL is the namespace GEGDaten is written in; it is passed as the namespace
            // key next to the local schema copy in InputFiles.
            Utilities.Utilities.ValidateXml(ref sErrors, ref sDetail,
                "https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd",
                @$"{System.AppDomain.CurrentDomain.BaseDirectory}{"InputFiles/"}{"Kontrollsystem-GEG-2020_V1_0.xsd"}",
                pFilename);
            // Each call overwrites the detail text of the previous validation.
            sDetailErrors = sDetail;
            return sErrors;
        }
        public string GetDetailErrors() { return sDetailErrors; }

        public bool WriteCertificateXML(GEGDaten pDataObject, string pFilename)
        {
            return Utilities.Utilities.WriteXmlFile(pFilename, pDataObject);
        }
    }
}
