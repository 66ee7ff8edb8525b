/*
 * Loads flat XML export files from a configured folder into in-memory lists of record objects,
 * then hands those lists to an external-table builder. PrepareData drives a run.
 * ReadXmlToDbObjects opens each *.xml file and ParseXml scans it for record elements such as
 * Patient, Event or Medication. For each record, a matching Populate method copies the text of its
 * child elements into a new object and appends it to one of nine shared lists. ParseXmlString
 * feeds an in-memory string through the same parser into the same lists. The lists are only ever
 * appended to here, so each parse adds to what earlier parses produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Configuration;
using Evmeria.PrivoFen.Logging;
using Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Data.Perparation.ExternalTableBuilder;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;
namespace Evmeria.PrivoFen.Data.Loader.Perparation.Xml
{
	/// <summary>
	/// Instances hold state for their whole lifetime: the nine lists and the cached file scan. A
	/// new instance is how to start again with empty lists and a fresh scan of the folder.
	/// </summary>
	public class XmlToDbObject
	{
		/// <summary>
		/// Each list collects one record type. The Populate methods and the builder reach the lists
		/// through the properties below, so whichever list is assigned at the time they run is the
		/// one that is filled or read.
		/// </summary>
		List<Patient> m_Patients;
		List<Appointment> m_Appointments;
		List<PatientStatus> m_PatientStatus;
		List<Staff> m_Staff;
		List<Consultation> m_Consultations;
		List<Event> m_Events;
		List<Issue> m_Issues;
		List<Location> m_Locations;
		List<LocationType> m_LocationTypes;
		/// <summary>
		/// Null until FlatXmlFiles is first read. After that it caches the result of that scan, so
		/// files added to the folder later are not seen by this instance.
		/// </summary>
		string[] m_FlatXmlFiles;

		/// <summary>
		/// Creates every list empty so the Populate methods can append without null checks. The
		/// file array is left null so the folder is scanned only when first needed.
		/// </summary>
		public XmlToDbObject()
		{
			m_Patients = new List<Patient>();
			m_Consultations = new List<Consultation>();
			m_Events = new List<Event>();
			m_Issues = new List<Issue>();
			m_Locations = new List<Location>();
			m_LocationTypes = new List<LocationType>();
			m_PatientStatus = new List<PatientStatus>();
			m_Staff = new List<Staff>();
			m_Appointments = new List<Appointment> ();
		}

		public string FileLocation
		{
			// Read from appSettings on every access. The indexer returns null when the key is
			// absent, and FlatXmlFiles then passes that null to Directory.GetFiles, which throws
			// ArgumentNullException.
			get { return ConfigurationManager.AppSettings["BaseSaveLocation"]; }
		}
		
		public string FilesToCombine
		{
			// Comma-separated setting that Files splits. Like FileLocation, it is looked up again
			// on every access rather than cached.
			get { return ConfigurationManager.AppSettings["ExternalTablesToLoad"];	}
		}
		
		public string[] Files
		{
			// Splits on commas only and does no trimming: a value of "a,b, c" gives "a", "b" and "
			// c", and an empty value gives one empty string. When the setting is missing,
			// FilesToCombine is null and this access throws NullReferenceException.
			get { return FilesToCombine.Split (',');}
		}
		
		/// <summary>
		/// Filled by PopulatePatient, one entry per Patient element. Like the other list
		/// properties, the setter replaces the list object itself, so a list assigned here receives
		/// every record parsed afterwards.
		/// </summary>
		public List<Patient> Patients
		{
			get { return m_Patients; }
			set { m_Patients = value; }
		}
		
		/// <summary>
		/// Filled by PopulateAppointment, one entry per Appointment element.
		/// </summary>
		public List<Appointment> Appointments
		{
			get { return m_Appointments; }
			set { m_Appointments = value; }
		}
		
		/// <summary>
		/// Filled by PopulatePatientStatus, one entry per PatientStatus element.
		/// </summary>
		public List<PatientStatus> PatientStatus
		{
			get { return m_PatientStatus; }
			set { m_PatientStatus = value; }
		}
		
		/// <summary>
		/// Filled from elements named User by PopulateUser; no element named Staff is dispatched.
		/// </summary>
		public List<Staff> Staff
		{
			get { return m_Staff; }
			set { m_Staff = value; }
		}
		
		/// <summary>
		/// Filled by PopulateConsultation, one entry per Consultation element.
		/// </summary>
		public List<Consultation> Consultations
		{
			get { return m_Consultations; }
			set { m_Consultations = value; }
		}
		
		/// <summary>
		/// Filled by PopulateEvent, one entry per Event element.
		/// </summary>
		public List<Event> Events
		{
			get { return m_Events; }
			set { m_Events = value; }
		}
		
		/// <summary>
		/// Filled from elements named Medication by PopulateMedication; no element named Issue is
		/// dispatched.
		/// </summary>
		public List<Issue> Issues
		{
			get { return m_Issues; }
			set { m_Issues = value; }
		}
		
		/// <summary>
		/// Filled by PopulateLocation, one entry per Location element.
		/// </summary>
		public List<Location> Locations
		{
			get { return m_Locations; }
			set { m_Locations = value; }
		}
		
		/// <summary>
		/// Filled by PopulateLocationType, one entry per LocationType element.
		/// </summary>
		public List<LocationType> LocationTypes
		{
			get { return m_LocationTypes; }
			set { m_LocationTypes = value; }
		}
		
		public string[] FlatXmlFiles
		{
			get 
			{ 
				// The null check makes the directory scan run once per instance; every later read
				// reuses the same array.
				if (m_FlatXmlFiles == null) 
				{
					// AllDirectories includes every subfolder under BaseSaveLocation. A missing
					// folder makes GetFiles throw DirectoryNotFoundException. GetFiles does not
					// guarantee the order of the paths it returns, so the order of records within
					// each list can differ between runs.
					m_FlatXmlFiles = Directory.GetFiles(FileLocation, "*.xml", SearchOption.AllDirectories);
 				}
				return m_FlatXmlFiles; 
			}
		}
		
		/// <summary>
		/// Reading must finish before the builder is constructed, so that it receives lists that
		/// already hold every parsed record.
		/// </summary>
		public void PrepareData ()
		{
			// Nothing clears the lists. A second PrepareData on the same instance re-reads the
			// cached file set, appends each record again, and then builds.
			ReadXmlToDbObjects ();
			CombineDbObjectsToExternalTable ();
		}
		
		/// <summary>
		/// Passes all nine lists to the builder's constructor and then runs BuildExternalTable
		/// once. Each argument has a different element type, so swapping two arguments would not
		/// compile.
		/// </summary>
		private void CombineDbObjectsToExternalTable ()
		{
			Evmeria.PrivoFen.Data.Perparation.ExternalTableBuilder.ExternalTableBuilder builder = new Evmeria.PrivoFen.Data.Perparation.ExternalTableBuilder.ExternalTableBuilder (Patients, Consultations, Events, Issues, Locations, LocationTypes, PatientStatus, Staff, Appointments);
			builder.BuildExternalTable ();
		}
		
		/// <summary>
		/// Errors are caught per file, so a malformed or unreadable file is logged and the loop
		/// moves on to the next one. Records from that file that were completed before the failure
		/// stay in the lists. The record being parsed at the time is lost, because each Populate
		/// method appends only after reaching its record's end tag.
		/// </summary>
		private void ReadXmlToDbObjects ()
		{
			// This first access to FlatXmlFiles triggers the folder scan. It sits outside the try,
			// so a missing or unset folder ends the whole read with an exception instead of being
			// logged.
			Logger.LogInfo(this.ToString(), "About to read " + FlatXmlFiles.GetLength(0) + "files from xml folder", true);
			foreach (string file in FlatXmlFiles)
			{
				Logger.LogInfo (ToString (), "About to read " + file, true);
				try
				{
					// The using block disposes the reader, closing the file, even when parsing
					// throws.
					using (XmlTextReader reader = new XmlTextReader (file))
					{
						// With no resolver set, the reader does not fetch external DTDs or
						// entities that a file refers to.
						reader.XmlResolver = null;
						ParseXml (reader);
					}
				}
				catch (XmlException e)
				{
					// The catches run from specific to general, and the C# compiler rejects a
					// catch for Exception placed ahead of them. XmlException covers malformed
					// markup found part-way through a file.
					Logger.LogError (ToString (), "Xml Error reading flat xml file " + file + e.Message, false);
				}
				catch (IOException e)
				{
					// IOException, which includes FileNotFoundException, covers failures opening
					// or reading the file, for example if it was removed after the scan.
					Logger.LogError(ToString(), "IO Error reading flat xml file " + file + e.Message, false);
				}
				catch (Exception e)
				{
					// Any other exception raised while reading or populating is logged the same
					// way and does not stop the loop over the remaining files.
					Logger.LogError(ToString(), "Error reading flat xml file " + file + e.Message, false);
				}
			}
		}

		/// <summary>
		/// Runs the same parser over XML held in memory and adds the records to the same lists as
		/// file parsing. Nothing is caught here, so an XmlException reaches the caller. The
		/// external-table build is not started.
		/// </summary>
		public void ParseXmlString (string xml)
		{
			using (XmlTextReader reader = new XmlTextReader (new StringReader (xml)))
			{
				// Same resolver setting as for files, so a string referring to an external DTD is
				// not fetched either.
				reader.XmlResolver = null;
				ParseXml (reader);
			}
		}
		
		/// <summary>
		/// Walks every node in document order and acts only on start elements whose name matches a
		/// record type exactly, with case counting. Unmatched elements, such as a document root or
		/// grouping wrappers, are stepped into rather than skipped. Record elements are therefore
		/// found at any depth, for example Root, then Patients, then Patient.
		/// </summary>
		private void ParseXml (XmlTextReader reader)
		{
			// Each Populate method returns with the reader on its record's end tag, so this Read
			// moves past it to the next node. The loop ends when the input runs out.
			while (reader.Read ())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					// Record names that occur inside another record are not dispatched from here,
					// because that record's Populate method skips its unknown children itself.
					switch (reader.Name)
					{
						case "Event":
						{
							PopulateEvent (reader);
							break;
						}
						case "Appointment":
						{
							PopulateAppointment (reader);
							break;
						}
						case "Consultation":
						{
							PopulateConsultation (reader);
							break;
						}
						case "Location":
						{
							PopulateLocation (reader);
							break;
						}
						case "LocationType":
						{
							PopulateLocationType (reader);
							break;
						}
						case "Patient":
						{
							PopulatePatient (reader);
							break;
						}
						// Medication elements become Issue objects in the Issues list.
						case "Medication":
						{
							PopulateMedication (reader);
							break;
						}
						case "PatientStatus":
						{
							PopulatePatientStatus (reader);
							break;
						}
						// User elements become Staff objects in the Staff list.
						case "User":
						{
							PopulateUser (reader);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds one Appointment from the element the reader is on. The text of each recognised
		/// child is copied into the matching property and an unrecognised child is skipped with all
		/// its content. A child that appears twice leaves the later value, and a child missing from
		/// the XML leaves the property as the new object holds it. The reader must be on an
		/// Appointment start tag that has a separate end tag.
		/// </summary>
		private void PopulateAppointment (XmlTextReader reader)
		{
			Appointment item = new Appointment();
			// Moves off the record's start tag onto its first child node, so the loop below starts
			// inside the record.
			reader.Read ();

			// Stops at the first end tag met at this level, which is the record's own end tag.
			// This holds because every field branch consumes its child's end tag before the loop
			// checks again.
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "SlotID":
						{
							// ReadString returns the element's text and leaves the reader on the
							// field's end tag. For <SlotID>42</SlotID> it returns "42" and stops
							// on </SlotID>. It stops at the first markup inside the element, so
							// only the text before any nested element is captured.
							item.SlotID = reader.ReadString ();
							// Steps past the field's end tag. Without this Read, the loop
							// condition would see </SlotID> and end the record after its first
							// field.
							reader.Read ();
							break;
						}
						case "SiteID":
						{
							item.SiteID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Date":
						{
							item.Date = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "StartTime":
						{
							item.StartTime = reader.ReadString();
							reader.Read ();
							break;
						}
						case "Duration":
						{
							item.Duration = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Notes":
						{
							item.Notes = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Reason":
						{
							item.Reason = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "SessionName":
						{
							item.SessionName = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "SessionDBID":
						{
							item.SessionDBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Status":
						{
							item.Status = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HolderDBID":
						{
							item.HolderDBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HolderRefID":
						{
							item.HolderRefID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HolderTitle":
						{
							item.HolderTitle = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HolderFirstNames":
						{
							item.HolderFirstNames = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HolderLastName":
						{
							item.HolderLastName = reader.ReadString ();
							reader.Read ();
							break;
						}
						default:
						{
							// Skip moves past the unknown element and everything inside it to the
							// following node, so no extra Read is needed in this branch.
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					// Whitespace, comments and other non-element nodes between fields are stepped
					// over one node at a time.
					reader.Read ();
				}
			}

			// The record is appended only once its end tag is reached, so an exception part-way
			// through leaves no partial Appointment in the list.
			Appointments.Add (item);
		}
											
		/// <summary>
		/// Uses the same field loop as PopulateAppointment, filling a Staff object from a User
		/// element. Every value is stored as the raw element text with no conversion.
		/// </summary>
		private void PopulateUser (XmlTextReader reader)
		{
			Staff item = new Staff();
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "DBID":
						{
							item.DBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "RefID":
						{
							item.RefID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "GUID":
						{
							item.GUID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Mnemonic":
						{
							item.Mnemonic = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PCSUser":
						{
							item.PCSUser = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "ActiveALTATECUser":
						{
							item.ActiveALTATECUser = reader.ReadString();
							reader.Read ();
							break;
						}
						case "Title":
						{
							item.Title = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "FirstNames":
						{
							item.FirstNames = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "LastName":
						{
							item.LastName = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "CategoryDescription":
						{
							item.CategoryDescription = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "NationalCode":
						{
							item.NationalCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PrescriptionCode":
						{
							item.PrescriptionCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "GmcCode":
						{
							item.GmcCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Scripts":
						{
							item.Scripts = reader.ReadString();
							reader.Read ();
							break;
						}
						case "Consulter":
						{
							item.Consulter = reader.ReadString();
							reader.Read ();
							break;
						}
						case "ContractStart":
						{
							item.ContractStart = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Email":
						{
							item.Email = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "RoleDBID":
						{
							item.RoleDBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "RoleLocationID":
						{
							item.RoleLocationID = reader.ReadString();
							reader.Read ();
							break;
						}
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// Appends to the Staff list property, which CombineDbObjectsToExternalTable later
			// passes to the builder.
			Staff.Add (item);
		}
		
		/// <summary>
		/// Uses the same field loop for PatientStatus elements, with eight recognised fields.
		/// </summary>
		private void PopulatePatientStatus (XmlTextReader reader)
		{
			PatientStatus item = new PatientStatus();
			
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// Status records match PatientId with a lower-case d, as Event and Patient
						// do. Medication and Consultation expect PatientID, and because matching
						// is exact the casing has to follow each record type.
						case "PatientId":
						{
							item.PatientId = reader.ReadString();
							reader.Read ();
							break;
						}
						case "StatusDate":
						{
							item.StatusDate = reader.ReadString();
							reader.Read ();
							break;
						}
						// The element name CodeValue and the property it fills, CodeVaule, are
						// spelled differently here.
						case "CodeValue":
						{
							item.CodeVaule = reader.ReadString();
							reader.Read ();
							break;
						}
						case "CodeScheme":
						{
							item.CodeScheme = reader.ReadString();
							reader.Read ();
							break;
						}
						case "CodeTerm":
						{
							item.CodeTerm = reader.ReadString();
							reader.Read ();
							break;
						}
						case "PatientTypeValue":
						{
							item.PatientTypeValue = reader.ReadString();
							reader.Read ();
							break;
						}
						case "PatientTypeTerm":
						{
							item.PatientTypeTerm = reader.ReadString();
							reader.Read ();
							break;
						}
						case "PatientTypeScheme":
						{
							item.PatientTypeScheme = reader.ReadString();
							reader.Read ();
							break;
						}
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// Each PatientStatus element yields exactly one entry, even when none of its children
			// were recognised.
			PatientStatus.Add (item);
		}

		/// <summary>
		/// Uses the same field loop for Event elements. Every field, including dates and codes,
		/// stays the raw element text with no parsing or validation.
		/// </summary>
		private void PopulateEvent (XmlTextReader reader)
		{
			Event item = new Event ();
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "DBID":
						{
							item.DBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PatientId":
						{
							item.PatientId = reader.ReadString();
							reader.Read ();
							break;
						}
						case "GUID":
						{
							item.GUID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "RefID":
						{
							item.RefID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Abnormal":
						{
							// Like every other field, Abnormal is stored as text; no boolean or
							// numeric conversion happens here.
							item.Abnormal = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AssignedDate":
						{
							item.AssignedDate = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "FileStatus":
						{
							item.FileStatus = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PolicyID":
						{
							item.PolicyID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DatePart":
						{
							item.DatePart = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "OriginalAuthor":
						{
							item.OriginalAuthor = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AssignedTime":
						{
							item.AssignedTime = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AuthorID":
						{
							item.AuthorID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Episodicity":
						{
							item.Episodicity = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DisplayTerm":
						{
							item.DisplayTerm = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "EventType":
						{
							item.EventType = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "TermValue":
						{
							item.TermValue = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "TermScheme":
						{
							item.TermScheme = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "TermTerm":
						{
							item.TermTerm = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "CodeScheme":
						{
							item.CodeScheme = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "CodeValue":
						{
							item.CodeValue = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "CodeTerm":
						{
							item.CodeTerm = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "GroupID":
						{
							item.GroupID = reader.ReadString ();
							reader.Read ();
							break;
						}
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// Appends to the Events list only after the Event's end tag, keeping partly read
			// events out of the list.
			Events.Add (item);
		}
		
		/// <summary>
		/// Fills an Issue from a Medication element and recognises thirty-four child names, the
		/// most of any record type.
		/// </summary>
		private void PopulateMedication (XmlTextReader reader)
		{
			Issue item = new Issue();		
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "DBID":
						{
							item.DBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						// The tag is matched as PatientID with a capital D while the property is
						// PatientId. A PatientId tag inside Medication would be skipped as
						// unknown.
						case "PatientID":
						{
							item.PatientId = reader.ReadString();
							reader.Read ();
							break;
						}
						case "GUID":
						{
							item.GUID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "RefID":
						{
							item.RefID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "OldGUID":
						{
							item.OldGUID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AssignedDate":
						{
							item.AssignedDate = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "FileStatus":
						{
							item.FileStatus = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AuthorisedUserID":
						{
							item.AuthorisedUserID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DateLastIssue":
						{
							item.DateLastIssue = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "OriginalAuthor":
						{
							item.OriginalAuthor = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "IssueMethod":
						{
							item.IssueMethod = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DateRxExpire":
						{
							item.DateRxExpire = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Dosage":
						{
							item.Dosage = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Quantity":
						{
							item.Quantity = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "QuantityUnits":
						{
							item.QuantityUnits = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "QuantityRepresentation":
						{
							item.QuantityRepresentation = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Duration":
						{
							item.Duration = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "MixtureIndicator":
						{
							item.MixtureIndicator = reader.ReadString ();
							reader.Read ();
							break;
						}
						// The tag is DrugPreparationId while the property is DrugPreparationID.
						// The tag casing must stay as written for the value to be picked up.
						case "DrugPreparationId":
						{
							item.DrugPreparationID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PrescriptionType":
						{
							item.PrescriptionType = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DrugSource":
						{
							item.DrugSource = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "RxReviewDate":
						{
							item.RxReviewDate = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AuthorisedIssue":
						{
							item.AuthorisedIssue = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "IssueCount":
						{
							item.IssueCount = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Status":
						{
							item.Status = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DispenserID":
						{
							item.DispenserID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "EstimatedCost":
						{
							// Cost and quantity fields are kept as text, so no number format is
							// assumed or checked.
							item.EstimatedCost = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "IssuerID":
						{
							item.IssuerID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DrugPreparationValue":
						{
							item.DrugPreparationValue = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DrugPreparationScheme":
						{
							item.DrugPreparationScheme = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DrugPreparationTerm":
						{
							item.DrugPreparationTerm = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DrugPreparationOldCode":
						{
							item.DrugPreparationOldCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DrugPreparationMapCode":
						{
							item.DrugPreparationMapCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DrugPreparationMapScheme":
						{
							item.DrugPreparationMapScheme = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "MedicationOrIssue":
						{
							item.MedicationOrIssue = reader.ReadString ();
							reader.Read ();
							break;
						}
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// One Issue is appended per Medication element.
			Issues.Add (item);
		}
			
		/// <summary>
		/// Uses the same field loop for Consultation elements. Several children hold ids of other
		/// records, such as LocationID, UserID, AppointmentSlotID and EventDBID. They are stored as
		/// text with no check that the referenced record was parsed.
		/// </summary>
		private void PopulateConsultation (XmlTextReader reader)
		{
			Consultation item = new Consultation();
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "DBID":
						{
							item.DBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PatientID":
						{
							item.PatientID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "GUID":
						{
							item.GUID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "RefID":
						{
							item.RefID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "UserID":
						{
							item.UserID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AssignedDate":
						{
							item.AssignedDate = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "FileStatus":
						{
							item.FileStatus = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PolicyID":
						{
							item.PolicyID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DatePart":
						{
							item.DatePart = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "LocationID":
						{
							item.LocationID = reader.ReadString ();
							reader.Read ();
							break;	
						}
						case "LocationTypeID":
						{
							item.LocationTypeID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AccompanyingHCPID":
						{
							item.AccompanyingHCPID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "ConsultationType":
						{
							item.ConsultationType = reader.ReadString();
							reader.Read ();
							break;
						}
						case "Duration":
						{
							item.Duration = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "TravelTime":
						{
							item.TravelTime = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AppointmentSlotID":
						{
							item.AppointmentSlotID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "OriginalAuthorDBID":
						{
							item.OriginalAuthorDBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "OriginalAuthorSystemDate":
						{
							item.OriginalAuthorSystemDate = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "ConsultationElementDBID":
						{
							item.ConsultationElementDBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "ConsultationElementRefID":
						{
							item.ConsultationElementRefID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HeaderValue":
						{
							item.HeaderValue = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HeaderScheme":
						{
							item.HeaderScheme = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HeaderTerm":
						{
							item.HeaderTerm = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "EventDBID":
						{
							item.EventDBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// Appends the consultation whether or not the records it refers to appear anywhere in
			// the input.
			Consultations.Add (item);
		}
		
		/// <summary>
		/// Uses the same field loop for Patient elements, mapping name, address, contact and status
		/// children onto the Patient object.
		/// </summary>
		private void PopulatePatient (XmlTextReader reader)
		{
			Patient item = new Patient ();
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "DBID":
						{
							item.DBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PatientId":
						{
							item.PatientId = reader.ReadString();
							reader.Read ();
							break;
						}
						case "DateOfBirth":
						{
							item.DateOfBirth = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Title":
						{
							item.Title = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "FirstNames":
						{
							item.FirstNames = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "FamilyName":
						{
							item.FamilyName = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Sex":
						{
							item.Sex = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "CallingName":
						{
							item.CallingName = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PreviousNames":
						{
							item.PreviousNames = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AddressHouseNameFlat":
						{
							item.AddressHouseNameFlat = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AddressStreet":
						{
							item.AddressStreet = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AddressVillage":
						{
							item.AddressVillage = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AddressTown":
						{
							item.AddressTown = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AddressCounty":
						{
							item.AddressCounty = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "AddressPostCode":
						{
							item.AddressPostCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "HomeTelephone":
						{
							item.HomeTelephone = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "NHSNumber":
						{
							item.NHSNumber = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "MobilePhone":
						{
							item.MobilePhone = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DeductedDate":
						{
							item.DeductedDate = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DateOfDeath":
						{
							item.DateOfDeath = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Dead":
						{
							item.Dead = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "DateAdded":
						{
							item.DateAdded = reader.ReadString ();
							reader.Read ();
							break;
						}
						// The last six tags, MARITALSTATUS through EMAIL, are matched in upper
						// case. An element spelled Email or MaritalStatus inside a Patient would
						// be skipped as unknown.
						case "MARITALSTATUS":
						{
							item.MARITALSTATUS = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "ETHNICITY":
						{
							item.ETHNICITY = reader.ReadString();
							reader.Read ();
							break;
						}
						case "MAINLANGUAGE":
						{
							item.MAINLANGUAGE = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "INTERPRETERREQUIRED":
						{
							item.INTERPRETERREQUIRED = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "WORKTELEPHONE":
						{
							item.WORKTELEPHONE = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "EMAIL":
						{
							item.EMAIL = reader.ReadString ();
							reader.Read ();
							break;
						}
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// One Patient is appended per Patient element, and no check for an existing PatientId
			// or DBID is made, so repeated records produce repeated entries.
			Patients.Add (item);
		}
		
		/// <summary>
		/// Uses the same field loop for Location elements, covering address, contact and code
		/// fields. LocationTypeID is kept as text with no link made to the LocationTypes list.
		/// </summary>
		private void PopulateLocation (XmlTextReader reader)
		{
			Location item = new Location();
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "DBID":
						{
							item.DBID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "FileStatus":
						{
							item.FileStatus = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "LocationName":
						{
							item.LocationName = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "GUID":
						{
							item.GUID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "RefID":
						{
							item.RefID = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "NationalCode":
						{
							item.NationalCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "LocationTypeID":
						{
							item.LocationTypeID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "HouseNameFlat":
						{
							item.HouseNameFlat = reader.ReadString();
							reader.Read ();
							break;
						}
						case "Street":
						{
							item.Street = reader.ReadString();
							reader.Read ();
							break;
						}
						case "Village":
						{
							item.Village = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Town":
						{
							item.Town = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "County":
						{
							item.County = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PostCode":
						{
							item.PostCode = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Telephone1":
						{
							item.Telephone1 = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Telephone2":
						{
							item.Telephone2 = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Fax":
						{
							item.Fax = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Email":
						{
							item.Email = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Contact":
						{
							item.Contact = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Cypher":
						{
							item.Cypher = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "Interchange":
						{
							item.Interchange = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "SeniorPartner":
						{
							item.SeniorPartner = reader.ReadString ();
							reader.Read ();
							break;
						}
						case "PCTCode":
						{
							item.PCTCode = reader.ReadString();
							reader.Read ();
							break;
						}
						case "PCGCode":
						{
							item.PCGCode = reader.ReadString();
							reader.Read ();
							break;
						}
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// Appends the Location once its end tag is reached.
			Locations.Add (item);
		}
		
		/// <summary>
		/// The smallest record type, with five recognised fields; every other child of a
		/// LocationType element is skipped.
		/// </summary>
		private void PopulateLocationType (XmlTextReader reader)
		{
			LocationType item = new LocationType();
			reader.Read ();
			
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{				
						case "DBID":
						{
							item.DBID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "GUID":
						{
							item.GUID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "RefID":
						{
							item.RefID = reader.ReadString();
							reader.Read ();
							break;
						}
						case "FileStatus":
						{
							item.FileStatus = reader.ReadString();
							reader.Read ();
							break;
						}
						case "Description":
						{
							item.Description = reader.ReadString();
							reader.Read ();
							break;
						}														
						default:
						{
							reader.Skip ();
							break;
						}
					}
				}
				else
				{
					reader.Read ();
				}
			}
			
			// Appends the LocationType. As in every Populate method, the reader is left on the
			// record's end tag for ParseXml's next Read to move past.
			LocationTypes.Add (item);
		}
	}
}
