/*
 * Exercises ALTATECAccess against an EMPACC_Call that reads patient XML from a ClinicalSystemData
 * folder beside the test binaries. The tests check the XmlDocuments each query returns, the login
 * session lifecycle and how failure statuses become exceptions. xUnit builds a fresh class
 * instance per test, so each test gets new m_clinical and m_access objects. Element counts go
 * through Count, so only elements in the Ns namespace are seen. StatusCall replaces the call layer
 * with one that fails every query with a single chosen status.
 */
using System;
using System.IO;
using System.Xml;
using ClinicalSystem;
using Evmeria.API.AllSystem.Common;
using Evmeria.API.ALTATEC.Common;
using Xunit;

namespace CyneRen.Tests
{
    public class ClinicalQueryTests
    {
        /// <summary>
        /// Every element counted or read must be in this namespace; an element of the same name in
        /// another namespace counts as zero.
        /// </summary>
        private const string Ns = "http://www.e-mis.com/emisopen/MedicalRecord";
        /// <summary>
        /// Kept beside m_access so tests can read SessionID and LoggedIn on the same object the
        /// access layer drives.
        /// </summary>
        private readonly EMPACC_Call m_clinical = new EMPACC_Call();
        private readonly ALTATECAccess m_access;

        public ClinicalQueryTests()
        {
            m_access = new ALTATECAccess(m_clinical);
        }

        /// <summary>
        /// Counts matching elements at any depth, matching the local name within Ns.
        /// </summary>
        private static int Count(XmlDocument doc, string name)
        {
            return doc.GetElementsByTagName(name, Ns).Count;
        }

        [Fact]
        public void QueriesForAKnownPatientComeBackAsXml()
        {
            Assert.Equal("B86001", m_access.GetOrganisationDetails().GetElementsByTagName("NationalCode", Ns)[0].InnerText);

            XmlDocument demographics = m_access.GetPatientDemographics(1001);
            Assert.Equal(1, Count(demographics, "Patient"));
            Assert.Equal(1, Count(demographics, "PatientStatus"));
            // Demographics carry the patient and status but no events, while the coded record for
            // the same patient carries two.
            Assert.Equal(0, Count(demographics, "Event"));

            XmlDocument coded = m_access.GetCodedRecord(1001);
            Assert.Equal(2, Count(coded, "Event"));
            Assert.Equal(1, Count(coded, "Consultation"));
            Assert.Equal(2, Count(m_access.GetEvents(1001), "Event"));
            XmlDocument medication = m_access.GetMedicationIssues(1001);
            // Holds only when every child of the root element is a Medication element, however
            // many there are.
            Assert.Equal(medication.DocumentElement.ChildNodes.Count, Count(medication, "Medication"));
            Assert.Equal(2, Count(m_access.GetMedicalRecord(1001), "Appointment"));
            // The date range filters the patient's two appointments: one falls in November 2026
            // and none in December 2026.
            Assert.Equal(1, Count(m_access.GetPatientAppointments(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30), 1001), "Appointment"));
            Assert.Equal(0, Count(m_access.GetPatientAppointments(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31), 1001), "Appointment"));
        }

        [Fact]
        public void PatientSequenceReturnsStatusAndDocument()
        {
            // The result is an object array holding the status first and then the document; status
            // 1 comes with a document listing two DBID elements.
            object[] result = m_access.GetPatientSequence(1001, 99);
            Assert.Equal(1, Convert.ToInt32(result[0]));
            Assert.Equal(2, Count((XmlDocument)result[1], "DBID"));
        }

        [Fact]
        public void ChangedPatientsAreThoseWrittenSinceTheDateOnA24HourClock()
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClinicalSystemData");
            DateTime today = DateTime.Today;
            // Changed patients are chosen by file write time, so the times are set first: 1001 at
            // 15:30 today, 1002 at 10:00, and 1003 one day earlier.
            File.SetLastWriteTime(Path.Combine(data, "1001.xml"), today.AddHours(15.5));
            File.SetLastWriteTime(Path.Combine(data, "1002.xml"), today.AddHours(10));
            File.SetLastWriteTime(Path.Combine(data, "1003.xml"), today.AddDays(-1));

            // With a 15:00 cutoff only 1001 (15:30) qualifies; with the 09:00 cutoff below, 1001
            // and 1002 both do, and 1003 stays out.
            XmlDocument changed = m_access.GetChangedPatients(today.AddHours(15));
            Assert.Equal(1, Count(changed, "DBID"));
            Assert.Equal("1001", changed.GetElementsByTagName("DBID", Ns)[0].InnerText);
            Assert.Equal(2, Count(m_access.GetChangedPatientMedical(today.AddHours(9)), "DBID"));
        }

        [Fact]
        public void LoginReusesTheOpenSessionUntilLogout()
        {
            // The first query logs in and opens a session, and later queries reuse it while
            // LoggedIn holds.
            m_access.GetOrganisationDetails();
            string session = m_clinical.SessionID;
            m_access.GetMedicalRecord(1002);
            Assert.Equal(session, m_clinical.SessionID);
            m_access.Logout();
            Assert.False(m_clinical.LoggedIn);
            // After Logout the next query must log in again, which yields a different SessionID.
            m_access.GetMedicalRecord(1002);
            Assert.NotEqual(session, m_clinical.SessionID);
        }

        /// <summary>
        /// Gives one fixed status to every query, for the statuses the stand-in never gives.
        /// </summary>
        private class StatusCall : IEMPACC_Call
        {
            private readonly int m_status;
            public StatusCall(int status) { m_status = status; }
            public string SessionID { get { return "s"; } }
            public bool LoggedIn { get { return true; } }
            public bool EMLogin(bool interactive) { return true; }
            public void EMLogout() { }
            public void SetValues(string cdb, string password, string userid, string productId, string clinicalIp) { }
            /// <summary>
            /// Every query reports a null document, the message "refused" and the configured
            /// status, so only the status decides how ALTATECAccess reacts.
            /// </summary>
            private void Fail(out object xml, out object message, out object status) { xml = null; message = "refused"; status = m_status; }
            public void GetOrganisation(string s, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetPatientSequence(string s, int a, int b, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetChangedPatients(string s, string d, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetChangedPatientsMR(string s, string d, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetMedicalRecord(string s, int p, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetPatientDemographics(string s, int p, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetCodedRecord(string s, int p, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetEvents(string s, int p, int t, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetMedicationIssues(string s, int p, int d, out object x, out object m, out object st) { Fail(out x, out m, out st); }
            public void GetPatientAppointments(string s, string p, string f, string t, out object x, out object m, out object st) { Fail(out x, out m, out st); }
        }

        [Fact]
        public void FailedStatusesRaiseTheirDocumentedExceptions()
        {
            // Patient 9999 has no record, and both the record query and the appointment query
            // raise ArgumentException for it.
            Assert.Throws<ArgumentException>(() => m_access.GetMedicalRecord(9999));
            Assert.Throws<ArgumentException>(() => m_access.GetPatientAppointments(DateTime.Today, DateTime.Today, 9999));
            Assert.Throws<UnauthorizedAccessException>(() => new ALTATECAccess(new StatusCall(2)).GetMedicalRecord(1001));
            Assert.Throws<UnauthorizedAccessException>(() => new ALTATECAccess(new StatusCall(4)).GetMedicalRecord(1001));
            // Assert.Throws demands the exact type, so status 7 must raise a plain Exception and
            // not a subclass.
            Exception other = Assert.Throws<Exception>(() => new ALTATECAccess(new StatusCall(7)).GetMedicalRecord(1001));
            Assert.Contains("unspecified", other.Message);
            // Status 3 raises nothing, and the query returns null instead.
            Assert.Null(new ALTATECAccess(new StatusCall(3)).GetPatientDemographics(1001));
        }
    }
}
