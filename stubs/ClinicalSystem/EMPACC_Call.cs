// Stand-in for the clinical system's API, which cannot be had here. It answers the queries
// ALTATECAccess makes from XML files in the folder named by the ClinicalSystemData setting:
// Organisation.xml and one <DBID>.xml per patient. Status 1 means found, 3 an unknown patient.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Evmeria.API.AllSystem.Common;

namespace ClinicalSystem
{
    public class EMPACC_Call : IEMPACC_Call
    {
        private static readonly XNamespace Ns = "http://www.e-mis.com/emisopen/MedicalRecord";
        private readonly string m_dataFolder;
        private string m_sessionId;
        private string[] m_values;

        public EMPACC_Call()
        {
            m_dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ClinicalSystemData"]);
        }

        public string SessionID { get { return m_sessionId; } }

        public bool LoggedIn { get { return m_sessionId != null; } }

        public bool EMLogin(bool interactive)
        {
            m_sessionId = Guid.NewGuid().ToString();
            return true;
        }

        public void EMLogout()
        {
            m_sessionId = null;
        }

        public void SetValues(string cdb, string password, string userid, string productId, string clinicalIp)
        {
            m_values = new[] { cdb, password, userid, productId, clinicalIp };
        }

        public void GetOrganisation(string sessionId, out object xml, out object message, out object status)
        {
            Answer(File.ReadAllText(Path.Combine(m_dataFolder, "Organisation.xml")), out xml, out message, out status);
        }

        public void GetPatientSequence(string sessionId, int startId, int numberOfPatients, out object xml, out object message, out object status)
        {
            int[] ids = PatientIds().Where(id => id > startId).OrderBy(id => id).Take(numberOfPatients).ToArray();
            if (ids.Length == 0)
            {
                NotFound("No patients", out xml, out message, out status);
                return;
            }
            Answer(PatientList(ids), out xml, out message, out status);
        }

        public void GetChangedPatients(string sessionId, string since, out object xml, out object message, out object status)
        {
            DateTime from = DateTime.ParseExact(since, "dd/MM/yyyy HH:mm", CultureInfo.CurrentCulture);
            Answer(PatientList(PatientIds().Where(id => File.GetLastWriteTime(PatientFile(id)) >= from)), out xml, out message, out status);
        }

        public void GetChangedPatientsMR(string sessionId, string since, out object xml, out object message, out object status)
        {
            GetChangedPatients(sessionId, since, out xml, out message, out status);
        }

        public void GetMedicalRecord(string sessionId, int patNumber, out object xml, out object message, out object status)
        {
            Select(patNumber, e => true, out xml, out message, out status);
        }

        public void GetPatientDemographics(string sessionId, int patNumber, out object xml, out object message, out object status)
        {
            Select(patNumber, e => Named(e, "Patient", "PatientStatus"), out xml, out message, out status);
        }

        public void GetCodedRecord(string sessionId, int patNumber, out object xml, out object message, out object status)
        {
            Select(patNumber, e => Named(e, "Consultation", "Event"), out xml, out message, out status);
        }

        public void GetEvents(string sessionId, int patNumber, int eventType, out object xml, out object message, out object status)
        {
            Select(patNumber, e => Named(e, "Event"), out xml, out message, out status);
        }

        public void GetMedicationIssues(string sessionId, int patNumber, int days, out object xml, out object message, out object status)
        {
            DateTime from = DateTime.Today.AddDays(-days);
            Select(patNumber, e => Named(e, "Medication") && Date(e, "AssignedDate") >= from, out xml, out message, out status);
        }

        public void GetPatientAppointments(string sessionId, string patNumber, string from, string to, out object xml, out object message, out object status)
        {
            DateTime start = DateTime.ParseExact(from, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            DateTime end = DateTime.ParseExact(to, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            Select(int.Parse(patNumber), e => Named(e, "Appointment") && Date(e, "Date") >= start && Date(e, "Date") <= end, out xml, out message, out status);
        }

        private string PatientFile(int patNumber)
        {
            return Path.Combine(m_dataFolder, patNumber + ".xml");
        }

        private int[] PatientIds()
        {
            var ids = new System.Collections.Generic.List<int>();
            foreach (string file in Directory.GetFiles(m_dataFolder, "*.xml"))
            {
                int id;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out id))
                {
                    ids.Add(id);
                }
            }
            return ids.ToArray();
        }

        private static string PatientList(System.Collections.Generic.IEnumerable<int> ids)
        {
            return new XElement(Ns + "PatientList", ids.Select(id => new XElement(Ns + "Patient", new XElement(Ns + "DBID", id)))).ToString(SaveOptions.DisableFormatting);
        }

        private static bool Named(XElement e, params string[] names)
        {
            return names.Contains(e.Name.LocalName);
        }

        private static DateTime Date(XElement e, string child)
        {
            return DateTime.ParseExact((string)e.Element(Ns + child), "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Answers the patient's file with only the records that keep accepts, or status 3 when
        /// there is no such patient.
        /// </summary>
        private void Select(int patNumber, Func<XElement, bool> keep, out object xml, out object message, out object status)
        {
            if (!File.Exists(PatientFile(patNumber)))
            {
                NotFound("Patient " + patNumber + " not found", out xml, out message, out status);
                return;
            }
            XElement root = XDocument.Load(PatientFile(patNumber)).Root;
            Answer(new XElement(root.Name, root.Elements().Where(keep)).ToString(SaveOptions.DisableFormatting), out xml, out message, out status);
        }

        private static void Answer(string text, out object xml, out object message, out object status)
        {
            xml = text;
            message = string.Empty;
            status = 1;
        }

        private static void NotFound(string text, out object xml, out object message, out object status)
        {
            xml = null;
            message = text;
            status = 3;
        }
    }
}
