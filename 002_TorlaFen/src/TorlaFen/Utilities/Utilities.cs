using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TorlaFen.Utilities
{
    /// <summary>
    /// Helpers shared by the certificate transfers: rounding to the decimal values of the XML
    /// records, writing a record as an XML file and validating such a file against its schema.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Converts a float result to a decimal with the given number of decimals, rounding half
        /// away from zero. Example: 0.125 with 2 decimals gives 0.13.
        /// </summary>
        public static decimal dec(float value, int decimals)
        {
            return Math.Round((decimal)value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Writes the record as UTF-8 XML. Returns false when the record cannot be serialized or
        /// the file cannot be written.
        /// </summary>
        public static bool WriteXmlFile<T>(string pFilename, T pDataObject)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StreamWriter writer = new StreamWriter(pFilename, false, new System.Text.UTF8Encoding(false)))
                {
                    serializer.Serialize(writer, pDataObject);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the XML file against the schema for the given target namespace. pErrors gets
        /// a one-line summary, pDetails one line per problem with its position; both stay empty for
        /// a valid file.
        /// </summary>
        public static void ValidateXml(ref string pErrors, ref string pDetails, string pTargetNamespace, string pSchemaFile, string pXmlFile)
        {
            int iCount = 0;
            System.Text.StringBuilder details = new System.Text.StringBuilder();
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas.Add(pTargetNamespace, pSchemaFile);
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationEventHandler += (sender, e) =>
                {
                    iCount++;
                    details.AppendLine(string.Format("{0} ({1}, {2}): {3}", e.Severity, e.Exception.LineNumber, e.Exception.LinePosition, e.Message));
                };
                using (XmlReader reader = XmlReader.Create(pXmlFile, settings))
                {
                    while (reader.Read()) { }
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is XmlSchemaException || ex is IOException || ex is UnauthorizedAccessException)
            {
                iCount++;
                details.AppendLine(ex.Message);
            }
            pDetails = details.ToString();
            pErrors = iCount == 0 ? "" : string.Format("{0}: {1} validation error(s) against {2}", pXmlFile, iCount, Path.GetFileName(pSchemaFile));
        }
    }
}
