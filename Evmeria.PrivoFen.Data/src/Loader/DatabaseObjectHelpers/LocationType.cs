/*
 * Holds one location type record as five string fields, filled from a quoted CSV row or set one by
 * one. It renders the record as an external table command, an INSERT into locationtype, or a
 * fixed-width line. Getters return an empty string in place of null, so the padding in
 * ToInsertString and ToString never meets null.
 */
using System;
using CyneRen.Core;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
    #region LocationType

    public class LocationType : ILocationType, IDbObject
    {
        private string m_DBID;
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

        private string m_GUID;
        public string GUID
        {
            get
            {
                if (String.IsNullOrEmpty(m_GUID))
                    m_GUID = String.Empty;
                return m_GUID;
            }
            set
            {
                if (String.IsNullOrEmpty(m_DBID))
                    m_DBID = String.Empty;
                m_GUID = value;
            }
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

        private string m_Description;
        public string Description
        {
            get
            {
                if (String.IsNullOrEmpty(m_Description))
                    m_Description = String.Empty;
                return m_Description;
            }
            set { m_Description = value; }
        }



        /// <summary>
        /// The row is split by CSVHelper.ParseQuotedCSVRow and the first five fields go to DBID,
        /// RefID, GUID, FileStatus and Description in that order; extra fields are ignored, and a
        /// row with fewer than five throws IndexOutOfRangeException.
        /// </summary>
        public LocationType(string csvRow)
        {
            var fields = CSVHelper.ParseQuotedCSVRow(csvRow);
            PopulateMyProps(fields);
        }

        public LocationType(){}

        public static string CreateExternalTableCommand(string externalFilePath)
        {
            var sql =
                @"CREATE TABLE EXT_LOCATIONTYPE EXTERNAL '##filename##'
(
DBID INTEGER,
REFID INTEGER,
GUID CHAR(50),
FILESTATUS INTEGER,
DESCRIPTION CHAR(255)
);";
            // Unlike in PatientStatus, single quotes in the path are doubled here, because the
            // path lands inside a quoted SQL string.
            return sql.Replace("##filename##", externalFilePath.Replace("'", "''"));
        }

        private static string SqlLiteral(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        private void PopulateMyProps(string[] p)
        {
            DBID = p[0];
            RefID = p[1];
            GUID = p[2];
            FileStatus = p[3];
            Description = p[4];
        }

        /// <summary>
        /// Pads and cuts each value to a fixed width (15, 15, 50, 3, 255) before quoting, so a
        /// FileStatus of "1" is sent as "1" followed by two spaces.
        /// </summary>
        public string ToInsertString()
        {
            return "insert into locationtype values ("
                + SqlLiteral(DBID.PadRight(15).Substring(0, 15)) + " , "
                + SqlLiteral(RefID.PadRight(15).Substring(0, 15)) + " , "
                + SqlLiteral(GUID.PadRight(50).Substring(0, 50)) + " , "
                + SqlLiteral(FileStatus.PadRight(3).Substring(0, 3)) + " , "
                + SqlLiteral(Description.PadRight(255).Substring(0, 255))
                + ")";
        }

        /// <summary>
        /// Concatenates the same widths with no separator into a 338-character line.
        /// </summary>
        public override string ToString()
        {
            return 
            	DBID.PadRight(15).Substring(0, 15)
            	+ RefID.PadRight(15).Substring(0, 15)
				+ GUID.PadRight(50).Substring(0, 50)
				+ FileStatus.PadRight(3).Substring(0, 3)
				+ Description.PadRight(255).Substring(0, 255);
        }
	}

	#endregion
}
