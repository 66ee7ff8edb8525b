/*
 * Runs patient-record XML through XSLT stylesheets, either returning the result in memory or
 * writing it to a dated folder on disk. Each stylesheet sits behind a private property that
 * compiles it lazily into a static field, and the three public methods pick one by TransformType
 * in a switch. ReturnTransformedXml and ReturnTransformedXmlAsString write into an in-memory
 * StringWriter, log any failure and rethrow it, while SaveTransformedXmlToDisk writes one file per
 * call and turns failures into a false result. The same TransformType can map to different
 * stylesheets in different methods, so read the mapping per method.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

using Evmeria.PrivoFen.Logging;
namespace CyneRen.API
{
    /// <summary>
    /// Each stylesheet path comes from the app setting with the same name as its property. It is
    /// compiled on first use and the instance is kept only once it has loaded, then reused for the
    /// life of the process, so edits to a stylesheet file are not picked up until a restart.
    /// </summary>
    public static class ALTATECTransform
    {
        #region flat to xml transforms
        /// <summary>
        /// Null until the matching property loads its stylesheet without error; after that it holds
        /// the compiled instance for every later call.
        /// </summary>
        private static XslCompiledTransform m_DemographicsTransformToFlatPatientXml;
        /// <summary>
        /// Reached only from ReturnTransformedXml for DEMOGRAPHICS_PATIENT; the other two methods
        /// use DemographicsTransformToPatientCSV for that type.
        /// </summary>
        private static XslCompiledTransform DemographicsTransformToFlatPatientXml
        {
            get
            {
                if (m_DemographicsTransformToFlatPatientXml == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    // The setting names the stylesheet to load. A missing setting or an unloadable
                    // stylesheet throws here, inside the caller's transform call, where that
                    // caller's catch logs it. Nothing is kept then, so the next call loads again.
                    transform.Load(ConfigurationManager.AppSettings["DemographicsTransformToFlatPatientXml"]);
                    m_DemographicsTransformToFlatPatientXml = transform;
                }
                return m_DemographicsTransformToFlatPatientXml;
            }
        }

        private static XslCompiledTransform m_DemographicsTransformToFlatCurrentStatusXml;
        /// <summary>
        /// Reached only from ReturnTransformedXml for DEMOGRAPHICS_CURRENTSTATUS; saving that type
        /// to disk goes through DemographicsTransformToCurrentStatusCSV instead.
        /// </summary>
        private static XslCompiledTransform DemographicsTransformToFlatCurrentStatusXml
        {
            get
            {
                if (m_DemographicsTransformToFlatCurrentStatusXml == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["DemographicsTransformToFlatCurrentStatusXml"]);
                    m_DemographicsTransformToFlatCurrentStatusXml = transform;
                }
                return m_DemographicsTransformToFlatCurrentStatusXml;
            }
        }

        private static XslCompiledTransform m_MedicationToFlatXml;
        /// <summary>
        /// Used only by ReturnTransformedXml for MEDICATION_ISSUES; the other two methods use
        /// FlatMedicationToIssuesCSV for the same type.
        /// </summary>
        private static XslCompiledTransform MedicationToFlatXml
        {
            get
            {
                if (m_MedicationToFlatXml == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["MedicationToFlatXml"]);
                    m_MedicationToFlatXml = transform;
                }
                return m_MedicationToFlatXml;
            }
        }

        private static XslCompiledTransform m_CodedToFlatXML;
        /// <summary>
        /// Used only by ReturnTransformedXml for CODED_RECORD, a type that neither of the other two
        /// methods handles.
        /// </summary>
        private static XslCompiledTransform CodedToFlatXML
        {
            get
            {
                if (m_CodedToFlatXML == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["CodedToFlatXML"]);
                    m_CodedToFlatXML = transform;
                }
                return m_CodedToFlatXML;
            }
        }

        #endregion

        #region flat to csv transforms

        private static XslCompiledTransform m_DemographicsTransformToPatientCSV;
        /// <summary>
        /// Shared by ReturnTransformedXmlAsString and SaveTransformedXmlToDisk for
        /// DEMOGRAPHICS_PATIENT, so both read one compiled instance; on disk its output goes to an
        /// .xml file, not a .csv.
        /// </summary>
        private static XslCompiledTransform DemographicsTransformToPatientCSV
        {
            get
            {
                if (m_DemographicsTransformToPatientCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["DemographicsTransformToPatientCSV"]);
                    m_DemographicsTransformToPatientCSV = transform;
                }
                return m_DemographicsTransformToPatientCSV;
            }
        }

        private static XslCompiledTransform m_DemographicsTransformToCurrentStatusCSV;
        /// <summary>
        /// Used only when saving DEMOGRAPHICS_CURRENTSTATUS, where its OutputSettings decide how
        /// the .csv file is written.
        /// </summary>
        private static XslCompiledTransform DemographicsTransformToCurrentStatusCSV
        {
            get
            {
                if (m_DemographicsTransformToCurrentStatusCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["DemographicsTransformToCurrentStatusCSV"]);
                    m_DemographicsTransformToCurrentStatusCSV = transform;
                }
                return m_DemographicsTransformToCurrentStatusCSV;
            }
        }

        private static XslCompiledTransform m_FlatCodedToEventCSV;
        /// <summary>
        /// Reached only from SaveTransformedXmlToDisk for CODED_EVENT, which writes through this
        /// stylesheet's own OutputSettings.
        /// </summary>
        private static XslCompiledTransform FlatCodedToEventCSV
        {
            get
            {
                if (m_FlatCodedToEventCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatCodedToEventCSV"]);
                    m_FlatCodedToEventCSV = transform;
                }
                return m_FlatCodedToEventCSV;
            }
        }

        private static XslCompiledTransform m_FlatCodedToLocationCSV;
        /// <summary>
        /// Reached only from SaveTransformedXmlToDisk for CODED_LOCATION.
        /// </summary>
        private static XslCompiledTransform FlatCodedToLocationCSV
        {
            get
            {
                if (m_FlatCodedToLocationCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatCodedToLocationCSV"]);
                    m_FlatCodedToLocationCSV = transform;
                }
                return m_FlatCodedToLocationCSV;
            }
        }

        private static XslCompiledTransform m_FlatCodedToLocationTypeCSV;
        /// <summary>
        /// Reached only from SaveTransformedXmlToDisk for CODED_LOCATION_TYPE.
        /// </summary>
        private static XslCompiledTransform FlatCodedToLocationTypeCSV
        {
            get
            {
                if (m_FlatCodedToLocationTypeCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatCodedToLocationTypeCSV"]);
                    m_FlatCodedToLocationTypeCSV = transform;
                }
                return m_FlatCodedToLocationTypeCSV;
            }
        }
        private static XslCompiledTransform m_FlatCodedToConsultationCSV;
        /// <summary>
        /// Serves CODED_CONSULTATION in both ReturnTransformedXmlAsString and
        /// SaveTransformedXmlToDisk; the saved file gets an .xml name.
        /// </summary>
        private static XslCompiledTransform FlatCodedToConsultationCSV
        {
            get
            {
                if (m_FlatCodedToConsultationCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatCodedToConsultationCSV"]);
                    m_FlatCodedToConsultationCSV = transform;
                }
                return m_FlatCodedToConsultationCSV;
            }
        }

        private static XslCompiledTransform m_FlatMedicationToLocationTypeCSV;
        /// <summary>
        /// Reached only from SaveTransformedXmlToDisk for MEDICATION_LOCATION_TYPE.
        /// </summary>
        private static XslCompiledTransform FlatMedicationToLocationTypeCSV
        {
            get
            {
                if (m_FlatMedicationToLocationTypeCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatMedicationToLocationTypeCSV"]);
                    m_FlatMedicationToLocationTypeCSV = transform;
                }
                return m_FlatMedicationToLocationTypeCSV;
            }
        }

        private static XslCompiledTransform m_FlatMedicationToLocationCSV;
        /// <summary>
        /// Reached only from SaveTransformedXmlToDisk for MEDICATION_LOCATION.
        /// </summary>
        private static XslCompiledTransform FlatMedicationToLocationCSV
        {
            get
            {
                if (m_FlatMedicationToLocationCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatMedicationToLocationCSV"]);
                    m_FlatMedicationToLocationCSV = transform;
                }
                return m_FlatMedicationToLocationCSV;
            }
        }

        private static XslCompiledTransform m_FlatMedicationToIssuesCSV;
        /// <summary>
        /// Serves MEDICATION_ISSUES in ReturnTransformedXmlAsString and SaveTransformedXmlToDisk,
        /// while ReturnTransformedXml uses MedicationToFlatXml for that same type.
        /// </summary>
        private static XslCompiledTransform FlatMedicationToIssuesCSV
        {
            get
            {
                if (m_FlatMedicationToIssuesCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatMedicationToIssuesCSV"]);
                    m_FlatMedicationToIssuesCSV = transform;
                }
                return m_FlatMedicationToIssuesCSV;
            }
        }

        private static XslCompiledTransform m_FlatMedicationToDrugsCSV;
        /// <summary>
        /// Reached only from SaveTransformedXmlToDisk for MEDICATION_DRUG_PREPARATION.
        /// </summary>
        private static XslCompiledTransform FlatMedicationToDrugsCSV
        {
            get
            {
                if (m_FlatMedicationToDrugsCSV == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["FlatMedicationToDrugsCSV"]);
                    m_FlatMedicationToDrugsCSV = transform;
                }
                return m_FlatMedicationToDrugsCSV;
            }
        }

        private static XslCompiledTransform m_GetOrganisationToFlatXml;
        /// <summary>
        /// Reached only from SaveTransformedXmlToDisk for ORGANISATION;
        /// ReturnTransformedXmlAsString matches that type but runs no stylesheet for it.
        /// </summary>
        private static XslCompiledTransform GetOrganisationToFlatXml
        {
            get
            {
                if (m_GetOrganisationToFlatXml == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["GetOrganisationToFlatXml"]);
                    m_GetOrganisationToFlatXml = transform;
                }
                return m_GetOrganisationToFlatXml;
            }
        }
        private static XslCompiledTransform m_GetPatientAppointmentsToFlatXml;
        /// <summary>
        /// Serves APPOINTMENT in both ReturnTransformedXmlAsString and SaveTransformedXmlToDisk.
        /// </summary>
        private static XslCompiledTransform GetPatientAppointmentsToFlatXml
        {
            get
            {
                if (m_GetPatientAppointmentsToFlatXml == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["GetPatientAppointmentsToFlatXml"]);
                    m_GetPatientAppointmentsToFlatXml = transform;
                }
                return m_GetPatientAppointmentsToFlatXml;
            }
        }
        private static XslCompiledTransform m_GetMedicalRecordTransformToFlatXml;
        /// <summary>
        /// Serves GETMEDICALRECORD in both ReturnTransformedXmlAsString and
        /// SaveTransformedXmlToDisk.
        /// </summary>
        private static XslCompiledTransform GetMedicalRecordTransformToFlatXml
        {
            get
            {
                if (m_GetMedicalRecordTransformToFlatXml == null)
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    transform.Load(ConfigurationManager.AppSettings["GetMedicalRecordTransformToFlatXml"]);
                    m_GetMedicalRecordTransformToFlatXml = transform;
                }
                return m_GetMedicalRecordTransformToFlatXml;
            }
        }


        #endregion

        /// <summary>
        /// Runs one of four flat-XML stylesheets over the input and returns a new reader over the
        /// result, so the output can be read again as XML without going to disk. Only
        /// DEMOGRAPHICS_CURRENTSTATUS, DEMOGRAPHICS_PATIENT, MEDICATION_ISSUES and CODED_RECORD
        /// select a stylesheet here. The transform reads the forward-only input reader through, so
        /// the caller gets it back consumed.
        /// </summary>
        public static XmlReader ReturnTransformedXml(XmlReader xml, TransformType type)
        {
            // The whole result is held as one string in memory, so memory use grows with the size
            // of the output document.
            StringWriter ret = new StringWriter();
            XmlWriter writer = XmlWriter.Create(ret);

            try
            {
                // Any type outside these four runs no stylesheet and writes nothing into the
                // buffer.
                switch (type)
                {
                    case TransformType.DEMOGRAPHICS_CURRENTSTATUS:
                        DemographicsTransformToFlatCurrentStatusXml.Transform(xml, writer);
                        break;

                    case TransformType.DEMOGRAPHICS_PATIENT:
                        DemographicsTransformToFlatPatientXml.Transform(xml, writer);
                        break;

                    case TransformType.MEDICATION_ISSUES:
                        MedicationToFlatXml.Transform(xml, writer);
                        break;

                    case TransformType.CODED_RECORD:
                        CodedToFlatXML.Transform(xml, writer);
                        break;
                }
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so the caller never gets a reader over
                // partial text.
                Logger.LogError("ALTATECTransform", "Error in ReturnTransformedXml:" + e.Message, false);
                // A bare throw passes the original exception and its stack trace on to the caller.
                throw;
            }
            // A fresh StringReader over the finished text makes the returned reader independent of
            // both the writer and the input reader.
            return XmlReader.Create(new StringReader(ret.ToString()));
        }

        /// <summary>
        /// Runs the chosen stylesheet into an in-memory StringWriter and returns its text. The map
        /// from type to stylesheet differs from ReturnTransformedXml: DEMOGRAPHICS_PATIENT and
        /// MEDICATION_ISSUES pick the CSV stylesheets here, and GETMEDICALRECORD,
        /// CODED_CONSULTATION and APPOINTMENT are handled as well.
        /// </summary>
        public static string ReturnTransformedXmlAsString(XmlReader xml, TransformType type)
        {
            
            string sReturn = string.Empty;
            using (StringWriter sw = new StringWriter())
            {
                // The writer is created without the stylesheet's OutputSettings and takes
                // StringWriter's UTF-16 encoding, so any XML declaration in the text names utf-16
                // whatever the stylesheet's xsl:output asks for.
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    try
                    {
                        switch (type)
                        {
                            case TransformType.DEMOGRAPHICS_PATIENT:
                                DemographicsTransformToPatientCSV.Transform(xml, writer);
                                break;

                            case TransformType.GETMEDICALRECORD:
                                GetMedicalRecordTransformToFlatXml.Transform(xml, writer);
                                break;

                            case TransformType.MEDICATION_ISSUES:
                                FlatMedicationToIssuesCSV.Transform(xml, writer);
                                break;

                            case TransformType.CODED_CONSULTATION:
                                FlatCodedToConsultationCSV.Transform(xml, writer);
                                break;

                            case TransformType.APPOINTMENT:
                                GetPatientAppointmentsToFlatXml.Transform(xml, writer);
                                break;

                            // ORGANISATION is accepted without running a stylesheet, so no
                            // transform output reaches the writer for it; writing that type's file
                            // is done by SaveTransformedXmlToDisk.
                            case TransformType.ORGANISATION:
                                break;

                        }
                    }
                    catch (Exception e)
                    {
                        // The error is logged and rethrown, so a failed transform never passes
                        // for empty or partial text.
                        Logger.LogError("ALTATECTransform", "Error in ReturnTransformedXmlAsString:" + e.Message, false);
                        throw;
                    }
                    sReturn = sw.ToString();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Writes one type's output to a file in today's folder under BaseSaveLocation. Failures are
        /// logged and return false. The no argument is used only in the APPOINTMENT file name.
        /// </summary>
        public static bool SaveTransformedXmlToDisk(XmlReader xml, int patientNumber, TransformType type,int no=0)
        {
            XmlWriter writer = null;
            try
            {
                // The folder name is the local date at call time as day, month and four-digit
                // year, each part zero-padded with no separators, so calls on either side of
                // midnight land in different folders. A missing BaseSaveLocation setting makes
                // Path.Combine throw, and the general catch turns that into false.
                string sPath = Path.Combine(ConfigurationManager.AppSettings["BaseSaveLocation"], DateTime.Today.ToString("ddMMyyyy"));

                // CreateDirectory also creates BaseSaveLocation itself and any missing parents
                // above the dated folder.
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }

                // Two patterns follow. The .csv cases build the writer from the stylesheet's
                // OutputSettings, so its xsl:output method and encoding shape the file. The .xml
                // cases delete any existing file and write through XmlTextWriter with a null
                // encoding, which it writes as UTF-8, and stylesheet output settings do not apply
                // there. A type with no case here writes nothing and the method still returns
                // true.
                switch (type)
                {
                    case TransformType.DEMOGRAPHICS_CURRENTSTATUS:
                        // For patient 1234 the file is DEMOGRAPHICS_CURRENTSTATUS - 1234.csv; a
                        // second save on the same day replaces it, because XmlWriter.Create on a
                        // path creates the file afresh.
                        var filename = Path.Combine(sPath, string.Format("DEMOGRAPHICS_CURRENTSTATUS - {0}.csv", patientNumber));

                        writer = XmlWriter.Create(filename, DemographicsTransformToCurrentStatusCSV.OutputSettings);
                        DemographicsTransformToCurrentStatusCSV.Transform(xml, writer);
                        // Closing here flushes the file within the case. A failure to close is
                        // only logged, so the method can still return true after it.
                        if (writer.WriteState != WriteState.Closed)
                        {
                            try { writer.Close(); }
                            catch (Exception e) { Logger.LogError("ALTATECTransform", "could not close stream: " + e.Message, false); }
                        }
                        break;

                    case TransformType.DEMOGRAPHICS_PATIENT:
                        // Uses the CSV-named stylesheet but an .xml file name, for example
                        // DEMOGRAPHICS - 1234.xml for patient 1234.
                        string OutputFile = Path.Combine(sPath, string.Format("DEMOGRAPHICS - {0}.xml", patientNumber));
                        if (File.Exists(OutputFile))
                        {
                            File.Delete(OutputFile);
                        }

                        // Assigning the shared writer inside using means it has been disposed, and
                        // so is in Closed state, by the time finally checks it.
                        using (writer = new XmlTextWriter(OutputFile, null))
                        {

                            DemographicsTransformToPatientCSV.Transform(xml, writer);
                            writer.Flush();
                        }

                        break;

                    case TransformType.CODED_EVENT:
                        string OutputFile_CodedEvent = Path.Combine(sPath, string.Format("CODED_EVENT - {0}.csv", patientNumber));
                        writer = XmlWriter.Create(OutputFile_CodedEvent, FlatCodedToEventCSV.OutputSettings);

                        FlatCodedToEventCSV.Transform(xml, writer);
                        if (writer.WriteState != WriteState.Closed)
                        {
                            try { writer.Close(); }
                            catch (Exception e)  { Logger.LogError("ALTATECTransform", "could not close stream: " + e.Message, false); }
                        }
                        break;

                    case TransformType.CODED_LOCATION:
                        string OutputFile_CodedLocation = Path.Combine(sPath, string.Format("CODED_LOCATION - {0}.csv", patientNumber));
                        writer = XmlWriter.Create(OutputFile_CodedLocation, FlatCodedToLocationCSV.OutputSettings);

                        FlatCodedToLocationCSV.Transform(xml, writer);
                        if (writer.WriteState != WriteState.Closed)
                        {
                            try { writer.Close(); }
                            catch (Exception e) { Logger.LogError("ALTATECTransform", "could not close stream: " + e.Message, false); }
                        }
                        break;

                    case TransformType.CODED_LOCATION_TYPE:
                        string OutputFile_CodedLocationType = Path.Combine(sPath, string.Format("CODED_LOCATION_TYPE - {0}.csv", patientNumber));
                        writer = XmlWriter.Create(OutputFile_CodedLocationType, FlatCodedToLocationTypeCSV.OutputSettings);

                        FlatCodedToLocationTypeCSV.Transform(xml, writer);
                        if (writer.WriteState != WriteState.Closed)
                        {
                            try { writer.Close(); }
                            catch (Exception e) { Logger.LogError("ALTATECTransform", "could not close stream: " + e.Message, false); }
                        }
                        break;
                    case TransformType.CODED_CONSULTATION:
                        // This name has no dash, so patient 1234 gives Coded 1234.xml.
                        string OutputFile_CodedConsultation = Path.Combine(sPath, string.Format("Coded {0}.xml", patientNumber));
                        if (File.Exists(OutputFile_CodedConsultation))
                        {
                            File.Delete(OutputFile_CodedConsultation);
                        }
                        using (writer = new XmlTextWriter(OutputFile_CodedConsultation, null))
                        {
                            FlatCodedToConsultationCSV.Transform(xml, writer);
                            writer.Flush();
                        }
                        break;
                    case TransformType.MEDICATION_DRUG_PREPARATION:
                        string OutputFile_MedicationDrug = Path.Combine(sPath, string.Format("MEDICATION_DRUG_PREPARATION - {0}.csv", patientNumber));
                        writer = XmlWriter.Create(OutputFile_MedicationDrug, FlatMedicationToDrugsCSV.OutputSettings);

                        FlatMedicationToDrugsCSV.Transform(xml, writer);
                        if (writer.WriteState != WriteState.Closed)
                        {
                            try { writer.Close(); }
                            catch (Exception e) { Logger.LogError("ALTATECTransform", "could not close stream: " + e.Message, false); }
                        }
                        break;
                    case TransformType.MEDICATION_ISSUES:
                        string OutputFile_MedicationIssues = Path.Combine(sPath, string.Format("MEDICATION - {0}.xml", patientNumber));
                        if (File.Exists(OutputFile_MedicationIssues))
                        {
                            File.Delete(OutputFile_MedicationIssues);
                        }
                        using (writer = new XmlTextWriter(OutputFile_MedicationIssues, null))
                        {
                            FlatMedicationToIssuesCSV.Transform(xml, writer);
                            writer.Flush();
                        }
                        break;
                    case TransformType.MEDICATION_LOCATION:
                        string OutputFile_MedicationLocation = Path.Combine(sPath, string.Format("MEDICATION_LOCATION - {0}.csv", patientNumber));
                        writer = XmlWriter.Create(OutputFile_MedicationLocation, FlatMedicationToLocationCSV.OutputSettings);

                        FlatMedicationToLocationCSV.Transform(xml, writer);
                        if (writer.WriteState != WriteState.Closed)
                        {
                            try { writer.Close(); }
                            catch (Exception e) { Logger.LogError("ALTATECTransform", "could not close stream: " + e.Message, false); }
                        }
                        break;
                    case TransformType.MEDICATION_LOCATION_TYPE:
                        string OutputFile_MedicationLocationType = Path.Combine(sPath, string.Format("MEDICATION_LOCATION_TYPE - {0}.csv", patientNumber));
                        writer = XmlWriter.Create(OutputFile_MedicationLocationType, FlatMedicationToLocationTypeCSV.OutputSettings);

                        FlatMedicationToLocationTypeCSV.Transform(xml, writer);
                        if (writer.WriteState != WriteState.Closed)
                        {
                            try { writer.Close(); }
                            catch (Exception e) { Logger.LogError("ALTATECTransform", "could not close stream: " + e.Message, false); }
                        }
                        break;
                    case TransformType.ORGANISATION:
                        // The name carries no patient number, so each ORGANISATION save on the
                        // same day replaces the last one, whatever patientNumber is passed.
                        string OutputFile_ORGANISATION = Path.Combine(sPath, "ORGANISATION_USERS.xml");
                        if (File.Exists(OutputFile_ORGANISATION))
                        {
                            File.Delete(OutputFile_ORGANISATION);
                        }
                        using (writer = new XmlTextWriter(OutputFile_ORGANISATION, null))
                        {
                           
                            GetOrganisationToFlatXml.Transform(xml, writer);
                            writer.Flush();
                        }
                        break;
                    case TransformType.APPOINTMENT:
                        // Patient 1234 with no 2 gives APPOINTMENT 1234 2 .xml, with a space
                        // before the extension; leaving no at 0 gives APPOINTMENT 1234 0 .xml, so
                        // each appointment file for one patient needs its own no value to survive.
                        string OutputFile_APPOINTMENT = Path.Combine(sPath, string.Format("APPOINTMENT {0} {1} .xml", patientNumber,no));
                        if (File.Exists(OutputFile_APPOINTMENT))
                        {
                            File.Delete(OutputFile_APPOINTMENT);
                        }
                        using (writer = new XmlTextWriter(OutputFile_APPOINTMENT, null))
                        {
                            GetPatientAppointmentsToFlatXml.Transform(xml, writer);
                            writer.Flush();
                        }
                        break;
                    case TransformType.GETMEDICALRECORD:
                        string OutputFile_GETMEDICALRECORD = Path.Combine(sPath, string.Format("FLATMEDICALRECORD - {0}.xml", patientNumber));

                        if (File.Exists(OutputFile_GETMEDICALRECORD))
                        {
                            File.Delete(OutputFile_GETMEDICALRECORD);
                        }
                        using (writer = new XmlTextWriter(OutputFile_GETMEDICALRECORD, null))
                        {
                            GetMedicalRecordTransformToFlatXml.Transform(xml, writer);
                            writer.Flush();
                        }
                        break;
                }
            }
            catch (InvalidOperationException ioe)
            {
                // Any InvalidOperationException raised anywhere in the try lands here with the
                // closing-stream message, whichever step raised it; every other exception falls to
                // the general catch below. Both return false, with finally running first.
                Logger.LogError("ALTATECTransform", "Error in SaveTransformedXmlToDisk when closing stream: " + ioe.Message, false);
                return false;
            }
            catch (Exception e)
            {
                Logger.LogError("ALTATECTransform", "Error in SaveTransformedXmlToDisk:" + e.Message, false);
                return false;

            }
            finally
            {
                // Covers a transform that threw before its case closed the writer: the file is
                // closed with whatever was written so far and stays on disk.
                if (writer != null && writer.WriteState != WriteState.Closed)
                {
                    writer.Close();
                }
            }
            return true;
        }
    }
}
