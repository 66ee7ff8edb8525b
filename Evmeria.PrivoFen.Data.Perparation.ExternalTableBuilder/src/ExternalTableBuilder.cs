/*
 * Writes nine in-memory lists of records (patients, consultations, events, issues, locations,
 * location types, patient statuses, staff and appointments) out as nine flat files, one per list.
 * The lists are handed in through the public constructor or the properties and kept by reference.
 * BuildExternalTable then runs one private writer per list. Each writer logs the item count, reads
 * its output path from an application setting, and writes every item's ToString text into that
 * file. A writer that throws only logs the error, so the remaining files are still attempted.
 */
using System;
using System.Collections.Generic;
using Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Logging;
namespace Evmeria.PrivoFen.Data.Perparation.ExternalTableBuilder

{
    /// <summary>
    /// Holds the nine source lists and turns each into its own flat file, with no state shared
    /// between the writers beyond these lists.
    /// </summary>
    public class ExternalTableBuilder
    {
        /// <summary>
        /// Backing fields for the public properties; they hold whatever list references the caller
        /// supplied, so items added to those lists by the caller before BuildExternalTable runs end
        /// up in the output.
        /// </summary>
        private List<Staff> m_Staff;
        private List<Appointment> m_Appointment;
        private List<PatientStatus> m_PatientStatus;
        private List<Patient> mPatients;
        private List<Consultation> mConsultations;
        private List<Event> mEvents;
        private List<Issue> mIssues;
        private List<Location> mLocations;
        private List<LocationType> mLocationTypes;


        /// <summary>
        /// Plain pass-through to the backing field; assigning null here makes the matching writer
        /// fail at its Count and log an error instead of writing a file.
        /// </summary>
        public List<Staff> Staff
        {
            get { return m_Staff; }
            set { m_Staff = value; }
        }
        public List<Appointment> Appointments
        {
            get{ return m_Appointment; }
            set { m_Appointment = value; }
        }
        public List<PatientStatus> PatientStatus
        {
            get { return m_PatientStatus; }
            set { m_PatientStatus = value; }
        }


        public List<Patient> Patients
        {
            get { return mPatients; }
            set { mPatients = value; }
        }
        public List<Consultation> Consultations
        {
            get { return mConsultations; }
            set { mConsultations = value; }
        }
        public List<Event> Events
        {
            get { return mEvents; }
            set { mEvents = value; }
        }
        public List<Issue> Issues
        {
            get { return mIssues; }
            set { mIssues = value; }
        }
        public List<Location> Locations
        {
            get { return mLocations; }
            set { mLocations = value; }
        }
        public List<LocationType> LocationTypes
        {
            get { return mLocationTypes; }
            set { mLocationTypes = value; }
        }


        /// <summary>
        /// Stores each argument through its property without copying or null checks, so a null
        /// argument surfaces only later, when BuildExternalTable reaches that list's writer.
        /// </summary>
        public ExternalTableBuilder(List<Patient> patients, List<Consultation> consultations, List<Event> events, List<Issue> issues, List<Location> locations, List<LocationType> locationTypes, List<PatientStatus> patientStatus, List<Staff> staff, List<Appointment> appointment)
        {
            this.Patients = patients;
            this.Consultations = consultations;
            this.Events = events;
            this.Issues = issues;
            this.Locations = locations;
            this.LocationTypes = locationTypes;
            this.PatientStatus = patientStatus;
            this.Staff = staff;
            this.Appointments = appointment;
         
         
        }


        /// <summary>
        /// Private, so only code inside this class can use it; it leaves all nine lists null, and
        /// every writer run on such an instance would log an error and produce no file.
        /// </summary>
        ExternalTableBuilder()
        {
          
        }

        /// <summary>
        /// Template shared by all nine writers: log the count, look up the path under a FLAT_ key,
        /// overwrite the file with each item's text, and log rather than rethrow any failure.
        /// </summary>
        void WriteStaffToFlatFile()
        {
            try
            {
                // Runs before the path lookup and file creation, so a null Staff list throws here
                // and no file is created or truncated.
                Logger.LogInfo(this.ToString(), "About to write staff file with " + Staff.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_STAFF"];
                // StreamWriter with a path creates the file or overwrites an existing one, so each
                // run replaces the previous output; a missing FLAT_STAFF setting gives a null
                // path, which throws and lands in the catch below.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (Staff staffObject in Staff)
                    {
                        // Items are written back to back with no separator added, so any record or
                        // line delimiter has to come from the item's own ToString output.
                        sw.Write(staffObject.ToString());
                    }
               }
            }
            catch (Exception ex)
            {
                // The exception is reduced to its message and not rethrown, so BuildExternalTable
                // carries on with the next file; a failure partway through the loop can leave a
                // partly written file behind.
                Logger.LogError(this.ToString(), "Error writing staff file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the Patients list and the FLAT_PATIENT setting.
        /// </summary>
        void WritePatientsToFlatFile()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to write patients file with " + Patients.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_PATIENT"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (Patient patientObject in Patients)
                    {
                        sw.Write(patientObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing patient file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the PatientStatus list and the FLAT_PATIENTSTATUS
        /// setting.
        /// </summary>
        void WritePatientStatusToFlatFile()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to write patient status file with " + PatientStatus.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_PATIENTSTATUS"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (PatientStatus patientStatusObject in PatientStatus)
                    {
                        sw.Write(patientStatusObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing patient status file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the LocationTypes list and the FLAT_LOCATIONTYPE
        /// setting.
        /// </summary>
        void WriteLocationTypeToFlatFile()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to write locationtype file with " + LocationTypes.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_LOCATIONTYPE"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (LocationType locationtypeObject in LocationTypes )
                    {
                        sw.Write(locationtypeObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing locationtype file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the Locations list and the FLAT_LOCATION setting.
        /// </summary>
        void WriteLocationsToFlatFile()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to write locations file with " + Locations .Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_LOCATION"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (Location locationObject in Locations )
                    {
                        sw.Write(locationObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing location file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the Issues list and the FLAT_ISSUE setting.
        /// </summary>
        void WriteIssueToFlatFile()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to write issue file with " + Issues.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_ISSUE"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (Issue issueObject in Issues )
                    {
                        sw.Write(issueObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing issue file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the Events list and the FLAT_EVENT setting.
        /// </summary>
        void WriteEventsToFlatFile()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to write events file with " +Events.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_EVENT"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (Event eventObject in Events )
                    {
                        sw.Write(eventObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing event file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the Consultations list and the FLAT_CONSULTATION
        /// setting.
        /// </summary>
        void WriteConsultationsToFlatFile()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "About to write consultation file with " + Consultations.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_CONSULTATION"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (Consultation consultationObject in Consultations)
                    {
                        sw.Write(consultationObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing consultation file: " + ex.Message, false);
            }
        }


        /// <summary>
        /// Same steps as the staff writer, using the Appointments list and the FLAT_APPOINTMENT
        /// setting.
        /// </summary>
        void WriteAppointmentsToFlatFile()
        {
         
            try
            {
                // If two FLAT_ settings name the same path, the later writer in BuildExternalTable
                // overwrites the earlier file, because each writer opens its path fresh.
                Logger.LogInfo(this.ToString(), "About to write appointments file with " + Appointments.Count + " items", true);
                //-Get Path for Export from App.Config-//
                string strExportPath = System.Configuration.ConfigurationManager.AppSettings["FLAT_APPOINTMENT"];
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strExportPath))
                {
                    foreach (Appointment appointmentObject in Appointments )
                    {
                        sw.Write(appointmentObject.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), "Error writing appointment file: " + ex.Message, false);
            }
        }
        /// <summary>
        /// Only public entry point for producing the files; it returns nothing and throws nothing
        /// from the writers, so callers learn of failures only through the log.
        /// </summary>
        public void BuildExternalTable()
        {
            // Each writer reads only its own list and writes only its own file, so this order
            // matters only when two settings share a path; for example, an error on the events
            // file still lets the issue file and the six after it be written.
            WriteConsultationsToFlatFile();
            WriteEventsToFlatFile();
            WriteIssueToFlatFile();
            WriteLocationsToFlatFile();
            WriteLocationTypeToFlatFile();
            WritePatientsToFlatFile();
            WritePatientStatusToFlatFile();
            WriteStaffToFlatFile();
            // Appointments are written last; if only this list is null, the eight earlier files
            // are still written and this writer just logs its error.
            WriteAppointmentsToFlatFile();
        }
    }
}
