/*
 * Declares the session-based API of the clinical system: login and configuration calls, then
 * queries that each take the session id first and answer only through out parameters.
 */
namespace Evmeria.API.AllSystem.Common
{
    /// <summary>
    /// The clinical system's API session. Every query answers through three out values: the XML
    /// text, a message and a status, where 1 means success.
    /// </summary>
    public interface IEMPACC_Call
    {
        string SessionID { get; }
        bool LoggedIn { get; }

        bool EMLogin(bool interactive);
        void EMLogout();
        void SetValues(string cdb, string password, string userid, string productId, string clinicalIp);

        /// <summary>
        /// Every out value is typed object, so callers must cast xml, message and status before use
        /// and check status before relying on xml.
        /// </summary>
        void GetOrganisation(string sessionId, out object xml, out object message, out object status);
        void GetPatientSequence(string sessionId, int startId, int numberOfPatients, out object xml, out object message, out object status);
        /// <summary>
        /// The since date is passed as a string, and these signatures fix no format for it.
        /// </summary>
        void GetChangedPatients(string sessionId, string since, out object xml, out object message, out object status);
        void GetChangedPatientsMR(string sessionId, string since, out object xml, out object message, out object status);
        void GetMedicalRecord(string sessionId, int patNumber, out object xml, out object message, out object status);
        void GetPatientDemographics(string sessionId, int patNumber, out object xml, out object message, out object status);
        void GetCodedRecord(string sessionId, int patNumber, out object xml, out object message, out object status);
        void GetEvents(string sessionId, int patNumber, int eventType, out object xml, out object message, out object status);
        void GetMedicationIssues(string sessionId, int patNumber, int days, out object xml, out object message, out object status);
        /// <summary>
        /// Unlike the other per-patient queries, patNumber is a string here, and the from and to
        /// range comes after it.
        /// </summary>
        void GetPatientAppointments(string sessionId, string patNumber, string from, string to, out object xml, out object message, out object status);
    }
}
