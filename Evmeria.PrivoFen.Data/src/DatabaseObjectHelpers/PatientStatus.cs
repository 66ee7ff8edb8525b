/*
 * Holds one patient status record as eight string fields and renders it for database loading in
 * three forms: a CREATE TABLE statement for the external table EXT_PATIENTSTATUS, an INSERT into
 * patientstatus, and a fixed-width text line. Every getter turns null into an empty string, so the
 * padding in ToInsertString and ToString can run on an object whose fields were never set. Both
 * renderings keep the same column order, with the patient type term ahead of the patient type
 * scheme.
 */
using System;
using CyneRen.Core;

namespace Evmeria.PrivoFen.Data.DatabaseObjectHelpers
{
	#region PatientStatus

	public class PatientStatus : IPatientStatus, IDbObject
	{

		private string m_PatientId;
		public string PatientId
		{
			get
			{
				// Null becomes an empty string and is written back to the field, so code that pads
				// this value never meets null.
				if (String.IsNullOrEmpty(m_PatientId))
					m_PatientId = String.Empty;
				return m_PatientId;
			}
			set { m_PatientId = value; }
		}

		private string m_StatusDate;
		public string StatusDate
		{
			get
			{
				if (String.IsNullOrEmpty(m_StatusDate))
					m_StatusDate = String.Empty;
				return m_StatusDate;
			}
			set { m_StatusDate = value; }
		}

		private string m_CodeValue;
		public string CodeVaule
		{
			get
			{
				if (String.IsNullOrEmpty(m_CodeValue))
					m_CodeValue = String.Empty;
				return m_CodeValue;
			}
			set { m_CodeValue = value; }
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

		private string m_PatientTypeValue;
		public string PatientTypeValue
		{
			get
			{
				if (String.IsNullOrEmpty(m_PatientTypeValue))
					m_PatientTypeValue = String.Empty;
				return m_PatientTypeValue;
			}
			set
			{
				if (String.IsNullOrEmpty(m_PatientId))
					m_PatientId = String.Empty;
				m_PatientTypeValue = value;
			}
		}

		private string m_PatientTypeScheme;
		public string PatientTypeScheme
		{
			get
			{
				if (String.IsNullOrEmpty(m_PatientTypeScheme))
					m_PatientTypeScheme = String.Empty;
				return m_PatientTypeScheme;
			}
			set { m_PatientTypeScheme = value; }
		}

		private string m_PatientTypeTerm;
		public string PatientTypeTerm
		{
			get
			{
				if (String.IsNullOrEmpty(m_PatientTypeTerm))
					m_PatientTypeTerm = String.Empty;
				return m_PatientTypeTerm;
			}
			set { m_PatientTypeTerm = value; }
		}


		public PatientStatus()
		{}

		/// <summary>
		/// Only swaps the ##filename## marker for the given path, which lands between single quotes
		/// as it is; these CHAR widths are the widths ToInsertString and ToString pad and cut to.
		/// </summary>
		public static string CreateExternalTableCommand(string externalFilePath)
		{
			var sql =
@"CREATE TABLE EXT_PATIENTSTATUS EXTERNAL '##filename##'
(
  PATIENTID CHAR(15),
  STATUSDATE CHAR(25),
  CODEVALUE CHAR(15),
  CODESCHEME CHAR(20),
  CODETERM CHAR(200),
  PATIENTTYPEVALUE CHAR(15),
  PATIENTTYPETERM CHAR(200),
  PATIENTTYPESCHEME CHAR(20)
  );";
			return sql.Replace("##filename##", externalFilePath);
		}

		/// <summary>
		/// Doubles each single quote and wraps the result in single quotes, so O'Neil becomes
		/// 'O''Neil'; the value must not be null, which the property getters ensure.
		/// </summary>
		private static string SqlLiteral(string value)
		{
			return "'" + value.Replace("'", "''") + "'";
		}

		private void PopulateMyProps(string[] p)
		{
			PatientId = p[0];
			StatusDate = p[1];
			CodeVaule = p[2];
			CodeScheme = p[3];
			CodeTerm = p[4];
		}

		/// <summary>
		/// Each value is padded with spaces to its column width and then cut to it, so PatientId
		/// "P1" becomes P1 plus 13 spaces, and a 20-character id keeps only its first 15
		/// characters; values are matched by position, so this order must follow the table's
		/// columns.
		/// </summary>
		public string ToInsertString()
		{
			return "insert into patientstatus values ("
				+ SqlLiteral(PatientId.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(StatusDate.PadRight(25).Substring(0, 25)) + " , "
				+ SqlLiteral(CodeVaule.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(CodeScheme.PadRight(20).Substring(0, 20)) + " , "
				+ SqlLiteral(CodeTerm.PadRight(200).Substring(0, 200)) + " , "
				+ SqlLiteral(PatientTypeValue.PadRight(15).Substring(0, 15)) + " , "
				+ SqlLiteral(PatientTypeTerm.PadRight(200).Substring(0, 200)) + " , "
				+ SqlLiteral(PatientTypeScheme.PadRight(20).Substring(0, 20))
				+ ")";
		}

        /// <summary>
        /// Joins the same padded fields with no separator into one 510-character line
        /// (15+25+15+20+200+15+200+20), so each field sits at a fixed offset.
        /// </summary>
        public override string ToString()
        {
            return 
            PatientId.PadRight(15).Substring(0, 15)
            + StatusDate.PadRight(25).Substring(0, 25)
            + CodeVaule.PadRight(15).Substring(0, 15)
            + CodeScheme.PadRight(20).Substring(0, 20)
            + CodeTerm.PadRight(200).Substring(0, 200)
            + PatientTypeValue.PadRight(15).Substring(0, 15)
            + PatientTypeTerm.PadRight(200).Substring(0, 200)
            + PatientTypeScheme.PadRight(20).Substring(0, 20);
        }
	}
	#endregion
}
