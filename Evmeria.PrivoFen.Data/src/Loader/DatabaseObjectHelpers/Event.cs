/*
 * Holds one event record as 26 text fields, filled either from a quoted export row or by setting
 * properties after the parameterless constructor. A row is split by CSVHelper.ParseQuotedCSVRow
 * and then assigned by index in PopulateMyProps. The same fields are written out either as an SQL
 * insert statement, where each value is padded, cut and quoted, or as one fixed-width line.
 * CreateExternalTableCommand is static and uses no instance state; it only fills a file path into
 * a fixed table definition.
 */
using System;
using CyneRen.Core;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
	#region Event

	/// <summary>
	/// Fields map by position from the export row, in the same order as the external table columns,
	/// the insert values and the fixed-width line.
	/// </summary>
	public class Event : IEvent, IDbObject
	{
		/// <summary>
		/// Each backing field stays null until it is set or its property is first read. Reading the
		/// property writes an empty string into the field, so a getter changes state.
		/// </summary>
		private string m_PatientId;
		/// <summary>
		/// Like every property here, the getter stores an empty string in place of null, so the
		/// formatters can call string methods without a null check.
		/// </summary>
		public string PatientId
		{
			get
			{
				// IsNullOrEmpty also matches an empty string, which is then reassigned to
				// String.Empty with no visible change.
				if (String.IsNullOrEmpty(m_PatientId))
					m_PatientId = String.Empty;
				return m_PatientId;
			}
			// The setter stores exactly what it is given, null included. A field set to null reads
			// back as empty on its next read.
			set { m_PatientId = value; }
		}

		private string m_GUID;
		public string GUID
		{
			get
			{
				if (String.IsNullOrEmpty(m_GUID))
					m_GUID = String.Empty;
				return m_GUID;
			}
			set { m_GUID = value; }
		}

		private string m_DBID;
		/// <summary>
		/// Kept as the raw export text. No numeric parsing happens in this class, so a non-numeric
		/// value passes through to both formatters unchanged.
		/// </summary>
		public string DBID
		{
			get
			{
				if (String.IsNullOrEmpty(m_DBID))
					m_DBID = String.Empty;
				return m_DBID;
			}
			set { m_DBID = value; }
		}

		private string m_RefID;
		public string RefID
		{
			get
			{
				if (String.IsNullOrEmpty(m_RefID))
					m_RefID = String.Empty;
				return m_RefID;
			}
			set { m_RefID = value; }
		}

		private string m_GroupID;
		public string GroupID
		{
			get
			{
				if (String.IsNullOrEmpty(m_GroupID))
					m_GroupID = String.Empty;
				return m_GroupID;
			}
			set { m_GroupID = value; }
		}

		private string m_Abnormal;
		public string Abnormal
		{
			get
			{
				if (String.IsNullOrEmpty(m_Abnormal))
					m_Abnormal = String.Empty;
				return m_Abnormal;
			}
			set { m_Abnormal = value; }
		}

		private string m_AssignedDate;
		/// <summary>
		/// No date parsing is done; the text is only padded or cut to 25 characters by the
		/// formatters.
		/// </summary>
		public string AssignedDate
		{
			get
			{
				if (String.IsNullOrEmpty(m_AssignedDate))
					m_AssignedDate = String.Empty;
				return m_AssignedDate;
			}
			set { m_AssignedDate = value; }
		}

		private string m_FileStatus;
		public string FileStatus
		{
			get
			{
				if (String.IsNullOrEmpty(m_FileStatus))
					m_FileStatus = String.Empty;
				return m_FileStatus;
			}
			set { m_FileStatus = value; }
		}

		private string m_PolicyID;
		public string PolicyID
		{
			get
			{
				if (String.IsNullOrEmpty(m_PolicyID))
					m_PolicyID = String.Empty;
				return m_PolicyID;
			}
			set { m_PolicyID = value; }
		}

		private string m_DatePart;
		public string DatePart
		{
			get
			{
				if (String.IsNullOrEmpty(m_DatePart))
					m_DatePart = String.Empty;
				return m_DatePart;
			}
			set { m_DatePart = value; }
		}

		private string m_OriginalAuthor;
		public string OriginalAuthor
		{
			get
			{
				if (String.IsNullOrEmpty(m_OriginalAuthor))
					m_OriginalAuthor = String.Empty;
				return m_OriginalAuthor;
			}
			set { m_OriginalAuthor = value; }
		}

		private string m_AssignedTime;
		public string AssignedTime
		{
			get
			{
				if (String.IsNullOrEmpty(m_AssignedTime))
					m_AssignedTime = String.Empty;
				return m_AssignedTime;
			}
			set { m_AssignedTime = value; }
		}

		private string m_AuthorID;
		public string AuthorID
		{
			get
			{
				if (String.IsNullOrEmpty(m_AuthorID))
					m_AuthorID = String.Empty;
				return m_AuthorID;
			}
			set { m_AuthorID = value; }
		}

		private string m_DataSource;
		public string DataSource
		{
			get
			{
				if (String.IsNullOrEmpty(m_DataSource))
					m_DataSource = String.Empty;
				return m_DataSource;
			}
			set { m_DataSource = value; }
		}

		private string m_Episodicity;
		public string Episodicity
		{
			get
			{
				if (String.IsNullOrEmpty(m_Episodicity))
					m_Episodicity = String.Empty;
				return m_Episodicity;
			}
			set { m_Episodicity = value; }
		}

		private string m_DisplayTerm;
		public string DisplayTerm
		{
			get
			{
				if (String.IsNullOrEmpty(m_DisplayTerm))
					m_DisplayTerm = String.Empty;
				return m_DisplayTerm;
			}
			set { m_DisplayTerm = value; }
		}

		private string m_TemplateID;
		public string TemplateID
		{
			get
			{
				if (String.IsNullOrEmpty(m_TemplateID))
					m_TemplateID = String.Empty;
				return m_TemplateID;
			}
			set { m_TemplateID = value; }
		}

		private string m_EventType;
		public string EventType
		{
			get
			{
				if (String.IsNullOrEmpty(m_EventType))
					m_EventType = String.Empty;
				return m_EventType;
			}
			set { m_EventType = value; }
		}

		private string m_GMS;
		public string GMS
		{
			get
			{
				if (String.IsNullOrEmpty(m_GMS))
					m_GMS = String.Empty;
				return m_GMS;
			}
			set { m_GMS = value; }
		}

		private string m_TemplateInstanceID;
		public string TemplateInstanceID
		{
			get
			{
				if (String.IsNullOrEmpty(m_TemplateInstanceID))
					m_TemplateInstanceID = String.Empty;
				return m_TemplateInstanceID;
			}
			set { m_TemplateInstanceID = value; }
		}

		private string m_TermValue;
		public string TermValue
		{
			get
			{
				if (String.IsNullOrEmpty(m_TermValue))
					m_TermValue = String.Empty;
				return m_TermValue;
			}
			set { m_TermValue = value; }
		}

		private string m_TermScheme;
		public string TermScheme
		{
			get
			{
				if (String.IsNullOrEmpty(m_TermScheme))
					m_TermScheme = String.Empty;
				return m_TermScheme;
			}
			set { m_TermScheme = value; }
		}

		private string m_TermTerm;
		public string TermTerm
		{
			get
			{
				if (String.IsNullOrEmpty(m_TermTerm))
					m_TermTerm = String.Empty;
				return m_TermTerm;
			}
			set { m_TermTerm = value; }
		}

		private string m_CodeScheme;
		public string CodeScheme
		{
			get
			{
				if (String.IsNullOrEmpty(m_CodeScheme))
					m_CodeScheme = String.Empty;
				return m_CodeScheme;
			}
			set { m_CodeScheme = value; }
		}

		private string m_CodeValue;
		public string CodeValue
		{
			get
			{
				if (String.IsNullOrEmpty(m_CodeValue))
					m_CodeValue = String.Empty;
				return m_CodeValue;
			}
			set { m_CodeValue = value; }
		}

		private string m_CodeTerm;
		public string CodeTerm
		{
			get
			{
				if (String.IsNullOrEmpty(m_CodeTerm))
					m_CodeTerm = String.Empty;
				return m_CodeTerm;
			}
			set { m_CodeTerm = value; }
		}


		/// <summary>
		/// The row needs at least 26 fields. Fewer makes PopulateMyProps throw
		/// IndexOutOfRangeException, and any field beyond index 25 is dropped.
		/// </summary>
		public Event(string csvRow)
		{
			// The parser drops the first and last character and then splits on quote-comma-quote.
			// A row of two quote marks gives one empty field, so PopulateMyProps throws at p[1]. A
			// row shorter than two characters makes the Substring inside the parser throw
			// ArgumentOutOfRangeException. A quote-comma-quote inside a value splits it in two and
			// moves every later value one index along.
			var fields = CSVHelper.ParseQuotedCSVRow(csvRow);
			// Must run after parsing. Its setters are the only step that copies row values into
			// the fields.
			PopulateMyProps(fields);
		}

		/// <summary>
		/// Leaves every field null. Each getter then returns an empty string, so ToString gives 988
		/// spaces and ToInsertString gives 26 quoted runs of blanks.
		/// </summary>
		public Event(){}

		/// <summary>
		/// The path is put inside a quoted SQL string, so its single quotes are doubled; C:\a'b
		/// becomes C:\a''b.
		/// </summary>
		public static string CreateExternalTableCommand(string externalFilePath)
		{
			// Verbatim string whose ##filename## placeholder appears once, inside single quotes.
			// The column order here follows the index order used in PopulateMyProps.
			var sql =
@"CREATE TABLE EXT_EVENT EXTERNAL '##filename##'
(
PATIENTID INTEGER,
GUID CHAR(50),
DBID INTEGER,
REFID INTEGER,
GROUPID INTEGER,
ABNORMAL CHAR(255),
ASSIGNEDDATE DATE,
FILESTATUS INTEGER,
POLICYID INTEGER,
DATEPART CHAR(50),
ORIGINALAUTHOR CHAR(50),
ASSIGNEDTIME CHAR(50),
AUTHORID CHAR(50),
DATASOURCE CHAR(50),
EPISODICITY CHAR(50),
DISPLAYTERM CHAR(50),
TEMPLATEID CHAR(50),
EVENTTYPE CHAR(50),
GMS CHAR(50),
TEMPLATEINSTANCEID CHAR(50),
TERMVALUE CHAR(50),
TERMSCHEME CHAR(50),
TERMTERM CHAR(50),
CODESCHEME CHAR(50),
CODEVALUE CHAR(50),
CODETERM CHAR(50)
);";
			// Calling Replace on a null path throws NullReferenceException. A path with no single
			// quote, such as C:\data\event.csv, is inserted unchanged.
			return sql.Replace("##filename##", externalFilePath.Replace("'", "''"));
		}

		/// <summary>
		/// Wraps the value in single quotes and doubles inner ones, so a term like Parkinson's
		/// stays one literal.
		/// </summary>
		private static string SqlLiteral(string value)
		{
			// The value always comes from a getter, so it is never null here. The formatter pads
			// and cuts each value before calling this method, so a quote pair is never split by
			// the cut. A doubled quote does make the literal longer than its width: a 15-character
			// PatientId with one apostrophe ends up as 16 characters between the quotes.
			return "'" + value.Replace("'", "''") + "'";
		}

		/// <summary>
		/// The indexes follow the export's column order. Reordering them without reordering the
		/// export shifts every value into the wrong property.
		/// </summary>
		private void PopulateMyProps(string[] p)
		{
			// Each index is assigned through the property setter. An empty field in the row stays
			// an empty string and is never turned into null.
			PatientId = p[0];
			GUID = p[1];
			DBID = p[2];
			RefID = p[3];
			GroupID = p[4];
			Abnormal = p[5];
			AssignedDate = p[6];
			FileStatus = p[7];
			PolicyID = p[8];
			DatePart = p[9];
			OriginalAuthor = p[10];
			AssignedTime = p[11];
			AuthorID = p[12];
			DataSource = p[13];
			Episodicity = p[14];
			DisplayTerm = p[15];
			TemplateID = p[16];
			EventType = p[17];
			GMS = p[18];
			TemplateInstanceID = p[19];
			TermValue = p[20];
			TermScheme = p[21];
			TermTerm = p[22];
			CodeScheme = p[23];
			CodeValue = p[24];
			// Index 25 is the highest one read, which is why the constructor needs at least 26
			// fields.
			CodeTerm = p[25];
		}

		/// <summary>
		/// Values go in by position with no column list, so their order has to match the column
		/// order of the event table.
		/// </summary>
		public string ToInsertString()
		{
			// Each value is padded and cut to its width, then quoted, then joined to the next with
			// " , ". For example, PatientId "123" becomes '123' followed by 12 spaces before the
			// closing quote. The statement has no trailing semicolon.
			return "insert into event values ("
				+ SqlLiteral(PatientId.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(GUID.PadRight(50).Substring(0, 50)) + " , "
				+ SqlLiteral(DBID.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(RefID.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(GroupID.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(Abnormal.PadRight(5).Substring(0, 5)) + " , "
				+ SqlLiteral(AssignedDate.PadRight(25).Substring(0, 25)) + " , "
				+ SqlLiteral(FileStatus.PadRight(3).Substring(0, 3)) + " , "
				+ SqlLiteral(PolicyID.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(DatePart.PadRight(10).Substring(0, 10)) + " , "
				+ SqlLiteral(OriginalAuthor.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(AssignedTime.PadRight(10).Substring(0, 10)) + " , "
				+ SqlLiteral(AuthorID.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(DataSource.PadRight(50).Substring(0, 50)) + " , "
				+ SqlLiteral(Episodicity.PadRight(5).Substring(0, 5)) + " , "
				+ SqlLiteral(DisplayTerm.PadRight(200).Substring(0, 200)) + " , "
				+ SqlLiteral(TemplateID.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(EventType.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(GMS.PadRight(10).Substring(0, 10)) + " , "
				+ SqlLiteral(TemplateInstanceID.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(TermValue.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(TermScheme.PadRight(20).Substring(0, 20)) + " , "
				+ SqlLiteral(TermTerm.PadRight(200).Substring(0, 200)) + " , "
				+ SqlLiteral(CodeScheme.PadRight(20).Substring(0, 20)) + " , "
				+ SqlLiteral(CodeValue.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(CodeTerm.PadRight(200).Substring(0, 200))
				+ ")";
		}

		/// <summary>
		/// Builds a fixed-width line of 988 characters. Each value is padded with spaces to its
		/// width and longer values are cut, e.g. a 60-character GUID keeps its first 50. The widths
		/// are the same as the lengths cut in ToInsertString.
		/// </summary>
		public override string ToString()
		{
			// The Substring calls cannot throw, because PadRight first makes every value at least
			// as long as the length being cut. The fields are joined with no separator, so a
			// reader must split the line by these widths in this order, starting at offsets 0, 15,
			// 65 and so on.
			return 
				PatientId.PadRight(15).Substring(0, 15)
				+ GUID.PadRight(50).Substring(0, 50)
				+ DBID.PadRight(15).Substring(0, 15)
				+ RefID.PadRight(15).Substring(0, 15)
				+ GroupID.PadRight(15).Substring(0, 15)
				+ Abnormal.PadRight(5).Substring(0, 5)
				+ AssignedDate.PadRight(25).Substring(0, 25)
				+ FileStatus.PadRight(3).Substring(0, 3)
				+ PolicyID.PadRight(15).Substring(0, 15)
				+ DatePart.PadRight(10).Substring(0, 10)
				+ OriginalAuthor.PadRight(15).Substring(0, 15)
				+ AssignedTime.PadRight(10).Substring(0, 10)
				+ AuthorID.PadRight(15).Substring(0, 15)
				+ DataSource.PadRight(50).Substring(0, 50)
				+ Episodicity.PadRight(5).Substring(0, 5)
				+ DisplayTerm.PadRight(200).Substring(0, 200)
				+ TemplateID.PadRight(15).Substring(0, 15)
				+ EventType.PadRight(15).Substring(0, 15)
				+ GMS.PadRight(10).Substring(0, 10)
				+ TemplateInstanceID.PadRight(15).Substring(0, 15)
				+ TermValue.PadRight(15).Substring(0, 15)
				+ TermScheme.PadRight(20).Substring(0, 20)
				+ TermTerm.PadRight(200).Substring(0, 200)
				+ CodeScheme.PadRight(20).Substring(0, 20)
				+ CodeValue.PadRight(15).Substring(0, 15)
				+ CodeTerm.PadRight(200).Substring(0, 200);
		}
	}
	#endregion
}
