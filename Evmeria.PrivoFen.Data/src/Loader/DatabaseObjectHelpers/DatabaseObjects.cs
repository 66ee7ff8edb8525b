/*
 * Turns rows of an export into two record types, consultations and practice locations, and writes
 * each back out in three forms. A row is split by CSVHelper.ParseQuotedCSVRow, and its fields are
 * copied by position into string properties with no type conversion. From the stored values each
 * class can build a CREATE TABLE ... EXTERNAL statement naming a file, a positional INSERT
 * statement, or a fixed-width text line. The INSERT and the text line put every property through
 * the same width rule, padding with spaces and then clipping, so both rely on the getters never
 * returning null.
 */
using System;
using CyneRen.Core;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
	/// <summary>
	/// One consultation row from the export, held as strings exactly as read. No field is parsed or
	/// checked as a number or date.
	/// </summary>
	public class Consultation : IConsultation, PrivoFen.Data.DatabaseObjectHelpers.IDbObject
	{
	    #region Private member vars

	    /// <summary>
	    /// Null until assigned; reads go through the properties, which turn null into an empty
	    /// string.
	    /// </summary>
	    private string m_ConsultationElementRefID;
	    /// <summary>
	    /// Fields m_PatientID to m_EventDBID are filled in export order by PopulateMyProps, indices
	    /// 0 to 23. m_ConsultationElementRefID above is not among them and is set only through its
	    /// property.
	    /// </summary>
	    private string m_PatientID;
	    private string m_DBID;
	    private string m_RefID;
	    private string m_GUID;
	    private string m_FileStatus;
	    /// <summary>
	    /// Cut to 25 characters on output, although the external table declares it CHAR(50). A
	    /// 30-character value therefore loads into EXT_CONSULTATION whole but loses its last 5
	    /// characters in the text line and in the INSERT.
	    /// </summary>
	    private string m_AssignedDate;
	    private string m_DatePart;
	    private string m_UserID;
	    private string m_LocationID;
	    private string m_LocationTypeID;
	    private string m_AccompanyingHCPID;
	    private string m_ConsultationType;
	    private string m_Duration;
	    private string m_TravelTime;
	    private string m_AppointmentSlotID;
	    private string m_DataSource;
	    private string m_PolicyID;
	    private string m_OriginalAuthorDBID;
	    /// <summary>
	    /// Output width is 25 at offsets 318 to 342, the same width as AssignedDate and
	    /// AppointmentSlotID.
	    /// </summary>
	    private string m_OriginalAuthorSystemDate;
	    private string m_ConsultationElementDBID;
	    private string m_HeaderValue;
	    private string m_HeaderScheme;
	    /// <summary>
	    /// Given the widest slot, 200 characters, in both output forms, against CHAR(50) in the
	    /// external table.
	    /// </summary>
	    private string m_HeaderTerm;
	    private string m_EventDBID;

	    #endregion

	    /// <summary>
	    /// Builds the DDL text only; nothing here runs it. The 24 template columns follow the
	    /// positions PopulateMyProps reads, PATIENTID first and EVENTDBID last, so one field layout
	    /// fits both the external file and a row passed to the constructor.
	    /// </summary>
	    public static string CreateExternalTableCommand(string externalFilePath)
		{
			// ##filename## is the only placeholder in this template and is replaced on return.
			string stmt =
@"CREATE TABLE EXT_CONSULTATION EXTERNAL '##filename##'
(
PATIENTID INTEGER,
DBID INTEGER,
REFID INTEGER,
GUID CHAR(50),
FILESTATUS CHAR(50),
ASSIGNEDDATE CHAR(50),
DATEPART CHAR(50),
USERID INTEGER,
LOCATIONID INTEGER,
LOCATIONTYPEID INTEGER,
ACCOMPANYINGHCPID CHAR(50),
CONSULTATIONTYPE CHAR(50),
DURATION CHAR(50),
TRAVELTIME CHAR(50),
APPOINTMENTSLOTID CHAR(50),
DATASOURCE CHAR(50),
POLICYID INTEGER,
ORIGINALAUTHORDBID INTEGER,
ORIGINALAUTHORSYSTEMDATE CHAR(50),
CONSULTATIONELEMENTDBID CHAR(50),
HEADERVALUE CHAR(50),
HEADERSCHEME CHAR(50),
HEADERTERM CHAR(50),
EVENTDBID INTEGER
);";
			// The path is placed inside a single-quoted literal, so embedded quotes are doubled to
			// keep it there; a'b.csv becomes a''b.csv. A null path gives EXTERNAL ''.
			return stmt.Replace("##filename##", (externalFilePath ?? string.Empty).Replace("'", "''"));
		}

		/// <summary>
		/// Wraps a value as a SQL string literal. Doubling each embedded quote stops the value from
		/// closing the literal early, so it's becomes 'it''s' and null becomes ''.
		/// </summary>
		private static string SqlLiteral(string value)
		{
			// Callers pass values that are already cut to their slot width, and doubling happens
			// after the cut. A 15-character ID holding one quote therefore has 16 characters
			// between the outer quotes.
			return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
		}

		/// <summary>
		/// Splits one export row with CSVHelper and maps its fields by position. The row must give
		/// at least 24 fields, or PopulateMyProps throws IndexOutOfRangeException at p[23]. Fields
		/// after index 23 are ignored.
		/// </summary>
		public Consultation(string csvRow)
		{
			// Quoting and splitting rules belong to CSVHelper.ParseQuotedCSVRow; this class only
			// sees the resulting array.
			string[] cols = CSVHelper.ParseQuotedCSVRow(csvRow);
			// Each assignment goes through a setter. A null element in cols is stored as null and
			// becomes an empty string only when its getter is first read.
			PopulateMyProps(cols);
		}

		/// <summary>
		/// Leaves every field null. The getters still return empty strings, so ToString can run on
		/// a blank instance.
		/// </summary>
		public Consultation()
		{
		}

        #region properties

        /// <summary>
        /// Every getter below follows the same rule. A null or empty backing field is replaced with
        /// string.Empty and stored, so callers never get null and can chain PadRight or Substring
        /// directly.
        /// </summary>
        public string ConsultationElementRefID
	    {
            get
            {
                // An empty field also passes this test, so the assignment runs again on every read
                // of an empty value. It only changes state when the field was null.
                if (string.IsNullOrEmpty(m_ConsultationElementRefID))
                {
                    m_ConsultationElementRefID = string.Empty;
                }
                return m_ConsultationElementRefID;
            }
            // The setter stores the value unchanged, null included, and does no trimming. Leading
            // or trailing spaces are kept and count toward the width cut on output.
            set { m_ConsultationElementRefID = value; }
	    }

	    /// <summary>
	    /// First field of the row, index 0, and the first 15 characters of both the text line and
	    /// the INSERT.
	    /// </summary>
	    public string PatientID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_PatientID))
                {
                    m_PatientID = string.Empty;
                }
                return m_PatientID;
            }
            set { m_PatientID = value; }
	    }

	    /// <summary>
	    /// Index 1 of the row and second in the external table, but third in ToString and
	    /// ToInsertString, at offset 65 behind GUID.
	    /// </summary>
	    public string DBID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_DBID))
                {
                    m_DBID = string.Empty;
                }
                return m_DBID;
            }
            set { m_DBID = value; }
	    }

	    public string RefID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_RefID))
                {
                    m_RefID = string.Empty;
                }
                return m_RefID;
            }
            set { m_RefID = value; }
	    }

	    /// <summary>
	    /// Index 3 of the row; in both output forms it moves to second place, at offset 15 with
	    /// width 50.
	    /// </summary>
	    public string GUID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_GUID))
                {
                    m_GUID = string.Empty;
                }
                return m_GUID;
            }
            set { m_GUID = value; }
	    }

	    /// <summary>
	    /// Only 3 characters survive on output: "ACTIVE" would be written as "ACT", and "A" as "A"
	    /// followed by two spaces.
	    /// </summary>
	    public string FileStatus
	    {
            get
            {
                if (string.IsNullOrEmpty(m_FileStatus))
                {
                    m_FileStatus = string.Empty;
                }
                return m_FileStatus;
            }
            set { m_FileStatus = value; }
	    }

	    public string AssignedDate
	    {
            get
            {
                if (string.IsNullOrEmpty(m_AssignedDate))
                {
                    m_AssignedDate = string.Empty;
                }
                return m_AssignedDate;
            }
            set { m_AssignedDate = value; }
	    }

	    /// <summary>
	    /// Width 10 on output, at offsets 123 to 132 in the text line.
	    /// </summary>
	    public string DatePart
	    {
            get
            {
                if (string.IsNullOrEmpty(m_DatePart))
                {
                    m_DatePart = string.Empty;
                }
                return m_DatePart;
            }
            set { m_DatePart = value; }
	    }

	    /// <summary>
	    /// UserID, LocationID and LocationTypeID sit side by side at offsets 133, 148 and 163, 15
	    /// characters each, in the same order as the row.
	    /// </summary>
	    public string UserID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_UserID))
                {
                    m_UserID = string.Empty;
                }
                return m_UserID;
            }
            set { m_UserID = value; }
	    }

	    public string LocationID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_LocationID))
                {
                    m_LocationID = string.Empty;
                }
                return m_LocationID;
            }
            set { m_LocationID = value; }
	    }

	    public string LocationTypeID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_LocationTypeID))
                {
                    m_LocationTypeID = string.Empty;
                }
                return m_LocationTypeID;
            }
            set { m_LocationTypeID = value; }
	    }

	    /// <summary>
	    /// Declared CHAR(50) in the external table, unlike the INTEGER ids beside it. On output it
	    /// takes 15 characters at offsets 178 to 192.
	    /// </summary>
	    public string AccompanyingHCPID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_AccompanyingHCPID))
                {
                    m_AccompanyingHCPID = string.Empty;
                }
                return m_AccompanyingHCPID;
            }
            set { m_AccompanyingHCPID = value; }
	    }

	    public string ConsultationType
	    {
            get
            {
                if (string.IsNullOrEmpty(m_ConsultationType))
                {
                    m_ConsultationType = string.Empty;
                }
                return m_ConsultationType;
            }
            set { m_ConsultationType = value; }
	    }

	    /// <summary>
	    /// Duration and TravelTime each get 20 characters, at offsets 208 and 228.
	    /// </summary>
	    public string Duration
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Duration))
                {
                    m_Duration = string.Empty;
                }
                return m_Duration;
            }
            set { m_Duration = value; }
	    }

	    public string TravelTime
	    {
            get
            {
                if (string.IsNullOrEmpty(m_TravelTime))
                {
                    m_TravelTime = string.Empty;
                }
                return m_TravelTime;
            }
            set { m_TravelTime = value; }
	    }

	    /// <summary>
	    /// 25 characters on output, at offsets 248 to 272.
	    /// </summary>
	    public string AppointmentSlotID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_AppointmentSlotID))
                {
                    m_AppointmentSlotID = string.Empty;
                }
                return m_AppointmentSlotID;
            }
            set { m_AppointmentSlotID = value; }
	    }

	    public string DataSource
	    {
            get
            {
                if (string.IsNullOrEmpty(m_DataSource))
                {
                    m_DataSource = string.Empty;
                }
                return m_DataSource;
            }
            set { m_DataSource = value; }
	    }

	    /// <summary>
	    /// Index 16 of the row; its output slot is 15 characters at offsets 288 to 302.
	    /// </summary>
	    public string PolicyID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_PolicyID))
                {
                    m_PolicyID = string.Empty;
                }
                return m_PolicyID;
            }
            set { m_PolicyID = value; }
	    }

	    public string OriginalAuthorDBID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_OriginalAuthorDBID))
                {
                    m_OriginalAuthorDBID = string.Empty;
                }
                return m_OriginalAuthorDBID;
            }
            set { m_OriginalAuthorDBID = value; }
	    }

	    public string OriginalAuthorSystemDate
	    {
            get
            {
                if (string.IsNullOrEmpty(m_OriginalAuthorSystemDate))
                {
                    m_OriginalAuthorSystemDate = string.Empty;
                }
                return m_OriginalAuthorSystemDate;
            }
            set { m_OriginalAuthorSystemDate = value; }
	    }

	    public string ConsultationElementDBID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_ConsultationElementDBID))
                {
                    m_ConsultationElementDBID = string.Empty;
                }
                return m_ConsultationElementDBID;
            }
            set { m_ConsultationElementDBID = value; }
	    }

	    /// <summary>
	    /// Index 20; 15 characters on output at offset 358, though the external table allows 50.
	    /// </summary>
	    public string HeaderValue
	    {
            get
            {
                if (string.IsNullOrEmpty(m_HeaderValue))
                {
                    m_HeaderValue = string.Empty;
                }
                return m_HeaderValue;
            }
            set { m_HeaderValue = value; }
	    }

	    /// <summary>
	    /// Index 21; 20 characters on output, at offsets 373 to 392.
	    /// </summary>
	    public string HeaderScheme
	    {
            get
            {
                if (string.IsNullOrEmpty(m_HeaderScheme))
                {
                    m_HeaderScheme = string.Empty;
                }
                return m_HeaderScheme;
            }
            set { m_HeaderScheme = value; }
	    }

	    /// <summary>
	    /// Takes 200 characters at offsets 393 to 592, about a third of the 608-character line. A
	    /// shorter term is filled with spaces to that width.
	    /// </summary>
	    public string HeaderTerm
	    {
            get
            {
                if (string.IsNullOrEmpty(m_HeaderTerm))
                {
                    m_HeaderTerm = string.Empty;
                }
                return m_HeaderTerm;
            }
            set { m_HeaderTerm = value; }
	    }

	    /// <summary>
	    /// The last field read, index 23, and the last written, ending the text line at offset 607.
	    /// </summary>
	    public string EventDBID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_EventDBID))
                {
                    m_EventDBID = string.Empty;
                }
                return m_EventDBID;
            }
            set { m_EventDBID = value; }
        }

        #endregion

        /// <summary>
        /// The indices here define which export field lands in which property. Reordering these
        /// lines without changing the file layout swaps values silently, since every target is a
        /// string.
        /// </summary>
        private void PopulateMyProps(string[] p)
		{
			// The assignments run in index order. On a row with 10 fields, the properties for
			// indices 0 to 9 are already set when p[10] throws; the constructor does not catch the
			// exception, so no object is returned.
			this.PatientID = p[0];
			this.DBID = p[1];
			this.RefID = p[2];
			this.GUID = p[3];
			this.FileStatus = p[4];
			this.AssignedDate = p[5];
			this.DatePart = p[6];
			this.UserID = p[7];
			this.LocationID = p[8];
			this.LocationTypeID = p[9];
			this.AccompanyingHCPID = p[10];
			this.ConsultationType = p[11];
			this.Duration = p[12];
			this.TravelTime = p[13];
			this.AppointmentSlotID = p[14];
			this.DataSource = p[15];
			this.PolicyID = p[16];
			this.OriginalAuthorDBID = p[17];
			this.OriginalAuthorSystemDate = p[18];
			// Index 19 fills ConsultationElementDBID; no index feeds ConsultationElementRefID.
			this.ConsultationElementDBID = p[19];
			this.HeaderValue = p[20];
			this.HeaderScheme = p[21];
			this.HeaderTerm = p[22];
			this.EventDBID = p[23];
		}

		/// <summary>
		/// Produces one INSERT statement with 24 values and no trailing semicolon. Each value is
		/// cut to its fixed width first and quoted second, so every literal without embedded quotes
		/// has exactly its slot length between the quotes.
		/// </summary>
		public string ToInsertString()
		{ 
			// Values are positional, with no column list, so their order must match the
			// consultation table's column order. GUID comes second here, as in ToString. Every
			// value, numeric or not, goes out as a quoted string literal.
			return "insert into consultation values (" +
				SqlLiteral(PatientID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(GUID.PadRight(50).Substring(0,50)) + " , " +
				SqlLiteral(DBID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(RefID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(FileStatus.PadRight(3).Substring(0,3)) + " , " +
				SqlLiteral(AssignedDate.PadRight(25).Substring(0,25)) + " , " +
				SqlLiteral(DatePart.PadRight(10).Substring(0,10)) + " , " +
				SqlLiteral(UserID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(LocationID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(LocationTypeID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(AccompanyingHCPID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(ConsultationType.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(Duration.PadRight(20).Substring(0,20)) + " , " +
				SqlLiteral(TravelTime.PadRight(20).Substring(0,20)) + " , " +
				SqlLiteral(AppointmentSlotID.PadRight(25).Substring(0,25)) + " , " +
				SqlLiteral(DataSource.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(PolicyID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(OriginalAuthorDBID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(OriginalAuthorSystemDate.PadRight(25).Substring(0,25)) + " , " +
				SqlLiteral(ConsultationElementDBID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(HeaderValue.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(HeaderScheme.PadRight(20).Substring(0,20)) + " , " +
				SqlLiteral(HeaderTerm.PadRight(200).Substring(0,200)) + " , " +
				SqlLiteral(EventDBID.PadRight(15).Substring(0,15)) + 
				")";
		}

		/// <summary>
		/// Builds one fixed-width line of 608 characters, with no separators and no line break; any
		/// terminator is added by the caller. Offsets are running sums of the widths, so PatientID
		/// sits at 0-14, GUID at 15-64 and DBID at 65-79.
		/// </summary>
		public override string ToString()
		{ 
			// Each field is padded with spaces before it is cut. A short value fills its slot:
			// PatientID "123" becomes "123" plus twelve spaces. A long one is clipped to its
			// width, so a 60-character GUID keeps its first 50. Changing any width moves every
			// field after it.
			return
				PatientID.PadRight(15).Substring(0,15) + 
				GUID.PadRight(50).Substring(0,50) + 
				DBID.PadRight(15).Substring(0,15) + 
				RefID.PadRight(15).Substring(0,15) + 
				FileStatus.PadRight(3).Substring(0,3) + 
				AssignedDate.PadRight(25).Substring(0,25) + 
				DatePart.PadRight(10).Substring(0,10) + 
				UserID.PadRight(15).Substring(0,15) + 
				LocationID.PadRight(15).Substring(0,15) + 
				LocationTypeID.PadRight(15).Substring(0,15) + 
				AccompanyingHCPID.PadRight(15).Substring(0,15) + 
				ConsultationType.PadRight(15).Substring(0,15) + 
				Duration.PadRight(20).Substring(0,20) + 
				TravelTime.PadRight(20).Substring(0,20) + 
				AppointmentSlotID.PadRight(25).Substring(0,25) + 
				DataSource.PadRight(15).Substring(0,15) + 
				PolicyID.PadRight(15).Substring(0,15) + 
				OriginalAuthorDBID.PadRight(15).Substring(0,15) + 
				OriginalAuthorSystemDate.PadRight(25).Substring(0,25) + 
				ConsultationElementDBID.PadRight(15).Substring(0,15) + 
				HeaderValue.PadRight(15).Substring(0,15) + 
				HeaderScheme.PadRight(20).Substring(0,20) + 
				HeaderTerm.PadRight(200).Substring(0,200) + 
				EventDBID.PadRight(15).Substring(0,15);
		}
	}

	/// <summary>
	/// One practice-location row from the export, held as strings, with the same normalising
	/// getters and output formats as Consultation.
	/// </summary>
	public class Location : ILocation, PrivoFen.Data.DatabaseObjectHelpers.IDbObject
	{
	    #region Private member vars

	    /// <summary>
	    /// m_DBID to m_Telephone2 are the 14 fields filled from a row. m_NationalCode and the
	    /// fields after it are reached only through setters or direct writes.
	    /// </summary>
	    private string m_DBID;
	    private string m_RefID;
	    private string m_GUID;
	    private string m_FileStatus;
	    private string m_LocationName;
	    private string m_LocationTypeID;
	    private string m_HouseNameFlat;
	    private string m_Street;
	    private string m_Village;
	    private string m_Town;
	    private string m_County;
	    private string m_PostCode;
	    private string m_Telephone1;
	    private string m_Telephone2;
	    /// <summary>
	    /// Width 8 on output, the narrowest of the extra fields: "ABC12345X" would be written as
	    /// "ABC12345".
	    /// </summary>
	    private string m_NationalCode;
	    /// <summary>
	    /// m_PCGCode through m_Fax are public, so they can be written without going through the
	    /// property. The getter still turns a null written that way into an empty string.
	    /// </summary>
	    public string m_PCGCode;
	    public string m_PCTCode;
	    public string m_SeniorPartner;
	    public string m_Interchange;
	    public string m_Cypher;
	    public string m_Contact;
	    public string m_Email;
	    public string m_Fax;
	    #endregion


	    /// <summary>
	    /// Declares 14 columns, the same count of fields that PopulateMyProps reads from a row.
	    /// </summary>
	    public static string CreateExternalTableCommand(string externalFilePath)
		{
			// The template has 14 columns, in the order PopulateMyProps reads them. Unlike
			// EXT_CONSULTATION, every column after REFID is CHAR(50), LOCATIONTYPEID included.
			string stmt =
@"CREATE TABLE EXT_LOCATION EXTERNAL '##filename##'
(
DBID INTEGER,
REFID INTEGER,
GUID CHAR(50),
FILESTATUS CHAR(50),
LOCATIONNAME CHAR(50),
LOCATIONTYPEID CHAR(50),
HOUSENAMEFLAT CHAR(50),
STREET CHAR(50),
VILLAGE CHAR(50),
TOWN CHAR(50),
COUNTY CHAR(50),
POSTCODE CHAR(50),
TELEPHONE1 CHAR(50),
TELEPHONE2 CHAR(50)
);";
			// Quoting works as in Consultation: doubled quotes keep the path inside the literal,
			// and null gives an empty path.
			return stmt.Replace("##filename##", (externalFilePath ?? string.Empty).Replace("'", "''"));
		}

		/// <summary>
		/// Quotes the same way as Consultation.SqlLiteral, but each class keeps its own private
		/// copy, so a change to one does not reach the other.
		/// </summary>
		private static string SqlLiteral(string value)
		{
			// Doubling comes after the width cut, so a 100-character Street containing two quotes
			// is sent as 102 characters between the outer quotes.
			return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
		}

		/// <summary>
		/// Needs a row that splits into at least 14 fields, indices 0 to 13; any later fields are
		/// ignored.
		/// </summary>
		public Location(string csvRow)
		{
			// Parsing and mapping follow the same path as Consultation(string); only the required
			// field count differs.
			string[] cols = CSVHelper.ParseQuotedCSVRow(csvRow);
			PopulateMyProps(cols);
		}

		/// <summary>
		/// Leaves all 23 fields null, the nine beyond the row fields included. ToString on a blank
		/// instance still yields 1211 spaces.
		/// </summary>
		public Location()
		{
		}

        #region properties

        /// <summary>
        /// The getters here share the Consultation rule: null or empty becomes string.Empty and is
        /// stored back.
        /// </summary>
        public string DBID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_DBID))
                {
                    m_DBID = string.Empty;
                }
                return m_DBID;
            }
            set { m_DBID = value; }
	    }

		public string RefID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_RefID))
                {
                    m_RefID = string.Empty;
                }
                return m_RefID;
            }
            set { m_RefID = value; }
	    }

		public string GUID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_GUID))
                {
                    m_GUID = string.Empty;
                }
                return m_GUID;
            }
            set { m_GUID = value; }
	    }

		public string FileStatus
	    {
            get
            {
                if (string.IsNullOrEmpty(m_FileStatus))
                {
                    m_FileStatus = string.Empty;
                }
                return m_FileStatus;
            }
            set { m_FileStatus = value; }
	    }

		/// <summary>
		/// Width 100 on output, at offsets 83 to 182, against CHAR(50) in EXT_LOCATION.
		/// </summary>
		public string LocationName
	    {
            get
            {
                if (string.IsNullOrEmpty(m_LocationName))
                {
                    m_LocationName = string.Empty;
                }
                return m_LocationName;
            }
            set { m_LocationName = value; }
	    }

		public string LocationTypeID
	    {
            get
            {
                if (string.IsNullOrEmpty(m_LocationTypeID))
                {
                    m_LocationTypeID = string.Empty;
                }
                return m_LocationTypeID;
            }
            set { m_LocationTypeID = value; }
	    }

		public string HouseNameFlat
	    {
            get
            {
                if (string.IsNullOrEmpty(m_HouseNameFlat))
                {
                    m_HouseNameFlat = string.Empty;
                }
                return m_HouseNameFlat;
            }
            set { m_HouseNameFlat = value; }
	    }

		public string Street
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Street))
                {
                    m_Street = string.Empty;
                }
                return m_Street;
            }
            set { m_Street = value; }
	    }

		public string Village
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Village))
                {
                    m_Village = string.Empty;
                }
                return m_Village;
            }
            set { m_Village = value; }
	    }

		public string Town
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Town))
                {
                    m_Town = string.Empty;
                }
                return m_Town;
            }
            set { m_Town = value; }
	    }

		public string County
	    {
            get
            {
                if (string.IsNullOrEmpty(m_County))
                {
                    m_County = string.Empty;
                }
                return m_County;
            }
            set { m_County = value; }
	    }

		/// <summary>
		/// Width 15 at offsets 698 to 712. A postcode with an inner space keeps it, since nothing
		/// trims.
		/// </summary>
		public string PostCode
	    {
            get
            {
                if (string.IsNullOrEmpty(m_PostCode))
                {
                    m_PostCode = string.Empty;
                }
                return m_PostCode;
            }
            set { m_PostCode = value; }
	    }

		public string Telephone1
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Telephone1))
                {
                    m_Telephone1 = string.Empty;
                }
                return m_Telephone1;
            }
            set { m_Telephone1 = value; }
	    }

		public string Telephone2
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Telephone2))
                {
                    m_Telephone2 = string.Empty;
                }
                return m_Telephone2;
            }
            set { m_Telephone2 = value; }
	    }

	    /// <summary>
	    /// The first of the nine properties that no row index feeds. It reads as empty unless set,
	    /// so on a Location built from a row its 8-character slot at offset 913 is all spaces.
	    /// </summary>
	    public string NationalCode
	    {
            get
            {
                if (string.IsNullOrEmpty(m_NationalCode))
                {
                    m_NationalCode = string.Empty;
                }
                return m_NationalCode;
            }
            set { m_NationalCode = value; }
	    }

	    public string PCGCode
	    {
            get
            {
                if (string.IsNullOrEmpty(m_PCGCode))
                {
                    m_PCGCode = string.Empty;
                }
                return m_PCGCode;
            }
            set { m_PCGCode = value; }
	    }

	    public string PCTCode
	    {
            get
            {
                if (string.IsNullOrEmpty(m_PCTCode))
                {
                    m_PCTCode = string.Empty;
                }
                return m_PCTCode;
            }
            set { m_PCTCode = value; }
	    }

	    /// <summary>
	    /// A 30-character slot at offsets 941 to 970.
	    /// </summary>
	    public string SeniorPartner
	    {
            get
            {
                if (string.IsNullOrEmpty(m_SeniorPartner))
                {
                    m_SeniorPartner = string.Empty;
                }
                return m_SeniorPartner;
            }
            set { m_SeniorPartner = value; }
	    }

	    public string Interchange
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Interchange))
                {
                    m_Interchange = string.Empty;
                }
                return m_Interchange;
            }
            set { m_Interchange = value; }
	    }

	    public string Cypher
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Cypher))
                {
                    m_Cypher = string.Empty;
                }
                return m_Cypher;
            }
            set { m_Cypher = value; }
	    }

	    public string Contact
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Contact))
                {
                    m_Contact = string.Empty;
                }
                return m_Contact;
            }
            set { m_Contact = value; }
	    }

	    /// <summary>
	    /// 100 characters at offset 1011. Fax follows at 1111 and closes the line at offset 1210.
	    /// </summary>
	    public string Email
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Email))
                {
                    m_Email = string.Empty;
                }
                return m_Email;
            }
            set { m_Email = value; }
	    }

	    public string Fax
	    {
            get
            {
                if (string.IsNullOrEmpty(m_Fax))
                {
                    m_Fax = string.Empty;
                }
                return m_Fax;
            }
            set { m_Fax = value; }
        }
        #endregion

        /// <summary>
        /// Reads fields 0 to 13 by position. NationalCode through Fax are set only through their
        /// properties and otherwise read as empty.
        /// </summary>
        private void PopulateMyProps(string[] p)
		{
			// As in Consultation, the assignments run in index order. A 12-field row sets DBID
			// through PostCode before p[12] throws, and no object is returned.
			this.DBID = p[0];
			this.RefID = p[1];
			this.GUID = p[2];
			this.FileStatus = p[3];
			this.LocationName = p[4];
			this.LocationTypeID = p[5];
			this.HouseNameFlat = p[6];
			this.Street = p[7];
			this.Village = p[8];
			this.Town = p[9];
			this.County = p[10];
			this.PostCode = p[11];
			this.Telephone1 = p[12];
			// Index 13 is the last one read; a fifteenth or later field never reaches a property.
			this.Telephone2 = p[13];
		}

		/// <summary>
		/// Writes 23 values into the location table, while EXT_LOCATION has 14 columns. The extra
		/// nine come from properties a row never fills, so a Location built from a row sends, for
		/// example, NationalCode as eight spaces in quotes.
		/// </summary>
		public string ToInsertString()
		{ 
			// Positional insert into location with 23 values, in the same order as ToString, all
			// written as quoted literals.
			return "insert into location values (" +
				SqlLiteral(DBID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(RefID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(GUID.PadRight(50).Substring(0,50)) + " , " +
				SqlLiteral(FileStatus.PadRight(3).Substring(0,3)) + " , " +
				SqlLiteral(LocationName.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(LocationTypeID.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(HouseNameFlat.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(Street.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(Village.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(Town.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(County.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(PostCode.PadRight(15).Substring(0,15)) + " , " +
				SqlLiteral(Telephone1.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(Telephone2.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(NationalCode.PadRight(8).Substring(0,8)) + " , " +
				SqlLiteral(PCGCode.PadRight(10).Substring(0,10)) + " , " +
				SqlLiteral(PCTCode.PadRight(10).Substring(0,10)) + " , " +
				SqlLiteral(SeniorPartner.PadRight(30).Substring(0,30)) + " , " +
				SqlLiteral(Interchange.PadRight(10).Substring(0,10)) + " , " +
				SqlLiteral(Cypher.PadRight(10).Substring(0,10)) + " , " +
				SqlLiteral(Contact.PadRight(20).Substring(0,20)) + " , " +
				SqlLiteral(Email.PadRight(100).Substring(0,100)) + " , " +
				SqlLiteral(Fax.PadRight(100).Substring(0,100)) + 
				")";
		}

		/// <summary>
		/// A Location built from a row ends with 298 spaces: the 8+10+10+30+10+10+20+100+100
		/// characters of the nine unfilled slots, starting at offset 913.
		/// </summary>
		public override string ToString()
		{ 
			// Same layout rule as Consultation.ToString. The widths add up to 1211 characters per
			// line, LocationName starts at offset 83, and NationalCode through Fax follow the two
			// telephone fields in the order written here.
			return
				DBID.PadRight(15).Substring(0,15) + 
				RefID.PadRight(15).Substring(0,15) + 
				GUID.PadRight(50).Substring(0,50) + 
				FileStatus.PadRight(3).Substring(0,3) + 
				LocationName.PadRight(100).Substring(0,100) + 
				LocationTypeID.PadRight(15).Substring(0,15) + 
				HouseNameFlat.PadRight(100).Substring(0,100) + 
				Street.PadRight(100).Substring(0,100) + 
				Village.PadRight(100).Substring(0,100) + 
				Town.PadRight(100).Substring(0,100) + 
				County.PadRight(100).Substring(0,100) + 
				PostCode.PadRight(15).Substring(0,15) + 
				Telephone1.PadRight(100).Substring(0,100) + 
				Telephone2.PadRight(100).Substring(0,100) + 
				NationalCode.PadRight(8).Substring(0,8) + 
				PCGCode.PadRight(10).Substring(0,10) + 
				PCTCode.PadRight(10).Substring(0,10) + 
				SeniorPartner.PadRight(30).Substring(0,30) + 
				Interchange.PadRight(10).Substring(0,10) + 
				Cypher.PadRight(10).Substring(0,10) + 
				Contact.PadRight(20).Substring(0,20) + 
				Email.PadRight(100).Substring(0,100) + 
				Fax.PadRight(100).Substring(0,100);
		}
 	}
}
