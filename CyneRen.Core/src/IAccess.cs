/*
 * Declares the clinical system queries, each returning an XmlDocument except the patient sequence,
 * which comes back as an object array.
 */
using System;
using System.Xml;

namespace CyneRen.Core
{
    /// <summary>
    /// The clinical system queries a service run makes.
    /// </summary>
    public interface IAccess
    {
        XmlDocument GetOrganisationDetails();
        object[] GetPatientSequence(int startId, int numberOfPatients);
        XmlDocument GetChangedPatients(DateTime since);
        XmlDocument GetChangedPatientMedical(DateTime since);
        XmlDocument GetPatientAppointments(DateTime @from, DateTime to, int patNumber);
        XmlDocument GetMedicalRecord(int patNumber);
        XmlDocument GetPatientDemographics(int patNumber);
        XmlDocument GetCodedRecord(int patNumber);
        XmlDocument GetMedicationIssues(int patNumber);
        /// <summary>
        /// No member takes a session id, so any session an implementation needs has to be held
        /// inside it.
        /// </summary>
        void Logout();
    }
}
