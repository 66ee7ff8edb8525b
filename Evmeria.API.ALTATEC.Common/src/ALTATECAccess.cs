/*
 * Fetches patient, organisation and appointment data as XML documents through a shared
 * IEMPACC_Call object. Each fetch method first calls Login. Login reuses an existing session or
 * calls EMLogin(false). The method then passes SessionID and its arguments to the matching call,
 * which returns xml, message and status through out parameters. A status of 1 with non-null xml is
 * parsed into a new XmlDocument. Otherwise seven methods return null silently, while
 * GetMedicalRecord, GetPatientAppointments and GetPatientSequence throw a typed exception for each
 * failure status.
 */
using System;
using System.Globalization;
using System.Xml;
using Evmeria.API.AllSystem.Common;
using CyneRen.Core;
using Evmeria.PrivoFen.Logging;

namespace Evmeria.API.ALTATEC.Common
{
    /// <summary>
    /// Implements IAccess by forwarding every request to m_emPACC and holding no session state of
    /// its own, so login state lives entirely in that object.
    /// </summary>
    public class ALTATECAccess : IAccess
    {
        /// <summary>
        /// Public and shared by all methods; LoggedIn and SessionID are read from it on every
        /// fetch, so replacing it changes which session later calls use.
        /// </summary>
        public IEMPACC_Call m_emPACC;

        /// <summary>
        /// Stores the argument with no null check; Login dereferences it, so a null here throws
        /// NullReferenceException on the first fetch, while LoginInteractive and Logout check for
        /// null.
        /// </summary>
        public ALTATECAccess(IEMPACC_Call emPACC)
        {
            m_emPACC = emPACC;
        }

        #region IAccess Members

        /// <summary>
        /// Returns null when login fails, when status is not 1, or when xml is null; message is
        /// discarded in every case. LoadXml throws XmlException if the returned text is not
        /// well-formed XML.
        /// </summary>
        public XmlDocument GetPatientDemographics(int patNumber)
        {
            XmlDocument xmlDoc = null;
            object xml;
            object message;
            object status;

            if (Login())
            {
                m_emPACC.GetPatientDemographics(m_emPACC.SessionID, patNumber, out xml, out message, out status);

                // Convert.ToInt32 of a null object gives 0, so a missing status counts as failure;
                // a non-numeric string status throws FormatException instead.
                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                }
            }

            
            return xmlDoc;

        }

        /// <summary>
        /// Same null-on-failure pattern as GetPatientDemographics. For day 5 of month 3 at 14:07,
        /// with '/' and ':' as the culture separators, the argument reads "05/03/yyyy 14:07" with
        /// the year filled in.
        /// </summary>
        public XmlDocument GetChangedPatients(DateTime since)
        {
            XmlDocument xmlDoc = null;
            object xml;
            object message;
            object status;

            if (Login())
            {
                // A 24-hour clock. No culture is given, so the '/' and ':' in this format are
                // replaced by the current culture's date and time separators.
                m_emPACC.GetChangedPatients(
                    m_emPACC.SessionID, 
                    since.ToString("dd/MM/yyyy HH:mm"), out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                }
            }


            return xmlDoc;
        }

        /// <summary>
        /// Same flow as GetPatientDemographics, calling GetCodedRecord; any failure yields null.
        /// </summary>
        public XmlDocument GetCodedRecord(int patNumber)
        {
            XmlDocument xmlDoc = null;
            object xml;
            object message;
            object status;

            if (Login())
            {
                m_emPACC.GetCodedRecord(m_emPACC.SessionID, patNumber, out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                }
            }


            return xmlDoc;
        }

        /// <summary>
        /// Passes a fixed 0 as the third argument, so callers cannot vary it; failures yield null.
        /// </summary>
        public XmlDocument GetEvents(int patNumber)
        {
            XmlDocument xmlDoc = null;
            object xml;
            object message;
            object status;

            if (Login())
            {
                m_emPACC.GetEvents(m_emPACC.SessionID, patNumber, 0, out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                }
            }


            return xmlDoc;
        }

        /// <summary>
        /// Passes the fixed value 365 as the third argument, which callers cannot change; failures
        /// yield null.
        /// </summary>
        public XmlDocument GetMedicationIssues(int patNumber)
        {
            XmlDocument xmlDoc = null;
            object xml;
            object message;
            object status;

            if (Login())
            {
                m_emPACC.GetMedicationIssues(m_emPACC.SessionID, patNumber, 365, out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                }
            }


            return xmlDoc;
        }

        public XmlDocument GetChangedPatientMedical(DateTime since)
        {
            XmlDocument xmlDoc = null;
            object xml;
            object message;
            object status;

            if (Login())
            {
                // Uses the same culture-dependent "dd/MM/yyyy HH:mm" text as GetChangedPatients,
                // unlike GetPatientAppointments, which fixes the invariant culture.
                m_emPACC.GetChangedPatientsMR(m_emPACC.SessionID, since.ToString("dd/MM/yyyy HH:mm"), out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                }
            }


            return xmlDoc;
        }

        /// <summary>
        /// Skips EMLogin when a session is already open, so repeated fetches cost one login at most
        /// until the session ends.
        /// </summary>
        public bool Login()
        {
        	if(m_emPACC.LoggedIn)
				return true;
        	return m_emPACC.EMLogin(false);
        }

        /// <summary>
        /// Stores the new credentials before checking LoggedIn. If a session is already open it
        /// returns true without logging in again, so the new values only apply at a later EMLogin.
        /// It returns false when m_emPACC is null or EMLogin fails.
        /// </summary>
        public bool LoginInteractive(string cdb, string password, string userid, string productId, string clinicalIp)
        {
            if (m_emPACC != null)
            {
                m_emPACC.SetValues(cdb, password, userid, productId, clinicalIp);
            }
            else
                return false;

            if (m_emPACC.LoggedIn)
                return true;
            return m_emPACC.EMLogin(false);
        }

        /// <summary>
        /// A null m_emPACC makes this a no-op; after EMLogout, the next fetch depends on LoggedIn
        /// to decide whether Login must sign in again.
        /// </summary>
        public void Logout()
        {
            if (m_emPACC == null)
                return;

            m_emPACC.EMLogout();
        }

        /// <summary>
        /// Takes no patient argument; returns null on login failure, a non-1 status or null xml.
        /// </summary>
        public XmlDocument GetOrganisationDetails()
        {
            XmlDocument xmlDoc = null;
            object xml;
            object message;
            object status;

            if (Login())
            {
                m_emPACC.GetOrganisation(m_emPACC.SessionID, out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                }
            }
            
            return xmlDoc;
        }

        /// <summary>
        /// Unlike the earlier fetchers, a non-1 status throws instead of returning null. Null comes
        /// back only when login fails, or when status is 1 and xml is null.
        /// </summary>
        public XmlDocument GetMedicalRecord(int patNumber)
        {
            XmlDocument xmlDoc = null;

            object xml;
            object message;
            object status;

            if (Login())
            {
                m_emPACC.GetMedicalRecord(m_emPACC.SessionID, patNumber,
                                                    out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                    // Each non-success status is logged with the patient number and the message,
                    // then turned into an exception so callers can tell the cases apart.
                    // Status 2 and 4 both raise UnauthorizedAccessException, 3 raises
                    // ArgumentException, and anything else raises a plain Exception.
                    switch (Convert.ToInt32(status))
                    {
                        case 2:
                            // message.ToString() throws NullReferenceException if message is null,
                            // and that exception then escapes in place of the one below.
                            Logger.LogError(ToString(),
                                string.Format(
                                    @"Patient: {0} failed with Error: {1}"
                                    , patNumber, message.ToString()));
                            throw new
                                UnauthorizedAccessException(
                                @"Access Denied to the privofen clinical system");
                        case 3:
                            Logger.LogError(ToString(),
                                string.Format(@"Patient: {0} failed with Error: {1}"
                                , patNumber, message.ToString()));
                            throw new
                                ArgumentException(
                                @"The Patient passed to the PrivoFen API was not found");
                        case 4:
                            Logger.LogError(ToString(),
                                string.Format(@"Patient: {0} failed with Error: {1}"
                                , patNumber, message.ToString()));
                            throw new
                                UnauthorizedAccessException(
                                @"The patient record requested is restricted");
                        default:
                            Logger.LogError(ToString(),
                                string.Format(@"Patient: {0} failed with Error: {1}"
                                , patNumber, message.ToString()));
                            throw new
                                Exception(
                                @"There was an unspecified error retrieving the medical record from altatec");
                    }
                }
            }

            return xmlDoc;
        }

        /// <summary>
        /// Dates use the invariant culture, so the separator is always '/'; day 1 of month 2
        /// becomes "01/02/yyyy", with no time part. patNumber is passed as text rather than as an
        /// int.
        /// </summary>
        public XmlDocument GetPatientAppointments(DateTime @from, DateTime to, int patNumber)
        {

            XmlDocument xmlDoc = null;

            object xml;
            object message;
            object status;

            if (Login())
            {
                m_emPACC.GetPatientAppointments(m_emPACC.SessionID,
                    patNumber.ToString(), @from.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    to.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                                                    out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                    // These failures throw without logging, unlike GetMedicalRecord. Status 3 here
                    // means no appointments in the range, so an empty period reaches callers as
                    // ArgumentException rather than an empty document.
                    switch (Convert.ToInt32(status))
                    {
                        case 2:
                            throw new 
                                UnauthorizedAccessException(
                                @"Access Denied to the privofen clinical system");
                        case 3:
                            throw new 
                                ArgumentException(
                                @"The Patient passed to the PrivoFen API had no appointments for the specified date period");
                        case 4:
                            throw new 
                                UnauthorizedAccessException(
                                @"The patient record requested is restricted");
                        default:
                            throw new 
                                Exception(
                                @"There was an unspecified error retrieving the medical record from altatec");
                    }
                }
            }

            return xmlDoc;
        }

        /// <summary>
        /// Returns a two-element array with status first and the parsed document (or null) second,
        /// so callers must unpack and check both.
        /// </summary>
        public object[] GetPatientSequence(int startId, int numberOfPatients)
        {
            XmlDocument xmlDoc = null;
            object xml, message;
            // C# requires definite assignment because the return reads status even when Login
            // fails and the out call never runs; in that case the first element is this plain
            // object.
            var status = new object();

            if (Login())
            {
                m_emPACC.GetPatientSequence(m_emPACC.SessionID, startId, numberOfPatients,
                                                out xml, out message, out status);

                if (Convert.ToInt32(status) == 1)
                {
                    if (xml != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml.ToString());
                    }
                }
                else
                {
                    // Status -1 carries the message into the exception text. Statuses 2 and 3 and
                    // the default case log a fixed text and throw, so the message is dropped.
                    switch (Convert.ToInt32(status))
                    {
                        // Status -1 puts the message into the exception text and is not logged.
                        case -1:
                            throw new Exception(@"Technical Error getting patients from altatec: " + message);
                        case 2:
                            Logger.LogError(ToString(), @"Access Denied to the altatec clinical system");
                            throw new UnauthorizedAccessException(@"Access Denied to the altatec clinical system");
                        case 3:
                            Logger.LogError(ToString(), @"No patients were found that meet the criteria");
                            throw new ArgumentException(@"No patients were found that meet the criteria");
                        default:
                            Logger.LogError(ToString(), @"There was an unspecified error retrieving the medical record from altatec");
                            throw new
                              Exception(
                              @"There was an unspecified error retrieving the medical record from altatec");
                    }
                }
            }
            else
            {
                // A failed login is logged but not thrown, so the caller receives the placeholder
                // status and a null document.
                Logger.LogError(ToString(), @"Could not login to PRIVOFEN");
            }
            // On success, status is the raw value from the out parameter, unconverted, so callers
            // must apply their own conversion to read it.
            return new object[] { status, xmlDoc };
        }
        #endregion
    }
}
