using DIN18599DataModel.P0GeneralModel;
using System.Runtime.InteropServices;
using TorlaFen.Utilities;

namespace TorlaFen {
    /// <summary>
    /// Implementation of the interface to accumulate the building data into an BEG data object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CreateCertificateBEG : ICreateCertificateBEG {
        public CreateCertificateBEG() { theInterfaces.theEvents = new DIN18599DataModel.DIN18599EventHandling.EventHandling(); }
        internal BeldeRen.AdditionalInterfaces theInterfaces = new BeldeRen.AdditionalInterfaces();
        private string sDetailErrors = "";

        /// <summary>
        /// Filling the BEG specific data objects from a corresponding DIN18599Building 
        /// </summary>
        /// <param name="pBuilding">Building containing at least the thermal zone </param>
        /// <returns></returns>
        public BEG_KfW_antragsbestaetigung.antragsbestaetigung? CreateCertificateDataObjectFromBuilding(DIN18599Building pBuilding) {
            try {
                if (pBuilding == null) { return null; }
                // Any total final energy below 0.1 counts as "not calculated", so near-zero
                // results give no data object.
                if (pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue < 0.1f) { return null; }

                BEG_KfW_antragsbestaetigung.antragsbestaetigung DataObject = new BEG_KfW_antragsbestaetigung.antragsbestaetigung();
                // Passed by ref, so InitDatenObject may replace the object it was given; the
                // returned reference is the one after the call. A failed transfer gives null.
                if (!TranferBuildingDataBEG.InitDatenObject(ref DataObject, pBuilding)) { return null; }
                return DataObject;
            } catch (System.Exception ex) { 
                // The failure is recorded as an error event of this instance's event handling.
                theInterfaces.theEvents.TriggerError( pBuilding.strObjectID,  pBuilding.strObjectID, pBuilding.strName, 42, "general_error_0001", ex.ToString() + " " + ex.StackTrace, false);
                return null;
            }
        }

        ///<summary>
        ///Return details of the xml validation error if there is an invalid xml file.
        ///</summary>
        public string GetDetailErrors() { return sDetailErrors; }

        /// <summary>
        /// Store the BEG XML file to the disk
        /// </summary>
        /// <param name="pDataObject"></param>
        /// <param name="pFilename"></param>
        /// <returns></returns>
        public bool WriteCertificateXML(BEG_KfW_antragsbestaetigung.antragsbestaetigung pDataObject, string pFilename) {
            return Utilities.Utilities.WriteXmlFile(pFilename, pDataObject);
        }

        /// <summary>
        /// Check if the output file is according to specification
        /// </summary>
        /// <param name="pFilename"></param>
        /// <returns></returns>
        public string ValidateCertificateXml(string pFilename)
        {
            string sErrors = "", sDetail = "";
            Utilities.Utilities.ValidateXml(ref sErrors, ref sDetail,
                "http://www.kfw.de/bestaetigungkreditantrag/external",
                @$"{System.AppDomain.CurrentDomain.BaseDirectory}{"InputFiles/"}{"antragsbestaetigung.xsd"}",
                pFilename);
            // Detail text is overwritten on every validation, so read it before validating another
            // file.
            sDetailErrors = sDetail;
            return sErrors;
        }
    }
}
