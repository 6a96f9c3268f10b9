using System;
using System.Collections.Generic;
using System.IO;
using DIN18599DataModel.P0GeneralModel;
using TorlaFen;

namespace Example
{
    /// <summary>
    /// Writes the certificate files that fit the calculated building and the standard it was
    /// calculated by, with TorlaFen's jobs, and validates each against its schema in InputFiles:
    /// the GEG 2020 file after a GEG or BEG calculation, the BEG confirmation after BEG21, the
    /// EnEV file and the renovation roadmap (iSFP, residential) after EnEV 2013/2016, and the
    /// text report after every calculation.
    /// </summary>
    public static class CertificateWriter
    {
        /// <summary>
        /// Writes the files into pFolder and returns their paths with "" for a valid file or the
        /// validation errors (the text report is not validated; a file that was not written has
        /// the reason instead of a path).
        /// </summary>
        public static List<KeyValuePair<string, string>> Write(DIN18599Building pBuilding, string pFolder)
        {
            var lFiles = new List<KeyValuePair<string, string>>();
            Directory.CreateDirectory(pFolder);
            string lStandard = pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo ?? "";
            string lName = Path.Combine(pFolder, pBuilding.strObjectID + "_" + lStandard);
            if (pBuilding.ResultsGEG20 != null && (lStandard.StartsWith("GEG") || lStandard == "BEG21"))
            {
                var lGEG = new CreateCertificateGEG();
                Kontrollsystem_GEG_2020.GEGDaten lData = pBuilding.ResultsGEG20.Residential.fA_N > 0.0001f
                    ? lGEG.CreateCertificateDataObjectFromBuildingResidential(pBuilding)
                    : lGEG.CreateCertificateDataObjectFromBuildingNonResidential(pBuilding);
                lFiles.Add(Result(lName + "_GEG.xml", lData != null && lGEG.WriteCertificateXML(lData, lName + "_GEG.xml"), lGEG.ValidateCertificateXml, lGEG.GetDetailErrors));
            }
            if (lStandard == "BEG21")
            {
                var lBEG = new CreateCertificateBEG();
                BEG_KfW_antragsbestaetigung.antragsbestaetigung lData = lBEG.CreateCertificateDataObjectFromBuilding(pBuilding);
                lFiles.Add(Result(lName + "_BEG.xml", lData != null && lBEG.WriteCertificateXML(lData, lName + "_BEG.xml"), lBEG.ValidateCertificateXml, lBEG.GetDetailErrors));
            }
            if (lStandard == "EnEV13" || lStandard == "EnEV16")
            {
                bool lResidential = pBuilding.ResultsEnEV13.Residential.fA_N > 0.0001f;
                var lEnEV = new CreateCertificateEnEV();
                TorlaFen.DataModel.EnEV.EnEVDaten lData = lResidential
                    ? lEnEV.CreateCertificateDataObjectFromBuildingResidential(pBuilding)
                    : lEnEV.CreateCertificateDataObjectFromBuildingNonResidential(pBuilding);
                lFiles.Add(Result(lName + "_EnEV.xml", lData != null && lEnEV.WriteCertificateXML(lData, lName + "_EnEV.xml"), lEnEV.ValidateCertificateXml, lEnEV.GetDetailErrors));
                if (lResidential)
                {
                    var lSFP = new CreateCertificateSFP();
                    TorlaFen.DataModel.Sanierungsfahrplan.TiSFPProjekt lRoadmap = lSFP.CreateCertificateDataObjectFromBuildingResidential(pBuilding);
                    lFiles.Add(Result(lName + "_iSFP.xml", lSFP.WriteCertificateXML(lRoadmap, lName + "_iSFP.xml"), lSFP.ValidateCertificateXml, lSFP.GetDetailErrors));
                }
            }
            string lReport = new CreateOutputGG().CreateOutputForGuetegemeinschaft(pBuilding, "Example", "DIN V 18599 kernel", Environment.UserName);
            File.WriteAllText(lName + "_report.txt", lReport);
            lFiles.Add(new KeyValuePair<string, string>(lName + "_report.txt", lReport.StartsWith("[encoding]") ? "" : lReport));
            return lFiles;
        }

        private static KeyValuePair<string, string> Result(string pFile, bool pWritten, Func<string, string> pValidate, Func<string> pDetails)
        {
            if (!pWritten)
            {
                return new KeyValuePair<string, string>(pFile, "not written: no data from the calculation");
            }
            string lErrors = pValidate(pFile);
            return new KeyValuePair<string, string>(pFile, lErrors == "" ? "" : lErrors + Environment.NewLine + pDetails());
        }

        public static void Print(List<KeyValuePair<string, string>> pFiles, TextWriter pOut)
        {
            pOut.WriteLine();
            pOut.WriteLine("certificate files");
            foreach (KeyValuePair<string, string> lFile in pFiles)
            {
                pOut.WriteLine($"  {lFile.Key}: {(lFile.Value == "" ? (lFile.Key.EndsWith(".txt") ? "written" : "valid") : lFile.Value)}");
            }
        }
    }
}
