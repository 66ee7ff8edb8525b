/*
 * Checks ALTATECTransform, which applies the configured stylesheets to clinical-system XML. It
 * covers the reader and string results, reloading a stylesheet that failed to load, and saving
 * results under file names that depend on the type, in the day folder. Patient 1001's record from
 * the clinical system data folder is the usual input, and short broken strings check the failure
 * paths.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using CyneRen.API;
using Xunit;

namespace CyneRen.Tests
{
    public class TransformTests
    {
        /// <summary>
        /// Wraps a literal string so that short or malformed input can be given where the
        /// file-based reader is used elsewhere.
        /// </summary>
        private static XmlReader Text(string xml)
        {
            return XmlReader.Create(new StringReader(xml));
        }

        private static XmlReader Record()
        {
            return XmlReader.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClinicalSystemData", "1001.xml"));
        }

        [Fact]
        public void TransformsDropTheNamespacesAndKeepTheRecords()
        {
            XmlReader flat = ALTATECTransform.ReturnTransformedXml(Record(), TransformType.DEMOGRAPHICS_PATIENT);
            flat.MoveToContent();
            Assert.Equal("MedicalRecord", flat.Name);
            // The root of the flat output has no namespace, even though the source record uses
            // one.
            Assert.Equal(string.Empty, flat.NamespaceURI);

            string text = ALTATECTransform.ReturnTransformedXmlAsString(Record(), TransformType.GETMEDICALRECORD);
            Assert.Contains("<Patient><DBID>1001</DBID><PatientId>1001</PatientId>", text);
            Assert.DoesNotContain("xmlns", text);
            // The string form throws on truncated input, while SaveTransformedXmlToDisk below
            // reports the same input as false.
            Assert.ThrowsAny<Exception>(() => ALTATECTransform.ReturnTransformedXmlAsString(Text("<MedicalRecord><Patient><DBID>1001"), TransformType.GETMEDICALRECORD));
        }

        [Fact]
        public void AStylesheetThatFailedToLoadIsLoadedOnTheNextCall()
        {
            string xslt = ConfigurationManager.AppSettings["DemographicsTransformToFlatCurrentStatusXml"];
            // With the stylesheet moved away the first DEMOGRAPHICS_CURRENTSTATUS call fails, and
            // its exception is ignored. The test then expects the next call to load the stylesheet
            // again rather than repeat the failure.
            File.Move(xslt, xslt + ".away");
            try
            {
                ALTATECTransform.ReturnTransformedXml(Record(), TransformType.DEMOGRAPHICS_CURRENTSTATUS);
            }
            catch (Exception)
            {
            }
            finally
            {
                File.Move(xslt + ".away", xslt);
            }
            XmlReader flat = ALTATECTransform.ReturnTransformedXml(Record(), TransformType.DEMOGRAPHICS_CURRENTSTATUS);
            flat.MoveToContent();
            Assert.Equal("MedicalRecord", flat.Name);
        }

        [Fact]
        public void SaveTransformedXmlToDiskNamesTheFileAfterTheType()
        {
            // Files go under the save location, in a folder named by today's date in ddMMyyyy
            // form.
            string day = Path.Combine(ConfigurationManager.AppSettings["BaseSaveLocation"], DateTime.Today.ToString("ddMMyyyy"));
            Assert.True(ALTATECTransform.SaveTransformedXmlToDisk(Record(), 1001, TransformType.APPOINTMENT, 2));
            Assert.True(ALTATECTransform.SaveTransformedXmlToDisk(Record(), 1001, TransformType.CODED_CONSULTATION));
            Assert.True(ALTATECTransform.SaveTransformedXmlToDisk(Record(), 1001, TransformType.GETMEDICALRECORD));
            // Names differ by type: the appointment name ends with the given number, a space and
            // .xml, the coded record's name starts with Coded, and the medical record's name
            // starts with FLATMEDICALRECORD.
            Assert.Contains("<Appointment><SlotID>8001</SlotID>", File.ReadAllText(Path.Combine(day, "APPOINTMENT 1001 2 .xml")));
            Assert.True(File.Exists(Path.Combine(day, "Coded 1001.xml")));
            Assert.True(File.Exists(Path.Combine(day, "FLATMEDICALRECORD - 1001.xml")));
            Assert.False(ALTATECTransform.SaveTransformedXmlToDisk(Text("<MedicalRecord><Patient><DBID>1001"), 1001, TransformType.GETMEDICALRECORD));

            // DEMOGRAPHICS_CURRENTSTATUS writes CSV: the &amp; entity is decoded, fields are
            // separated by commas and the line ends with a line feed.
            Assert.True(ALTATECTransform.SaveTransformedXmlToDisk(Text("<MedicalRecord><PatientStatus><PatientId>1001</PatientId>" +
                "<CodeTerm>Registered &amp; active</CodeTerm></PatientStatus></MedicalRecord>"), 1001, TransformType.DEMOGRAPHICS_CURRENTSTATUS));
            Assert.Equal("1001,Registered & active\n", File.ReadAllText(Path.Combine(day, "DEMOGRAPHICS_CURRENTSTATUS - 1001.csv")));
        }
    }
}
