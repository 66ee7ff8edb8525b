/*
 * Holds one staff record as 19 string properties, fills it from a quoted CSV row, and renders it
 * as a positional SQL INSERT for a staff table or as a fixed-width text line. Each getter turns a
 * null field into an empty string, so both renderers can work on any instance without null checks.
 * Every property is read from the CSV row. The CSV order, the insert order and the fixed-width
 * order all match the summary table, so value n of the row ends up at position n of both outputs.
 * The widths in the summary are the lengths used for truncation and padding.
 */
using System;
using CyneRen.Core;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
    /// <summary>
    /// Name (required)	Length (required)	Allows Nulls (required)	Unique (required)
    /// DBID	15	Not Allowed	Allow Duplicates
    /// RefID	15	Allowed	Allow Duplicates
    /// GUID	50	Allowed	Allow Duplicates
    /// MNEMONIC	30	Allowed	Allow Duplicates
    /// PCSUSER	20	Allowed	Allow Duplicates
    /// ACTIVE ALTATEC USER	20	Allowed	Allow Duplicates
    /// TITLE	50	Allowed	Allow Duplicates
    /// FIRST NAMES	300	Allowed	Allow Duplicates
    /// LAST NAME	120	Allowed	Allow Duplicates
    /// CATEGORY DESCRIPTION	100	Allowed	Allow Duplicates
    /// NATIONAL CODE	15	Allowed	Allow Duplicates
    /// PRESCRIPTION CODE	20	Allowed	Allow Duplicates
    /// GMC CODE	20	Allowed	Allow Duplicates
    /// SCRIPTS	20	Allowed	Allow Duplicates
    /// CONSULTER	25	Allowed	Allow Duplicates
    /// CONTRACT START	25	Allowed	Allow Duplicates
    /// E-MAIL	100	Allowed	Allow Duplicates
    /// RoleDBID	15
    /// RoleLocationId	15
    /// </summary>
    public class Staff : IStaff, IDbObject
    {

        /// <summary>
        /// Backing fields for the 19 properties, in summary-table order. They all start null and
        /// are read only through their getters; the two prefix styles make no difference to
        /// behaviour.
        /// </summary>
        private string m_DBID;
        private string m_RefID;
        private string mGUID;
        private string mMnemonic;
        private string mPCSUser;
        private string mActiveALTATECUser;
        private string mTitle;
        private string mFirstNames;
        private string mLastName;
        private string mCategoryDescription;
        private string mNationalCode;
        private string mPrescriptionCode;
        private string mGmcCode;
        private string mScripts;
        private string mConsulter;
        private string mContractStart;
        private string mEmail;
        private string mRoleDBID;
        private string mRoleLocationID;

        /// <summary>
        /// Copies all 19 parsed values into the properties by position. The row must yield at least
        /// 19 values, or PopulateMyProps throws IndexOutOfRangeException at the first missing
        /// index; any later values are ignored.
        /// </summary>
        public Staff(string csvRow)
        {
            var p = CSVHelper.ParseQuotedCSVRow(csvRow);
            this.PopulateMyProps(p);
        }
        /// <summary>
        /// Leaves every field null, which each getter reports as an empty string, so a fresh
        /// instance renders as all-empty values.
        /// </summary>
        public Staff()
        {
        }

        public string DBID
        {
            get
            {
                // Same getter pattern as the rest of the class: a null or empty field becomes
                // string.Empty and is stored back. A read therefore never returns null, and it may
                // write the field.
                if (string.IsNullOrEmpty(this.m_DBID))
                {
                    this.m_DBID = string.Empty;
                }

                return this.m_DBID;
            }

            set { this.m_DBID = value; }
        }

        public string RefID
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_RefID))
                {
                    this.m_RefID = string.Empty;
                }

                return this.m_RefID;
            }

            set { this.m_RefID = value; }
        }

        /// <summary>
        /// Stored as plain text like every other field. No format is checked, and only the first 50
        /// characters are kept on output.
        /// </summary>
        public string GUID
        {
            get
            {
                if (string.IsNullOrEmpty(this.mGUID))
                {
                    this.mGUID = string.Empty;
                }

                return this.mGUID;
            }

            set { this.mGUID = value; }
        }

        public string Mnemonic
        {
            get
            {
                if (string.IsNullOrEmpty(this.mMnemonic))
                {
                    this.mMnemonic = string.Empty;
                }

                return this.mMnemonic;
            }

            set { this.mMnemonic = value; }
        }

        public string PCSUser
        {
            get
            {
                if (string.IsNullOrEmpty(this.mPCSUser))
                {
                    this.mPCSUser = string.Empty;
                }

                return this.mPCSUser;
            }

            set { this.mPCSUser = value; }
        }

        public string ActiveALTATECUser
        {
            get
            {
                if (string.IsNullOrEmpty(this.mActiveALTATECUser))
                {
                    this.mActiveALTATECUser = string.Empty;
                }

                return this.mActiveALTATECUser;
            }

            set { this.mActiveALTATECUser = value; }
        }

        public string Title
        {
            get
            {
                if (string.IsNullOrEmpty(this.mTitle))
                {
                    this.mTitle = string.Empty;
                }

                return this.mTitle;
            }

            set { this.mTitle = value; }
        }

        public string FirstNames
        {
            get
            {
                if (string.IsNullOrEmpty(this.mFirstNames))
                {
                    this.mFirstNames = string.Empty;
                }

                return this.mFirstNames;
            }

            set { this.mFirstNames = value; }
        }

        public string LastName
        {
            get
            {
                if (string.IsNullOrEmpty(this.mLastName))
                {
                    this.mLastName = string.Empty;
                }

                return this.mLastName;
            }

            set { this.mLastName = value; }
        }

        public string CategoryDescription
        {
            get
            {
                if (string.IsNullOrEmpty(this.mCategoryDescription))
                {
                    this.mCategoryDescription = string.Empty;
                }

                return this.mCategoryDescription;
            }

            set { this.mCategoryDescription = value; }
        }

        public string NationalCode
        {
            get
            {
                if (string.IsNullOrEmpty(this.mNationalCode))
                {
                    this.mNationalCode = string.Empty;
                }

                return this.mNationalCode;
            }

            set { this.mNationalCode = value; }
        }

        public string PrescriptionCode
        {
            get
            {
                if (string.IsNullOrEmpty(this.mPrescriptionCode))
                {
                    this.mPrescriptionCode = string.Empty;
                }

                return this.mPrescriptionCode;
            }

            set { this.mPrescriptionCode = value; }
        }

        public string GmcCode
        {
            get
            {
                if (string.IsNullOrEmpty(this.mGmcCode))
                {
                    this.mGmcCode = string.Empty;
                }

                return this.mGmcCode;
            }

            set { this.mGmcCode = value; }
        }

        public string Scripts
        {
            get
            {
                if (string.IsNullOrEmpty(this.mScripts))
                {
                    this.mScripts = string.Empty;
                }

                return this.mScripts;
            }

            set { this.mScripts = value; }
        }

        public string Consulter
        {
            get
            {
                if (string.IsNullOrEmpty(this.mConsulter))
                {
                    this.mConsulter = string.Empty;
                }

                return this.mConsulter;
            }

            set { this.mConsulter = value; }
        }

        public string ContractStart
        {
            get
            {
                if (string.IsNullOrEmpty(this.mContractStart))
                {
                    this.mContractStart = string.Empty;
                }

                return this.mContractStart;
            }

            set { this.mContractStart = value; }
        }

        public string Email
        {
            get
            {
                if (string.IsNullOrEmpty(this.mEmail))
                {
                    this.mEmail = string.Empty;
                }

                return this.mEmail;
            }

            set { this.mEmail = value; }
        }

        /// <summary>
        /// RoleDBID and RoleLocationID are the last two CSV values, p[17] and p[18], and also the
        /// last two values of each output.
        /// </summary>
        public string RoleDBID
        {
            get
            {
                if (string.IsNullOrEmpty(this.mRoleDBID))
                {
                    this.mRoleDBID = string.Empty;
                }

                return this.mRoleDBID;
            }

            set { this.mRoleDBID = value; }
        }

        public string RoleLocationID
        {
            get
            {
                if (string.IsNullOrEmpty(this.mRoleLocationID))
                {
                    this.mRoleLocationID = string.Empty;
                }

                return this.mRoleLocationID;
            }

            set { this.mRoleLocationID = value; }
        }

        public static string CreateExternalTableCommand(string externalFilePath)
        {
            string cmd = @"";

            return cmd.Replace("##filename##", externalFilePath);
        }

        /// <summary>
        /// Reads indices 0 to 18 in the same order the output methods write them, so p[8] becomes
        /// LastName and is the ninth value of the insert. Values are stored as given; length limits
        /// apply only when rendering.
        /// </summary>
        private void PopulateMyProps(string[] p)
        {
            this.DBID = p[0];
            this.RefID = p[1];
            this.GUID = p[2];
            this.Mnemonic = p[3];
            this.PCSUser = p[4];
            this.ActiveALTATECUser = p[5];
            this.Title = p[6];
            this.FirstNames = p[7];
            this.LastName = p[8];
            this.CategoryDescription = p[9];
            this.NationalCode = p[10];
            this.PrescriptionCode = p[11];
            this.GmcCode = p[12];
            this.Scripts = p[13];
            this.Consulter = p[14];
            this.ContractStart = p[15];
            this.Email = p[16];
            this.RoleDBID = p[17];
            this.RoleLocationID = p[18];
        }

        private static string ToSqlValue(string value, int maxLength)
        {
            // Truncation happens before quote doubling, so maxLength bounds the stored text. A
            // 25-character Consulter stays whole, a 30-character one keeps its first 25
            // characters, and any quote among them is then doubled. The value never arrives here
            // as null because every argument comes from a getter.
            string truncated = value.Length > maxLength ? value.Substring(0, maxLength) : value;
            // Wraps the escaped text in single quotes, so every column, DBID included, is sent as
            // a string literal.
            return "'" + truncated.Replace("'", "''") + "'";
        }

        public string ToInsertString()
        {
            // Positional INSERT with no column list, so the 19 values must follow the staff
            // table's column order. The widths match the summary table; for example, FirstNames is
            // cut to 300 characters and Email to 100.
            return "insert into staff values (" +
            ToSqlValue(this.DBID, 15) + " , " +
            ToSqlValue(this.RefID, 15) + " , " +
            ToSqlValue(this.GUID, 50) + " , " +
            ToSqlValue(this.Mnemonic, 30) + " , " +
            ToSqlValue(this.PCSUser, 20) + " , " +
            ToSqlValue(this.ActiveALTATECUser, 20) + " , " +
            ToSqlValue(this.Title, 50) + " , " +
            ToSqlValue(this.FirstNames, 300) + " , " +
            ToSqlValue(this.LastName, 120) + " , " +
            ToSqlValue(this.CategoryDescription, 100) + " , " +
            ToSqlValue(this.NationalCode, 15) + " , " +
            ToSqlValue(this.PrescriptionCode, 20) + " , " +
            ToSqlValue(this.GmcCode, 20) + " , " +
            ToSqlValue(this.Scripts, 20) + " , " +
            ToSqlValue(this.Consulter, 25) + " , " +
            ToSqlValue(this.ContractStart, 25) + " , " +
            ToSqlValue(this.Email, 100) + " , " +
            ToSqlValue(this.RoleDBID, 15) + " , " +
            ToSqlValue(this.RoleLocationID, 15) + ")";
        }

        public override string ToString()
        {
            // Each field is padded with spaces and then cut to exactly its width, so the record is
            // always 975 characters. An Email of 120 characters loses its last 20, and an empty
            // RoleLocationID becomes 15 trailing spaces.
            return this.DBID.PadRight(15).Substring(0, 15) +
                   this.RefID.PadRight(15).Substring(0, 15) +
                   this.GUID.PadRight(50).Substring(0, 50) +
                   this.Mnemonic.PadRight(30).Substring(0, 30) +
                   this.PCSUser.PadRight(20).Substring(0, 20) +
                   this.ActiveALTATECUser.PadRight(20).Substring(0, 20) +
                   this.Title.PadRight(50).Substring(0, 50) +
                   this.FirstNames.PadRight(300).Substring(0, 300) +
                   this.LastName.PadRight(120).Substring(0, 120) +
                   this.CategoryDescription.PadRight(100).Substring(0, 100) +
                   this.NationalCode.PadRight(15).Substring(0, 15) +
                   this.PrescriptionCode.PadRight(20).Substring(0, 20) +
                   this.GmcCode.PadRight(20).Substring(0, 20) +
                   this.Scripts.PadRight(20).Substring(0, 20) +
                   this.Consulter.PadRight(25).Substring(0, 25) +
                   this.ContractStart.PadRight(25).Substring(0, 25) +
                   this.Email.PadRight(100).Substring(0, 100) +
                   this.RoleDBID.PadRight(15).Substring(0, 15) +
                   this.RoleLocationID.PadRight(15).Substring(0, 15)
                ;
        }
    }
}
