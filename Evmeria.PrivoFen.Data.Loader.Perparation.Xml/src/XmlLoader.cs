/*
 * Turns XML text from the clinical system into typed record lists, then writes each record to the
 * database as an insert. ParseXmlString walks the document with a forward-only reader, and
 * ParseXml hands each known record element to a Populate method. That method consumes the
 * element's children, copies their text into a new object and appends the object to one of the
 * lazily created lists. Nothing clears the lists between calls, so several documents can be parsed
 * before LoadParsedFiles sends every record's insert text through OdbcCommandExecutor, list by
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Data.Loader.ExternalTableLoader;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Logging;

namespace Evmeria.PrivoFen.Data.Loader.Perparation.Xml
{
    public class XmlLoader
    {
        /// <summary>
        /// Backing fields for the record lists. Each stays null until its property getter first
        /// runs or a setter assigns it, and every read in this class goes through the properties.
        /// </summary>
        List<LocationType> m_LocationTypes;
        List<Patient> m_Patients;
        List<Appointment> m_Appointments;
        List<Staff> m_Staff;
        List<Issue> m_Issues;
        List<Location> m_Locations;
        List<Event> m_Events;
        List<PatientStatus> m_PatientStatus;
        List<Consultation> m_Consultations;

        /// <summary>
        /// The getter creates the list on first access, so ParseXml and LoadParsedFiles never meet
        /// null. Assigning null through the setter just makes the next get start a fresh empty
        /// list. Every list property below follows the same pattern.
        /// </summary>
        public List<Patient> Patients
        {
            get
            {
                if (m_Patients == null)
                {
                    m_Patients = new List<Patient>();
                }
                return m_Patients;
            }

            set
            {
                m_Patients = value;
            }
        }

        /// <summary>
        /// Filled by PopulateAppointment with one entry per Appointment element; LoadParsedFiles
        /// inserts it third.
        /// </summary>
        public List<Appointment> Appointments
        {
            get
            {
                if (m_Appointments == null)
                {
                    m_Appointments = new List<Appointment>();
                }
                return m_Appointments;
            }

            set
            {
                m_Appointments = value;
            }
        }


        /// <summary>
        /// Filled from PatientStatus elements and loaded second to last, just before Consultations.
        /// </summary>
        public List<PatientStatus> PatientStatus
        {
            get
            {
                if (m_PatientStatus == null)
                {
                    m_PatientStatus = new List<PatientStatus>();
                }
                return m_PatientStatus;
            }

            set
            {
                m_PatientStatus = value;
            }
        }

        /// <summary>
        /// Filled from User elements, not from elements named Staff, because ParseXml maps User to
        /// this list.
        /// </summary>
        public List<Staff> Staff
        {
            get
            {
                if (m_Staff == null)
                {
                    m_Staff = new List<Staff>();
                }
                return m_Staff;
            }

            set
            {
                m_Staff = value;
            }
        }

        /// <summary>
        /// Filled from Consultation elements and loaded last of all the lists.
        /// </summary>
        public List<Consultation> Consultations
        {
            get
            {
                if (m_Consultations == null)
                {
                    m_Consultations = new List<Consultation>();
                }
                return m_Consultations;
            }

            set
            {
                m_Consultations = value;
            }
        }

        /// <summary>
        /// Filled from Event elements and loaded after Locations.
        /// </summary>
        public List<Event> Events
        {
            get
            {
                if (m_Events == null)
                {
                    m_Events = new List<Event>();
                }
                return m_Events;
            }

            set
            {
                m_Events = value;
            }
        }

        /// <summary>
        /// Filled from Medication elements; the element name differs from the list name, so trace
        /// it through the Medication case in ParseXml.
        /// </summary>
        public List<Issue> Issues
        {
            get
            {
                if (m_Issues == null)
                {
                    m_Issues = new List<Issue>();
                }
                return m_Issues;
            }

            set
            {
                m_Issues = value;
            }
        }

        /// <summary>
        /// Filled from Location elements and loaded after Issues, not next to LocationTypes.
        /// </summary>
        public List<Location> Locations
        {
            get
            {
                if (m_Locations == null)
                {
                    m_Locations = new List<Location>();
                }
                return m_Locations;
            }

            set
            {
                m_Locations = value;
            }
        }

        /// <summary>
        /// Filled from LocationType elements and loaded first of all the lists.
        /// </summary>
        public List<LocationType> LocationTypes
        {
            get
            {
                if (m_LocationTypes == null)
                {
                    m_LocationTypes = new List<LocationType>();
                }
                return m_LocationTypes;
            }

            set
            {
                m_LocationTypes = value;
            }
        }

        /// <summary>
        /// Returns false instead of throwing on any failure, including a null string, malformed XML
        /// or a DTD. Records appended before the failure stay in the lists, so a false result can
        /// still leave part of the document parsed.
        /// </summary>
        public bool ParseXmlString(string xml)
        {
            bool bResult = true;
            try
            {
                // The using disposes the reader whether ParseXml finishes or throws; a null xml
                // makes the StringReader constructor throw here, inside the try.
                using (XmlTextReader reader = new XmlTextReader(new StringReader(xml)))
                {
                    // With Prohibit, a document containing a DTD raises XmlException when the
                    // reader reaches it, and the catch turns that into false.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    // Whitespace-only nodes such as indentation are not returned, so the record
                    // loops step only over elements, text and other markup.
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    // ParseXml appends to the shared lists as it goes, so parsing several strings
                    // in turn collects all their records in the same lists.
                    ParseXml(reader);
                }
            }
            catch (Exception)
            {
                // The exception is swallowed without logging, unlike in LoadParsedFiles, so the
                // caller learns only that parsing failed.
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Inserts every list in a fixed order, one statement per record. The first failing insert
        /// throws out of Load, so the rest of that list and all later lists are skipped; the error
        /// is logged and false is returned. The lists are not cleared here, so a second call issues
        /// the same inserts again.
        /// </summary>
        public bool LoadParsedFiles()
        {
            bool bResult = true;
            try
            {
                // The order of these calls sets the order in which tables are filled. Changing it
                // changes which rows have already been written when a failure stops the run.
                Load(LocationTypes);
                Load(Patients);
                Load(Appointments);
                Load(Staff);
                Load(Issues);
                Load(Locations);
                Load(Events);
                Load(PatientStatus);
                Load(Consultations);
            }
            catch (Exception e)
            {
                // ToString here is this object's own, which without an override is the full type
                // name, used as the log source.
                Logger.LogError(ToString(), "Error in LoadParsedFiles:" + e.Message, false);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Accepts any of the typed lists through IEnumerable covariance, which requires each
        /// record type to be a class implementing IDbObject. Each record builds its own statement
        /// with ToInsertString and is sent on its own; an empty list runs nothing.
        /// </summary>
        private void Load(IEnumerable<IDbObject> list)
        {
            foreach (IDbObject item in list)
            {
                // One round trip per record; an exception here goes up to LoadParsedFiles and ends
                // the whole load.
                OdbcCommandExecutor.ExecuteNonQuery(item.ToInsertString());
            }            
        }

        private void Load()
        {
        }


        /// <summary>
        /// Walks every node once and reacts only to start tags with a known record name. Container
        /// elements and unknown names are read through, so records can sit at any depth. A Populate
        /// method consumes its record's children itself and returns with the reader on that
        /// record's end tag, so child elements are never dispatched as records. For example, given
        /// Root holding a Patient and then a User, Root is ignored, PopulatePatient reads the
        /// Patient, the next Read moves past its end tag, and User is dispatched next.
        /// </summary>
        private void ParseXml(XmlTextReader reader)
        {
            // Read returns false once the input is used up, which ends parsing; after a Populate
            // call, this Read is what moves off the record's end tag.
            while (reader.Read())
            {
                // End tags, text and comments between records pass through without action.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Matching uses the exact, case-sensitive qualified name, so a prefixed name
                    // such as x:Patient or a differently cased one is not treated as a record.
                    switch (reader.Name)
                    {
                        case "Event":
                            PopulateEvent(reader);
                            break;
                        case "Appointment":
                            PopulateAppointment(reader);
                            break;
                        case "Consultation":
                            PopulateConsultation(reader);
                            break;
                        case "Location":
                            PopulateLocation(reader);
                            break;
                        case "LocationType":
                            PopulateLocationType(reader);
                            break;
                        case "Patient":
                            PopulatePatient(reader);
                            break;
                        // Medication elements become Issue records in the Issues list.
                        case "Medication":
                            PopulateMedication(reader);
                            break;
                        case "PatientStatus":
                            PopulatePatientStatus(reader);
                            break;
                        // User elements become Staff records.
                        case "User":
                            PopulateUser(reader);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads Appointments tag within XML from given reader
        /// </summary>
        /// <param name="reader"></param>
        private void PopulateAppointment(XmlTextReader reader)
        {
            // One new record per element; fields with no matching child keep whatever default
            // Appointment gives them.
            Appointment appointment = new Appointment();
            // Moves from the Appointment start tag to its first child, so the loop begins inside
            // the record.
            reader.Read();

            // Each child's end tag is consumed inside the loop, so the first end tag met here is
            // the Appointment's own; the reader is left on it for ParseXml. Children may come in
            // any order, because each is matched by name alone.
            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {

                        case "SlotID":
                            appointment.SlotID = reader.ReadString();
                            // ReadString takes the child's text and leaves the reader on the
                            // child's end tag, and this Read steps past it. Without it, the loop
                            // test would see that end tag and close the record after one field.
                            reader.Read();
                            break;
                        case "SiteID":
                            appointment.SiteID = reader.ReadString();
                            reader.Read();
                            break;
                        case "Date":
                            // Date and StartTime arrive as separate children and are stored
                            // separately as text; nothing here combines or parses them.
                            appointment.Date = reader.ReadString();
                            reader.Read();
                            break;
                        case "StartTime":
                            appointment.StartTime = reader.ReadString();
                            reader.Read();
                            break;
                        case "Duration":
                            appointment.Duration = reader.ReadString();
                            reader.Read();
                            break;
                        case "Notes":
                            appointment.Notes = reader.ReadString();
                            reader.Read();
                            break;
                        case "Reason":
                            appointment.Reason = reader.ReadString();
                            reader.Read();
                            break;
                        case "SessionName":
                            appointment.SessionName = reader.ReadString();
                            reader.Read();
                            break;
                        case "SessionDBID":
                            appointment.SessionDBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "Status":
                            appointment.Status = reader.ReadString();
                            reader.Read();
                            break;
                        case "HolderDBID":
                            // The holder's ids are kept alongside its name parts as plain text,
                            // with no lookup in the Staff list.
                            appointment.HolderDBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "HolderRefID":
                            appointment.HolderRefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "HolderTitle":
                            appointment.HolderTitle = reader.ReadString();
                            reader.Read();
                            break;
                        case "HolderFirstNames":
                            appointment.HolderFirstNames = reader.ReadString();
                            reader.Read();
                            break;
                        case "HolderLastName":
                            appointment.HolderLastName = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            // An unknown child is jumped over with all its content in one step,
                            // landing on the next sibling or on the record's end tag.
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    // Text lying directly inside the record, comments and other non-element nodes
                    // are stepped over one at a time.
                    reader.Read();
                }
            }

            // Example: for an Appointment holding SlotID 12 and an unknown Extra child, the first
            // Read lands on SlotID, ReadString returns 12 and stops on its end tag, Read moves to
            // Extra, Skip jumps past it to the Appointment end tag, the loop ends, and one record
            // with SlotID set to the text 12 is added.
            Appointments.Add(appointment);
        }

        /// <summary>
        /// Reads User tag within XML from given reader
        /// </summary>
        /// <param name="reader"></param>
        private void PopulateUser(XmlTextReader reader)
        {
            // User elements are read into Staff objects; every value is kept as the raw element
            // text, with no conversion.
            Staff user = new Staff();
            reader.Read();

            // Uses the same stopping rule as PopulateAppointment: the first end tag seen at this
            // level closes the User.
            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DBID":
                            // DBID, RefID and GUID each get their own member, and none is
                            // required, so a User without DBID is still added.
                            user.DBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "RefID":
                            user.RefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "GUID":
                            user.GUID = reader.ReadString();
                            reader.Read();
                            break;
                        case "Mnemonic":
                            user.Mnemonic = reader.ReadString();
                            reader.Read();
                            break;
                        case "PCSUser":
                            user.PCSUser = reader.ReadString();
                            reader.Read();
                            break;
                        case "ActiveALTATECUser":
                            user.ActiveALTATECUser = reader.ReadString();
                            reader.Read();
                            break;
                        case "Title":
                            user.Title = reader.ReadString();
                            reader.Read();
                            break;
                        case "FirstNames":
                            user.FirstNames = reader.ReadString();
                            reader.Read();
                            break;
                        case "LastName":
                            user.LastName = reader.ReadString();
                            reader.Read();
                            break;
                        case "CategoryDescription":
                            user.CategoryDescription = reader.ReadString();
                            reader.Read();
                            break;
                        case "NationalCode":
                            user.NationalCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "PrescriptionCode":
                            user.PrescriptionCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "GmcCode":
                            user.GmcCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "Scripts":
                            user.Scripts = reader.ReadString();
                            reader.Read();
                            break;
                        case "Consulter":
                            user.Consulter = reader.ReadString();
                            reader.Read();
                            break;
                        case "ContractStart":
                            // Dates such as ContractStart are copied unparsed, in whatever form
                            // the XML carries them.
                            user.ContractStart = reader.ReadString();
                            reader.Read();
                            break;
                        case "Email":
                            user.Email = reader.ReadString();
                            reader.Read();
                            break;
                        case "RoleDBID":
                            // If a User repeats a child, each match overwrites the field, so only
                            // the last RoleDBID and RoleLocationID survive; the same holds for
                            // every field in every reader here.
                            user.RoleDBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "RoleLocationID":
                            user.RoleLocationID = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // The record is added even when none of its children matched, which gives a Staff
            // entry with only default fields.
            Staff.Add(user);
        }


        /// <summary>
        /// Reads one PatientStatus element and adds it to the list of the same name. In new
        /// PatientStatus() the name resolves to the type, while in PatientStatus.Add it resolves to
        /// the list property.
        /// </summary>
        private void PopulatePatientStatus(XmlTextReader reader)
        {
            PatientStatus status = new PatientStatus();
            reader.Read();

            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "PatientId":
                            // PatientId links the status to a patient only as text; no lookup in
                            // the Patients list happens here.
                            status.PatientId = reader.ReadString();
                            reader.Read();
                            break;
                        case "StatusDate":
                            status.StatusDate = reader.ReadString();
                            reader.Read();
                            break;
                        case "CodeValue":
                            // The child named CodeValue is stored in the CodeVaule member; only
                            // the element name has to match the case label.
                            status.CodeVaule = reader.ReadString();
                            reader.Read();
                            break;
                        case "CodeScheme":
                            status.CodeScheme = reader.ReadString();
                            reader.Read();
                            break;
                        case "CodeTerm":
                            status.CodeTerm = reader.ReadString();
                            reader.Read();
                            break;
                        case "PatientTypeValue":
                            // The PatientType fields arrive in a different order from their case
                            // labels, which does not matter, because the switch matches each child
                            // by name.
                            status.PatientTypeValue = reader.ReadString();
                            reader.Read();
                            break;
                        case "PatientTypeTerm":
                            status.PatientTypeTerm = reader.ReadString();
                            reader.Read();
                            break;
                        case "PatientTypeScheme":
                            status.PatientTypeScheme = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            PatientStatus.Add(status);
        }


        /// <summary>
        /// Reads one Event element into an Event record. Children are matched by exact spelling, so
        /// PatientId here must end in a lower-case d, while the Medication and Consultation readers
        /// expect PatientID.
        /// </summary>
        private void PopulateEvent(XmlTextReader reader)
        {
            Event eventRecord = new Event();
            reader.Read();

            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DBID":
                            eventRecord.DBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "PatientId":
                            eventRecord.PatientId = reader.ReadString();
                            reader.Read();
                            break;
                        case "GUID":
                            eventRecord.GUID = reader.ReadString();
                            reader.Read();
                            break;
                        case "RefID":
                            eventRecord.RefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "Abnormal":
                            eventRecord.Abnormal = reader.ReadString();
                            reader.Read();
                            break;
                        case "AssignedDate":
                            // AssignedDate and AssignedTime arrive as separate children and stay
                            // separate strings.
                            eventRecord.AssignedDate = reader.ReadString();
                            reader.Read();
                            break;
                        case "FileStatus":
                            eventRecord.FileStatus = reader.ReadString();
                            reader.Read();
                            break;
                        case "PolicyID":
                            eventRecord.PolicyID = reader.ReadString();
                            reader.Read();
                            break;
                        case "GroupID":
                            eventRecord.GroupID = reader.ReadString();
                            reader.Read();
                            break;
                        case "DatePart":
                            eventRecord.DatePart = reader.ReadString();
                            reader.Read();
                            break;
                        case "OriginalAuthor":
                            eventRecord.OriginalAuthor = reader.ReadString();
                            reader.Read();
                            break;
                        case "AssignedTime":
                            eventRecord.AssignedTime = reader.ReadString();
                            reader.Read();
                            break;
                        case "AuthorID":
                            eventRecord.AuthorID = reader.ReadString();
                            reader.Read();
                            break;
                        case "Episodicity":
                            eventRecord.Episodicity = reader.ReadString();
                            reader.Read();
                            break;
                        case "DisplayTerm":
                            eventRecord.DisplayTerm = reader.ReadString();
                            reader.Read();
                            break;
                        case "EventType":
                            // EventType is copied as text, and its value is not checked.
                            eventRecord.EventType = reader.ReadString();
                            reader.Read();
                            break;
                        case "TermValue":
                            // Term and code fields come as value, scheme and term groups, each
                            // part copied on its own, so a group is only partly filled when the
                            // XML omits one of its children.
                            eventRecord.TermValue = reader.ReadString();
                            reader.Read();
                            break;
                        case "TermScheme":
                            eventRecord.TermScheme = reader.ReadString();
                            reader.Read();
                            break;
                        case "TermTerm":
                            eventRecord.TermTerm = reader.ReadString();
                            reader.Read();
                            break;
                        case "CodeScheme":
                            eventRecord.CodeScheme = reader.ReadString();
                            reader.Read();
                            break;
                        case "CodeValue":
                            eventRecord.CodeValue = reader.ReadString();
                            reader.Read();
                            break;
                        case "CodeTerm":
                            eventRecord.CodeTerm = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            // An Event nested inside this one is skipped along with any other
                            // unknown child, not read as a second record, because ParseXml never
                            // sees it.
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Events are appended in document order with no check for a repeated DBID, so the same
            // event given twice produces two inserts.
            Events.Add(eventRecord);
        }

        /// <summary>
        /// Reads Medications tag within XML from given reader
        /// </summary>
        /// <param name="reader"></param>
        private void PopulateMedication(XmlTextReader reader)
        {
            // One Issue per Medication element; any field missing from the XML keeps the Issue
            // default.
            Issue issue = new Issue();
            reader.Read();

            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DBID":
                            issue.DBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "PatientID":
                            // The element is PatientID but the member is PatientId; a child
                            // spelled PatientId would fall to the default branch and be skipped.
                            issue.PatientId = reader.ReadString();
                            reader.Read();
                            break;
                        case "GUID":
                            issue.GUID = reader.ReadString();
                            reader.Read();
                            break;
                        case "RefID":
                            issue.RefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "OldGUID":
                            issue.OldGUID = reader.ReadString();
                            reader.Read();
                            break;
                        case "AssignedDate":
                            issue.AssignedDate = reader.ReadString();
                            reader.Read();
                            break;
                        case "FileStatus":
                            issue.FileStatus = reader.ReadString();
                            reader.Read();
                            break;
                        case "AuthorisedUserID":
                            issue.AuthorisedUserID = reader.ReadString();
                            reader.Read();
                            break;
                        case "DateLastIssue":
                            issue.DateLastIssue = reader.ReadString();
                            reader.Read();
                            break;
                        case "OriginalAuthor":
                            issue.OriginalAuthor = reader.ReadString();
                            reader.Read();
                            break;
                        case "IssueMethod":
                            issue.IssueMethod = reader.ReadString();
                            reader.Read();
                            break;
                        case "DateRxExpire":
                            issue.DateRxExpire = reader.ReadString();
                            reader.Read();
                            break;
                        case "Dosage":
                            issue.Dosage = reader.ReadString();
                            reader.Read();
                            break;
                        case "Quantity":
                            issue.Quantity = reader.ReadString();
                            reader.Read();
                            break;
                        case "QuantityUnits":
                            issue.QuantityUnits = reader.ReadString();
                            reader.Read();
                            break;
                        case "QuantityRepresentation":
                            issue.QuantityRepresentation = reader.ReadString();
                            reader.Read();
                            break;
                        case "Duration":
                            issue.Duration = reader.ReadString();
                            reader.Read();
                            break;
                        case "MixtureIndicator":
                            issue.MixtureIndicator = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugPreparationId":
                            // Element DrugPreparationId fills member DrugPreparationID; as
                            // elsewhere, only the element spelling matters for the match.
                            issue.DrugPreparationID = reader.ReadString();
                            reader.Read();
                            break;
                        case "PrescriptionType":
                            issue.PrescriptionType = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugSource":
                            issue.DrugSource = reader.ReadString();
                            reader.Read();
                            break;
                        case "RxReviewDate":
                            issue.RxReviewDate = reader.ReadString();
                            reader.Read();
                            break;
                        case "AuthorisedIssue":
                            issue.AuthorisedIssue = reader.ReadString();
                            reader.Read();
                            break;
                        case "IssueCount":
                            // Values such as IssueCount, Quantity and EstimatedCost are kept as
                            // the element's text; nothing here checks that they are numbers.
                            issue.IssueCount = reader.ReadString();
                            reader.Read();
                            break;
                        case "Status":
                            issue.Status = reader.ReadString();
                            reader.Read();
                            break;
                        case "DispenserID":
                            issue.DispenserID = reader.ReadString();
                            reader.Read();
                            break;
                        case "EstimatedCost":
                            issue.EstimatedCost = reader.ReadString();
                            reader.Read();
                            break;
                        case "IssuerID":
                            issue.IssuerID = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugPreparationValue":
                            issue.DrugPreparationValue = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugPreparationScheme":
                            issue.DrugPreparationScheme = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugPreparationTerm":
                            issue.DrugPreparationTerm = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugPreparationOldCode":
                            issue.DrugPreparationOldCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugPreparationMapCode":
                            issue.DrugPreparationMapCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "DrugPreparationMapScheme":
                            issue.DrugPreparationMapScheme = reader.ReadString();
                            reader.Read();
                            break;
                        case "MedicationOrIssue":
                            issue.MedicationOrIssue = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            Issues.Add(issue);
        }

        /// <summary>
        /// Reads Consultation tag within XML from given reader
        /// </summary>
        /// <param name="reader"></param>
        private void PopulateConsultation(XmlTextReader reader)
        {
            // One Consultation per element. AppointmentSlotID and EventDBID are copied as text
            // only, and nothing here checks them against the Appointments or Events lists.
            Consultation consultation = new Consultation();
            reader.Read();

            // If the input ends before the Consultation's end tag, the reader throws, the
            // exception reaches ParseXmlString, which returns false, and this record is never
            // added; the same holds for every record reader.
            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DBID":
                            consultation.DBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "PatientID":
                            // Expects PatientID with a capital D, matching the Medication reader
                            // but not the Event, Patient or PatientStatus readers.
                            consultation.PatientID = reader.ReadString();
                            reader.Read();
                            break;
                        case "GUID":
                            consultation.GUID = reader.ReadString();
                            reader.Read();
                            break;
                        case "RefID":
                            consultation.RefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "UserID":
                            consultation.UserID = reader.ReadString();
                            reader.Read();
                            break;
                        case "AssignedDate":
                            consultation.AssignedDate = reader.ReadString();
                            reader.Read();
                            break;
                        case "FileStatus":
                            consultation.FileStatus = reader.ReadString();
                            reader.Read();
                            break;
                        case "PolicyID":
                            consultation.PolicyID = reader.ReadString();
                            reader.Read();
                            break;
                        case "DatePart":
                            consultation.DatePart = reader.ReadString();
                            reader.Read();
                            break;
                        case "LocationID":
                            consultation.LocationID = reader.ReadString();
                            reader.Read();
                            break;
                        case "LocationTypeID":
                            consultation.LocationTypeID = reader.ReadString();
                            reader.Read();
                            break;
                        case "AccompanyingHCPID":
                            consultation.AccompanyingHCPID = reader.ReadString();
                            reader.Read();
                            break;
                        case "ConsultationType":
                            consultation.ConsultationType = reader.ReadString();
                            reader.Read();
                            break;
                        case "Duration":
                            consultation.Duration = reader.ReadString();
                            reader.Read();
                            break;
                        case "TravelTime":
                            consultation.TravelTime = reader.ReadString();
                            reader.Read();
                            break;
                        case "AppointmentSlotID":
                            consultation.AppointmentSlotID = reader.ReadString();
                            reader.Read();
                            break;
                        case "OriginalAuthorDBID":
                            consultation.OriginalAuthorDBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "OriginalAuthorSystemDate":
                            consultation.OriginalAuthorSystemDate = reader.ReadString();
                            reader.Read();
                            break;
                        case "ConsultationElementDBID":
                            consultation.ConsultationElementDBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "ConsultationElementRefID":
                            consultation.ConsultationElementRefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "HeaderValue":
                            // HeaderValue, HeaderScheme and HeaderTerm form one more value, scheme
                            // and term group, copied piece by piece.
                            consultation.HeaderValue = reader.ReadString();
                            reader.Read();
                            break;
                        case "HeaderScheme":
                            consultation.HeaderScheme = reader.ReadString();
                            reader.Read();
                            break;
                        case "HeaderTerm":
                            consultation.HeaderTerm = reader.ReadString();
                            reader.Read();
                            break;
                        case "EventDBID":
                            consultation.EventDBID = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            Consultations.Add(consultation);
        }

        /// <summary>
        /// Reads Patients tag within XML from given reader
        /// </summary>
        /// <param name="reader"></param>
        private void PopulatePatient(XmlTextReader reader)
        {
            // Copies the patient's identity, contact and status fields as raw strings; Dead,
            // DateOfDeath and DeductedDate are stored without being interpreted.
            Patient patient = new Patient();
            reader.Read();

            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DBID":
                            patient.DBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "PatientId":
                            // PatientId here ends in a lower-case d, the same as in the Event and
                            // PatientStatus readers.
                            patient.PatientId = reader.ReadString();
                            reader.Read();
                            break;
                        case "DateOfBirth":
                            patient.DateOfBirth = reader.ReadString();
                            reader.Read();
                            break;
                        case "Title":
                            patient.Title = reader.ReadString();
                            reader.Read();
                            break;
                        case "FirstNames":
                            patient.FirstNames = reader.ReadString();
                            reader.Read();
                            break;
                        case "FamilyName":
                            patient.FamilyName = reader.ReadString();
                            reader.Read();
                            break;
                        case "Sex":
                            patient.Sex = reader.ReadString();
                            reader.Read();
                            break;
                        case "CallingName":
                            patient.CallingName = reader.ReadString();
                            reader.Read();
                            break;
                        case "PreviousNames":
                            patient.PreviousNames = reader.ReadString();
                            reader.Read();
                            break;
                        case "AddressHouseNameFlat":
                            patient.AddressHouseNameFlat = reader.ReadString();
                            reader.Read();
                            break;
                        case "AddressStreet":
                            patient.AddressStreet = reader.ReadString();
                            reader.Read();
                            break;
                        case "AddressVillage":
                            patient.AddressVillage = reader.ReadString();
                            reader.Read();
                            break;
                        case "AddressTown":
                            patient.AddressTown = reader.ReadString();
                            reader.Read();
                            break;
                        case "AddressCounty":
                            patient.AddressCounty = reader.ReadString();
                            reader.Read();
                            break;
                        case "AddressPostCode":
                            patient.AddressPostCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "HomeTelephone":
                            patient.HomeTelephone = reader.ReadString();
                            reader.Read();
                            break;
                        case "NHSNumber":
                            // NHSNumber is stored exactly as given; no format or check-digit test
                            // happens here.
                            patient.NHSNumber = reader.ReadString();
                            reader.Read();
                            break;
                        case "MobilePhone":
                            patient.MobilePhone = reader.ReadString();
                            reader.Read();
                            break;
                        case "DeductedDate":
                            patient.DeductedDate = reader.ReadString();
                            reader.Read();
                            break;
                        case "DateOfDeath":
                            patient.DateOfDeath = reader.ReadString();
                            reader.Read();
                            break;
                        case "Dead":
                            patient.Dead = reader.ReadString();
                            reader.Read();
                            break;
                        case "DateAdded":
                            patient.DateAdded = reader.ReadString();
                            reader.Read();
                            break;
                        case "MARITALSTATUS":
                            // These upper-case element names must arrive in capitals; a child
                            // named MaritalStatus, for instance, would be skipped.
                            patient.MARITALSTATUS = reader.ReadString();
                            reader.Read();
                            break;
                        case "ETHNICITY":
                            patient.ETHNICITY = reader.ReadString();
                            reader.Read();
                            break;
                        case "MAINLANGUAGE":
                            patient.MAINLANGUAGE = reader.ReadString();
                            reader.Read();
                            break;
                        case "INTERPRETERREQUIRED":
                            patient.INTERPRETERREQUIRED = reader.ReadString();
                            reader.Read();
                            break;
                        case "WORKTELEPHONE":
                            patient.WORKTELEPHONE = reader.ReadString();
                            reader.Read();
                            break;
                        case "EMAIL":
                            patient.EMAIL = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            Patients.Add(patient);
        }

        /// <summary>
        /// Reads Locations tag within XML from given reader
        /// </summary>
        /// <param name="reader"></param>
        private void PopulateLocation(XmlTextReader reader)
        {
            // One Location per element. LocationTypeID is kept as text and is not looked up in
            // LocationTypes, even though this same reader parses those.
            Location location = new Location();
            reader.Read();

            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DBID":
                            // DBID, GUID and RefID are copied just as for Users and Events, side
                            // by side, without this reader treating any of them as a key.
                            location.DBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "FileStatus":
                            location.FileStatus = reader.ReadString();
                            reader.Read();
                            break;
                        case "LocationName":
                            location.LocationName = reader.ReadString();
                            reader.Read();
                            break;
                        case "GUID":
                            location.GUID = reader.ReadString();
                            reader.Read();
                            break;
                        case "RefID":
                            location.RefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "NationalCode":
                            location.NationalCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "LocationTypeID":
                            location.LocationTypeID = reader.ReadString();
                            reader.Read();
                            break;
                        case "HouseNameFlat":
                            location.HouseNameFlat = reader.ReadString();
                            reader.Read();
                            break;
                        case "Street":
                            location.Street = reader.ReadString();
                            reader.Read();
                            break;
                        case "Village":
                            location.Village = reader.ReadString();
                            reader.Read();
                            break;
                        case "Town":
                            location.Town = reader.ReadString();
                            reader.Read();
                            break;
                        case "County":
                            location.County = reader.ReadString();
                            reader.Read();
                            break;
                        case "PostCode":
                            location.PostCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "Telephone1":
                            location.Telephone1 = reader.ReadString();
                            reader.Read();
                            break;
                        case "Telephone2":
                            location.Telephone2 = reader.ReadString();
                            reader.Read();
                            break;
                        case "Fax":
                            location.Fax = reader.ReadString();
                            reader.Read();
                            break;
                        case "Email":
                            location.Email = reader.ReadString();
                            reader.Read();
                            break;
                        case "Contact":
                            location.Contact = reader.ReadString();
                            reader.Read();
                            break;
                        case "Cypher":
                            location.Cypher = reader.ReadString();
                            reader.Read();
                            break;
                        case "Interchange":
                            location.Interchange = reader.ReadString();
                            reader.Read();
                            break;
                        case "SeniorPartner":
                            location.SeniorPartner = reader.ReadString();
                            reader.Read();
                            break;
                        case "PCTCode":
                            location.PCTCode = reader.ReadString();
                            reader.Read();
                            break;
                        case "PCGCode":
                            location.PCGCode = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Locations are inserted after Issues and well after LocationTypes, because
            // LoadParsedFiles fixes that order, whatever order the elements have in the XML.
            Locations.Add(location);
        }

        /// <summary>
        /// Reads Location types tag within XML from given reader
        /// </summary>
        /// <param name="reader"></param>
        private void PopulateLocationType(XmlTextReader reader)
        {
            // The shortest record here: five known children, with all others skipped.
            LocationType locationType = new LocationType();
            reader.Read();

            // For a LocationType with no child elements, the first Read lands either on its text,
            // which the else branch steps over, or directly on its end tag, so the loop ends and a
            // record with only default fields is still added.
            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "DBID":
                            locationType.DBID = reader.ReadString();
                            reader.Read();
                            break;
                        case "GUID":
                            locationType.GUID = reader.ReadString();
                            reader.Read();
                            break;
                        case "RefID":
                            locationType.RefID = reader.ReadString();
                            reader.Read();
                            break;
                        case "FileStatus":
                            locationType.FileStatus = reader.ReadString();
                            reader.Read();
                            break;
                        case "Description":
                            locationType.Description = reader.ReadString();
                            reader.Read();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            LocationTypes.Add(locationType);
        }
    }
}
