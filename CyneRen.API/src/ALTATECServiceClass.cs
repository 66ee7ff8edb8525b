#region using

using VelroVia.API;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using VelroVia.API.Diagnostics;
using CyneRen.API.Entities;
using System.Xml;
using Evmeria.PrivoFen.Logging;
using CyneRen.API.Interfaces;
using System.Xml.XPath;
using System.IO;
using CyneRen.Core;
using Evmeria.Business.Framework.Unity;
using Evmeria.PrivoFen.Data.Loader.Perparation.Xml;
using Evmeria.PrivoFen.Data.Perparation.ExternalTableBuilder;
using System.Threading;

#endregion

namespace CyneRen.API
{
    /// <summary>
    /// Each DoWork run builds a patient list, fetches each patient's data through m_altatecAccess,
    /// feeds the flattened XML to a fresh XmlLoader, then records the run and sets the next timer
    /// interval.
    /// </summary>
    public class ALTATECServiceClass : EvmeriaService
    {
        private IAccess m_altatecAccess;

        #region constructor

        /// <summary>
        /// Holds a plain object until DoWork replaces it with the practice code string read from
        /// the organisation details.
        /// </summary>
        private object practice;

        public ALTATECServiceClass(IAccess altatecAccess)
        {
            m_altatecAccess = altatecAccess;
            practice = new object();

            Logger.LogInfo(this.ToString(), "ALTATECServiceClass constructed", false);
        }

        public ALTATECServiceClass()
        {
            m_altatecAccess = DependencyResolver.Resolve<IAccess>();
            practice = new object();
            Logger.LogInfo(this.ToString(), "ALTATECServiceClass constructed", false);
        }

        #endregion

        public string ApiDemoCallsToMakeEntry { get { return ConfigurationManager.AppSettings["DemographicCalls"]; } }
        /// <summary>
        /// Split once on first use and then cached, so edits to the setting are not seen until the
        /// service restarts. Entries are not trimmed: "A, B" yields " B", which the exact Contains
        /// checks in DoWork will not match. A missing setting makes Split throw.
        /// </summary>
        public List<string> ApiDemoCallsToMake
        {
            get
            {
                if (m_ApiDemoCallsToMake == null)
                {
                    m_ApiDemoCallsToMake = new List<string> (ApiDemoCallsToMakeEntry.Split(','));
                }
                return m_ApiDemoCallsToMake;
            }
        }
        public string ApiMRCallsToMakeEntry { get { return ConfigurationManager.AppSettings["MedicalRecordCalls"]; } }
        public List<string> ApiMRCallsToMake
        {
            get
            {
                if (m_ApiMRCallsToMake == null)
                {
                    m_ApiMRCallsToMake = new List<string> (ApiMRCallsToMakeEntry.Split(','));
                }
                return m_ApiMRCallsToMake;
            }
        }
        private List<string> m_ApiDemoCallsToMake = null;
        private List<string> m_ApiMRCallsToMake = null;

        #region DoWork

        /// <summary>
        /// Here is where we implement a work task
        /// </summary>
        protected override void DoWork()
        {
            try
            {
                StopWatch watch = new StopWatch();
                DateTime startedWorkAt = DateTime.Now;
                List<Patient> extractedPatients = new List<Patient>();

                Logger.LogInfo(this.ToString(), "in DoWork in ALTATECServiceClass about to call altatec API", false);

                XmlDocument orgDetails = m_altatecAccess.GetOrganisationDetails();
                practice = GetPracticeCode(orgDetails);

                Logger.LogInfo(this.ToString(), string.Format("practice found: {0}", practice.ToString()), false);

                // Sign is not fixed here. A positive or a negative value both mean that many
                // months back, and zero skips appointments.
                int numberOfMonthsAppointments = WebServiceAccess.GetAppointmentRequirements(practice);

                // Get date of last successful run
                DateTime lastSuccessfulRunDate = WebServiceAccess.GetLastSuccessfulRunDate(practice);

               // Used as milliseconds by Thread.Sleep below. It is the minimum time spent per
               // patient.
               int apiWait = WebServiceAccess.GetApiTimout(practice);
                Logger.LogInfo(this.ToString(), string.Format("apiWait returned as {0}", apiWait.ToString()), false);

                //Need to see if a new patient has been registered OR
                //ANY medical record data has changed since the last run

                // Run all patients if last successful run was more than 6 months ago. 
                // Done this because certain fields would definitely have changed and we need to make sure
                // the data is up to date. Hence, rerun all the patient data. 
                if (DateTime.Compare(lastSuccessfulRunDate, DateTime.Now.AddMonths(-6)) < 0)
                {
                    // Full extraction: every patient comes back as MEDICAL, so all of them get the
                    // full medical-record call set.
                    Logger.LogInfo(this.ToString(), string.Format("Last successful run returned {0} using GetPatientSequence to build required patient list", lastSuccessfulRunDate.ToString()), true);

                    //Get more than 99 (max is 100)patients per request by changing the sequencing. 
                    int extractMore = 3;


                    int patientSequenceToFrom = 0;
                    // Status 3 means another page follows, starting after the last patient read;
                    // any other status ends the loop after that page is parsed. A non-numeric
                    // status throws to the outer catch, so LogSuccessfulRun is skipped and the
                    // next run falls back to this full extraction again.
                    while (extractMore == 3)
                    {
                        // This method returns an integer indicating whether more patients are available to extract >>>> status = 3 (3 means more patients available
                        // to be extracted than those extracted already). 
                        object[] res = m_altatecAccess.GetPatientSequence(patientSequenceToFrom, 99);

                        // This returns an integer indicating whether more patients are availble to be extracted or whether all patients have been extracted
                        extractMore = int.Parse(res[0].ToString());
                        ParseXml((XmlDocument)res[1], extractedPatients, PatientType.MEDICAL);
                        if (extractMore == 3)
                        {
                            patientSequenceToFrom = extractedPatients.Last().PatientNumber;
                        }
                    }
                }
                // Altatec database has changed since last run. Check emises for those patients who have changed yourself. 
                else
                {
                    // Incremental branch: only patients reported as changed since the last
                    // recorded run are processed.
                    Logger.LogInfo(this.ToString(), string.Format("about to check for patients whose registration status has changed since {0}", lastSuccessfulRunDate.ToString()), true);
                    // Get list of patients who have changed their demographic data.
                    XmlDocument patientsDemographicChanged = 
                        m_altatecAccess.GetChangedPatients(lastSuccessfulRunDate);

                    Logger.LogInfo(this.ToString(), string.Format("about to check for patients whose medical record has changed since {0}", lastSuccessfulRunDate.ToString()), true);
                    // Get list of patients who have changed their medical records
                    XmlDocument patientsMedicalRecordChanged = m_altatecAccess
                        .GetChangedPatientMedical(lastSuccessfulRunDate);

                    // Now compare both lists to generate full patient list to extract updates for. 
                    extractedPatients = GeneratePatientList(patientsDemographicChanged,
                                                            patientsMedicalRecordChanged);
                }

                Logger.LogInfo(this.ToString(), string.Format("Altatec returned {0} changed patient from {1} ",extractedPatients.Count, lastSuccessfulRunDate.ToString()), false);
                watch.Start();
                bool allPatientsLoaded = true;
                for (int patientCounter = 0; patientCounter < extractedPatients.Count; patientCounter++)
                {
                    int patientId = extractedPatients[patientCounter].PatientNumber;

                    // A new loader per patient, so each patient's parsed data is kept apart from
                    // the others'.
                    XmlLoader xmlLoader = new XmlLoader();

                    Logger.LogInfo(this.ToString(), string.Format("processing patient {0}", patientId.ToString()), false);
                    // A failure here is logged and the loop moves on to the next patient. That
                    // patient's remaining calls and the throttling sleep are skipped, and the run
                    // is not recorded as successful.
                    try
                    {
                        watch.Lap();

                        //check if patient is medical or demographic and choose which calls to make accordingly
                        List<string> callsToMake = extractedPatients[patientCounter].PatType == PatientType.MEDICAL
                            ? ApiMRCallsToMake : ApiDemoCallsToMake;

                        if (extractedPatients[patientCounter].PatType == PatientType.MEDICAL)
                        {
                            DeletePatient(patientId);
                        }

                        {
                            // Get patient appointments 
                            // get the required number of months of appointments
                            if (numberOfMonthsAppointments != 0)
                            {
                                if (numberOfMonthsAppointments > 0)
                                {
                                    // Made negative once and left that way, so later patients see
                                    // the value already negative and it is not flipped back. For
                                    // example, 6 and -6 both give a start six months ago.
                                    numberOfMonthsAppointments = numberOfMonthsAppointments * -1;
                                }

                                DateTime appStartDate = DateTime.Now.AddMonths(numberOfMonthsAppointments);
                                // Appointments are requested in 89-day windows until the start
                                // passes now. Six months back is about 182 days, so the windows
                                // start at day 0, 89 and 178, which makes three calls, and the
                                // last window ends in the future.
                                int daysToAdd = 89;
                                int loopCounter = 0;
                                DateTime endDate = DateTime.Now;

                                while (appStartDate < endDate)
                                {
                                    loopCounter++;
                                    XmlDocument mrAppts = m_altatecAccess.GetPatientAppointments(appStartDate,
                                        appStartDate.AddDays(daysToAdd), patientId);

                                    // A null result means this window adds nothing, and the next
                                    // window is still requested.
                                    if (mrAppts != null)
                                    {
                                        string transformedString = FlattenXmlToString(mrAppts, TransformType.APPOINTMENT);
                                        xmlLoader.ParseXmlString(transformedString);
                                    }

                                    appStartDate = appStartDate.AddDays(daysToAdd);
                                }
                            }
                        }

                        //only get the medical record if this is a medical record
                        if (callsToMake.Contains("GetMedicalRecord"))
                        {
                            //Get Medical Record first
                            XmlDocument mr = m_altatecAccess.GetMedicalRecord(patientId);
                            if (mr != null)
                            {
                                string transformedString = FlattenXmlToString(mr, TransformType.GETMEDICALRECORD);
                                xmlLoader.ParseXmlString(transformedString);
                            }
                        }
                        // Call names are matched exactly and case-sensitively against the
                        // configured list.
                        if (callsToMake.Contains("GetPatientDemographics"))
                        {
                            XmlDocument demographics = m_altatecAccess.GetPatientDemographics(patientId);
                            if (demographics != null)
                            {
                                string transformedString = FlattenXmlToString(demographics, TransformType.DEMOGRAPHICS_PATIENT);
                                xmlLoader.ParseXmlString(transformedString);
                            }
                        }
                        if (callsToMake.Contains("GetCodedRecord"))
                        {
                            XmlDocument codedRecord = m_altatecAccess.GetCodedRecord(patientId);
                            if (codedRecord != null)
                            {
                                string transformedString = FlattenXmlToString(codedRecord, TransformType.CODED_CONSULTATION);
                                xmlLoader.ParseXmlString(transformedString);
                            }
                        }

                        if (callsToMake.Contains("GetMedicationIssues"))
                        {
                            XmlDocument medications = m_altatecAccess.GetMedicationIssues(patientId);
                            if (medications != null)
                            {
                                string transformedString = FlattenXmlToString(medications, TransformType.MEDICATION_ISSUES);
                                xmlLoader.ParseXmlString(transformedString);
                            }
                        }

                        xmlLoader.LoadParsedFiles();

                        // Pads the patient's time up to apiWait, measured by the lap value, to
                        // space out API calls. There is no sleep if the calls already took longer.
                        int remainder = apiWait - (int)watch.Lap();
                        if (remainder > 0)
                        {
                            Thread.Sleep(remainder);
                        }
                    }
                    catch (Exception exx)
                    {
                        WebServiceAccess.LogError(exx, this.ToString());
                        allPatientsLoaded = false;
                    }
                }

                m_altatecAccess.Logout();
                watch.Stop();

                // Reached only when the whole run got this far. A failure earlier leaves the old
                // interval in place, and a failure earlier or for any patient records no
                // successful run, so the next run uses the old last-run date.
                TimerInterval = WebServiceAccess.GetPollInterval(practice);
                if (allPatientsLoaded)
                {
                    WebServiceAccess.LogSuccessfulRun(practice, startedWorkAt);
                }
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), exx.Message, false);
                m_altatecAccess.Logout();
            }
            // Runs after a failed run too, so the timer restarts for the next tick.
            base.DoWork();
        }
        
        private void DeletePatient(int patid)
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to Delete Patient: " + patid.ToString(), false);
                Evmeria.PrivoFen.Data.Loader.ExternalTableLoader.OdbcCommandExecutor.ExecuteNonQuery("delete from patient where dbid = ?", patid.ToString());
                foreach (string table in new[] { "event", "issue", "consultation", "patientstatus" })
                {
                    Evmeria.PrivoFen.Data.Loader.ExternalTableLoader.OdbcCommandExecutor.ExecuteNonQuery("delete from " + table + " where patientid = ?", patid.ToString());
                }
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), "error deleting patient: " + patid.ToString(), false);
                Logger.LogError(this.ToString(), exx.Message, false);
            }
        }
        /// <summary>
        /// Reads root / OrganisationList / Organisation / NationalCode in the MedicalRecord
        /// namespace. Only the first Organisation is used.
        /// </summary>
        private string GetPracticeCode(XmlDocument org)
        {
            XPathNavigator xPath = org.CreateNavigator();

            string ns = "http://www.e-mis.com/emisopen/MedicalRecord";

            xPath.MoveToFirstChild();
            xPath.MoveToChild("OrganisationList", ns);
            xPath.MoveToChild("Organisation", ns);

            XPathNodeIterator it = xPath.SelectChildren("NationalCode", ns);
            it.MoveNext();
            return it.Current.Value;
        }

        /// <summary>
        /// Each step catches its own exceptions, so the load still runs after a failed preparation,
        /// and cleanup deletes the files even after a failed load.
        /// </summary>
        private void LoadExtractedData()
        {
            PrepareDataForLoading();
            LoadData();
            Cleanup();
        }

        /// <summary>
        /// Reports locked when an exclusive read-write open throws IOException.
        /// FileNotFoundException is an IOException, so a missing file also counts as locked.
        /// UnauthorizedAccessException is not caught here.
        /// </summary>
        private bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }
        /// <summary>
        /// Deletes every file and then each first-level folder under BaseSaveLocation. A file still
        /// locked after the retries is deleted anyway. If that throws, the remaining folders are
        /// left, and Directory.Delete fails on any folder that still holds subfolders.
        /// </summary>
        private void Cleanup()
        {

            Logger.LogInfo(this.ToString(), "About to cleanup... waiting 10 seconds", false);
            Thread.Sleep(10000);
            try
            {
                int tryCounter = 1;

                string[] practiceDirs = Directory.GetDirectories(ConfigurationManager.AppSettings["BaseSaveLocation"]);
                foreach (string practiceDir in practiceDirs)
                {

                    // NOW GET FILES BY DATE
                    string[] fileNames = Directory.GetFiles(practiceDir);
                    foreach (var fileName in fileNames)
                    {
                        var f = new FileInfo(fileName);

                        // At most five one-second waits per file, while tryCounter runs from 1 to
                        // 5.
                        while (IsFileLocked(f) && tryCounter < 6)
                        {
                            Logger.LogWarning(this.ToString(), "File " + fileName + " Is marked as locked, attempt " + tryCounter.ToString() + " of 5, waiting 1 second. ", true);
                            tryCounter++;

                            Thread.Sleep(1000);
                        };
                        f.Delete();

                        Thread.Sleep(50);
                        tryCounter = 1;
                    }
                    Directory.Delete(practiceDir);
                }
            }
            catch (UnauthorizedAccessException exx)
            {
                Logger.LogError(this.ToString(), exx.Message, false);
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), exx.Message, false);
            }
        }

        private void LoadData()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "In LoadData", false);
                Evmeria.PrivoFen.Data.Loader.Loader.ExternalTableLoader.ExternalTableLoader loader = new Evmeria.PrivoFen.Data.Loader.Loader.ExternalTableLoader.ExternalTableLoader();
                loader.Load();
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), "Error in LoadData:" + exx.Message, false);
            }
        }

        private void PrepareDataForLoading()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "In prepare data for loading", false);
                XmlToDbObject dataPrep = new XmlToDbObject();
                dataPrep.PrepareData();

                ExternalTableBuilder ets = new ExternalTableBuilder(
                    dataPrep.Patients, dataPrep.Consultations, dataPrep.Events, dataPrep.Issues, dataPrep.Locations,
                    dataPrep.LocationTypes, dataPrep.PatientStatus, dataPrep.Staff, dataPrep.Appointments);
                ets.BuildExternalTable();
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), "Error in PrepareDataForLoading:" + exx.Message, false);
            }
        }

        private void TestGetMedicalRecordCall(XmlDocument mr, int patNumber)
        {
            try
            {
                // Writes one file per patient per day into a ddMMyyyy folder. A repeat for the
                // same patient on the same day overwrites it, and Cleanup removes the folder.
                var saveDir = Path.Combine(ConfigurationManager.AppSettings["BaseSaveLocation"], DateTime.Today.ToString("ddMMyyyy"));

                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                string filename = Path.Combine(saveDir, string.Format(@"MEDICALRECORD - {0}.XML", patNumber));

                File.WriteAllText(filename, mr.OuterXml);
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), "Error in TestGetMedicalRecordCall:" + exx.Message, false);
            }
        }

        private XmlReader FlattenXml(XmlDocument xmlToFlatten, TransformType transformType)
        {

            return
                    ALTATECTransform.ReturnTransformedXml(
                    XmlReader.Create(new StringReader(xmlToFlatten.InnerXml)),
                    transformType);
        }

        /// <summary>
        /// Re-reads the document from its markup so the transform gets a fresh reader positioned at
        /// the start.
        /// </summary>
        private string FlattenXmlToString(XmlDocument xmlToFlatten, TransformType transformType)
        {

            return
                    ALTATECTransform.ReturnTransformedXmlAsString(
                    XmlReader.Create(new StringReader(xmlToFlatten.InnerXml)),
                    transformType);
        }

        /// <summary>
        /// Returns false when saving throws; the exception is logged rather than passed on.
        /// </summary>
        private bool SaveFlatXmlToDisk(XmlReader xmlToSave, int patientId, TransformType transformType, int no = 0)
        {
            bool success = false;
            try
            {
                success = ALTATECTransform.SaveTransformedXmlToDisk(xmlToSave, patientId, transformType, no);
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), exx.Message, true);
            }
            return success;
        }

        /// <summary>
        /// The demographic list is parsed first, so a patient in both lists ends up MEDICAL. A null
        /// document is skipped, and an exception returns whatever was collected so far.
        /// </summary>
        private List<Patient> GeneratePatientList(XmlDocument patsXml, XmlDocument patsMRXml)
        {
            List<Patient> patientList = new List<Patient>();
            try
            {
                if (patsXml != null)
                {
                    ParseXml(patsXml, patientList, PatientType.DEMOGRAPHIC);
                }

                if (patsMRXml != null)
                {
                    ParseXml(patsMRXml, patientList, PatientType.MEDICAL);
                }

            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), "Error in GeneratePatientList:" + exx.Message, false);

            }
            return patientList;
        }

        /// <summary>
        /// Patient and DBID are looked up in the root element's namespace. A repeated DBID takes
        /// this list's type, so a patient already listed becomes MEDICAL only when met again in a
        /// medical list. A non-integer DBID throws, and the rest of the document is not parsed.
        /// </summary>
        private void ParseXml(XmlDocument xml, List<Patient> patients, PatientType patType = PatientType.MEDICAL)
        {
            try
            {
                XPathNavigator xPath = xml.CreateNavigator();

                xPath.MoveToFirstChild();
                string ns = xPath.NamespaceURI;

                XPathNodeIterator it =
                    xPath.SelectDescendants("Patient", ns, false);

                while (it.MoveNext())
                {
                    XPathNodeIterator patNum = it.Current.SelectChildren("DBID", ns);
                    patNum.MoveNext();
                    int patID = patNum.Current.ValueAsInt;

                    Patient patient = new Patient(patID, patType);

                    // Contains and IndexOf match on PatientNumber only, through Patient.Equals,
                    // and scan the list linearly.
                    if (!patients.Contains(patient))
                    {
                        patients.Add(patient);
                    }
                    else
                    {
                        patients[patients.IndexOf(patient)].PatType = patType;
                    }
                }
            }
            catch (Exception exx)
            {
                Logger.LogError(this.ToString(), "Error in ParseXml:" + exx.Message, false);

            }
        }

        #endregion
    }
}
