/*
 * Holds one patient record as 28 string properties, fills it from a quoted CSV row, and renders it
 * either as a positional SQL INSERT statement for a patient table or as a fixed-width text line.
 * Every getter turns a null backing field into the empty string, so both renderers can call
 * Length, Replace and PadRight without null checks. The CSV constructor fills only 17 of the
 * properties, in the column order also used by the external-table DDL that
 * CreateExternalTableCommand emits; the rest stay empty unless set afterwards. The widths in the
 * summary table are the lengths ToInsertString truncates to and ToString pads to, so the two
 * outputs agree field for field.
 */
using CyneRen.Core;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
    /// <summary>
    /// Name (required)	Length (required)	Allows Nulls (required)	Unique (required)
    /// DBID	15	Not Allowed	Allow Duplicates
    /// Patient ID	15	Not Allowed	Allow Duplicates
    /// Date of Birth	25	Allowed	Allow Duplicates
    /// Title	50	Allowed	Allow Duplicates
    /// First Names	300	Allowed	Allow Duplicates
    /// FamilyName	120	Allowed	Allow Duplicates
    /// Sex	13	Allowed	Allow Duplicates
    /// Calling Name	120	Allowed	Allow Duplicates
    /// Previous Names	120	Allowed	Allow Duplicates
    /// Address House Name or Flat	100	Allowed	Allow Duplicates
    /// Address Street	100	Allowed	Allow Duplicates
    /// Address Village	100	Allowed	Allow Duplicates
    /// Address Town	100	Allowed	Allow Duplicates
    /// Address County	100	Allowed	Allow Duplicates
    /// Date Added	25	Allowed	Allow Duplicates
    /// Dead	20	Allowed	Allow Duplicates
    /// Date of Death	25	Allowed	Allow Duplicates
    /// Deducted Date	25	Allowed	Allow Duplicates
    /// Address Post Code	15	Allowed	Allow Duplicates
    /// Home Telephone	100	Allowed	Allow Duplicates
    /// NHS Number	20	Allowed	Allow Duplicates
    /// Mobile Phone	100	Allowed	Allow Duplicates
    /// MARITAL STATUS	75	Allowed	Allow Duplicates
    /// ETHNICITY	70	Allowed	Allow Duplicates
    /// MAIN LANGUAGE	30	Allowed	Allow Duplicates
    /// INTERPRETER REQUIRED	5	Allowed	Allow Duplicates
    /// WORK TELEPHONE	21	Allowed	Allow Duplicates
    /// EMAIL	100	Allowed	Allow Duplicates
    /// </summary>
    public class Patient : IPatient, IDbObject
    {
        /// <summary>
        /// Backing fields for the 28 properties, one per row of the summary table and in its order.
        /// They all start null and are read only through their property getters, which turn null
        /// into an empty string.
        /// </summary>
        private string m_DBID;
        private string m_PatientId;
        private string m_DateOfBirth;
        private string m_Title;
        private string m_FirstNames;
        private string m_FamilyName;
        private string m_Sex;
        private string m_CallingName;
        private string m_PreviousNames;
        private string m_AddressHouseNameFlat;
        private string m_AddressStreet;
        private string m_AddressVillage;
        private string m_AddressTown;
        private string m_AddressCounty;
        private string m_DateAdded;
        private string m_Dead;
        private string m_DateOfDeath;
        private string m_DeductedDate;
        private string m_AddressPostCode;
        private string m_HomeTelephone;
        private string m_NHSNumber;
        private string m_MobilePhone;
        private string m_MARITALSTATUS;
        private string m_ETHNICITY;
        private string m_MAINLANGUAGE;
        private string m_INTERPRETERREQUIRED;
        private string m_WORKTELEPHONE;
        private string m_EMAIL;

        /// <summary>
        /// Parses one CSV row and copies its first 17 values into properties by position. A row
        /// that yields fewer than 17 values makes PopulateMyProps throw IndexOutOfRangeException
        /// when it reaches the missing index, and any values past index 16 are ignored.
        /// </summary>
        public Patient(string csvRow)
        {
            var p = CSVHelper.ParseQuotedCSVRow(csvRow);
            this.PopulateMyProps(p);
        }
        /// <summary>
        /// Leaves every field null, so each property reads as an empty string until set, and
        /// ToInsertString and ToString can run on a fresh instance, emitting all-empty values.
        /// </summary>
        public Patient()
        {
        }

        public string DBID
        {
            get
            {
                // Every getter in this class follows this pattern: a null or empty field is
                // replaced by string.Empty and stored back. Reading a property therefore never
                // returns null, and a null passed to the setter reads back as "". Because the
                // getter writes the field, even a read changes state.
                if (string.IsNullOrEmpty(this.m_DBID))
                {
                    this.m_DBID = string.Empty;
                }

                return this.m_DBID;
            }

            set { this.m_DBID = value; }
        }

        /// <summary>
        /// Not filled by the CSV constructor, whose row has no value for it. It stays empty unless
        /// set, and ToInsertString then writes '' as the second value.
        /// </summary>
        public string PatientId
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_PatientId))
                {
                    this.m_PatientId = string.Empty;
                }

                return this.m_PatientId;
            }

            set { this.m_PatientId = value; }
        }

        public string DateOfBirth
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_DateOfBirth))
                {
                    this.m_DateOfBirth = string.Empty;
                }

                return this.m_DateOfBirth;
            }

            set { this.m_DateOfBirth = value; }
        }

        public string Title
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_Title))
                {
                    this.m_Title = string.Empty;
                }

                return this.m_Title;
            }

            set { this.m_Title = value; }
        }

        /// <summary>
        /// The widest field: it is cut to 300 characters in both ToInsertString and ToString, while
        /// the external-table column declares 255.
        /// </summary>
        public string FirstNames
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_FirstNames))
                {
                    this.m_FirstNames = string.Empty;
                }

                return this.m_FirstNames;
            }

            set { this.m_FirstNames = value; }
        }

        public string FamilyName
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_FamilyName))
                {
                    this.m_FamilyName = string.Empty;
                }

                return this.m_FamilyName;
            }

            set { this.m_FamilyName = value; }
        }

        public string Sex
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_Sex))
                {
                    this.m_Sex = string.Empty;
                }

                return this.m_Sex;
            }

            set { this.m_Sex = value; }
        }

        public string CallingName
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_CallingName))
                {
                    this.m_CallingName = string.Empty;
                }

                return this.m_CallingName;
            }

            set { this.m_CallingName = value; }
        }

        public string PreviousNames
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_PreviousNames))
                {
                    this.m_PreviousNames = string.Empty;
                }

                return this.m_PreviousNames;
            }

            set { this.m_PreviousNames = value; }
        }

        public string AddressHouseNameFlat
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_AddressHouseNameFlat))
                {
                    this.m_AddressHouseNameFlat = string.Empty;
                }

                return this.m_AddressHouseNameFlat;
            }

            set { this.m_AddressHouseNameFlat = value; }
        }

        public string AddressStreet
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_AddressStreet))
                {
                    this.m_AddressStreet = string.Empty;
                }

                return this.m_AddressStreet;
            }

            set { this.m_AddressStreet = value; }
        }

        public string AddressVillage
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_AddressVillage))
                {
                    this.m_AddressVillage = string.Empty;
                }

                return this.m_AddressVillage;
            }

            set { this.m_AddressVillage = value; }
        }

        public string AddressTown
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_AddressTown))
                {
                    this.m_AddressTown = string.Empty;
                }

                return this.m_AddressTown;
            }

            set { this.m_AddressTown = value; }
        }

        public string AddressCounty
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_AddressCounty))
                {
                    this.m_AddressCounty = string.Empty;
                }

                return this.m_AddressCounty;
            }

            set { this.m_AddressCounty = value; }
        }

        /// <summary>
        /// DateAdded, Dead, DateOfDeath and DeductedDate sit between county and post code in the
        /// insert and fixed-width layouts, but they are not among the CSV values, so after CSV
        /// loading they are empty.
        /// </summary>
        public string DateAdded
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_DateAdded))
                {
                    this.m_DateAdded = string.Empty;
                }

                return this.m_DateAdded;
            }

            set { this.m_DateAdded = value; }
        }

        public string Dead
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_Dead))
                {
                    this.m_Dead = string.Empty;
                }

                return this.m_Dead;
            }

            set { this.m_Dead = value; }
        }

        public string DateOfDeath
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_DateOfDeath))
                {
                    this.m_DateOfDeath = string.Empty;
                }

                return this.m_DateOfDeath;
            }

            set { this.m_DateOfDeath = value; }
        }

        public string DeductedDate
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_DeductedDate))
                {
                    this.m_DeductedDate = string.Empty;
                }

                return this.m_DeductedDate;
            }

            set { this.m_DeductedDate = value; }
        }

        /// <summary>
        /// Filled from CSV index 13, straight after the county, yet written after DeductedDate in
        /// ToInsertString and ToString. The CSV order and the output order differ from this field
        /// onward.
        /// </summary>
        public string AddressPostCode
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_AddressPostCode))
                {
                    this.m_AddressPostCode = string.Empty;
                }

                return this.m_AddressPostCode;
            }

            set { this.m_AddressPostCode = value; }
        }

        public string HomeTelephone
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_HomeTelephone))
                {
                    this.m_HomeTelephone = string.Empty;
                }

                return this.m_HomeTelephone;
            }

            set { this.m_HomeTelephone = value; }
        }

        public string NHSNumber
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_NHSNumber))
                {
                    this.m_NHSNumber = string.Empty;
                }

                return this.m_NHSNumber;
            }

            set { this.m_NHSNumber = value; }
        }

        public string MobilePhone
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_MobilePhone))
                {
                    this.m_MobilePhone = string.Empty;
                }

                return this.m_MobilePhone;
            }

            set { this.m_MobilePhone = value; }
        }

        /// <summary>
        /// This property and the five after it are also absent from the CSV row and take values
        /// only through their setters.
        /// </summary>
        public string MARITALSTATUS
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_MARITALSTATUS))
                {
                    this.m_MARITALSTATUS = string.Empty;
                }

                return this.m_MARITALSTATUS;
            }

            set { this.m_MARITALSTATUS = value; }
        }

        public string ETHNICITY
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_ETHNICITY))
                {
                    this.m_ETHNICITY = string.Empty;
                }

                return this.m_ETHNICITY;
            }

            set { this.m_ETHNICITY = value; }
        }

        public string MAINLANGUAGE
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_MAINLANGUAGE))
                {
                    this.m_MAINLANGUAGE = string.Empty;
                }

                return this.m_MAINLANGUAGE;
            }

            set { this.m_MAINLANGUAGE = value; }
        }

        public string INTERPRETERREQUIRED
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_INTERPRETERREQUIRED))
                {
                    this.m_INTERPRETERREQUIRED = string.Empty;
                }

                return this.m_INTERPRETERREQUIRED;
            }

            set { this.m_INTERPRETERREQUIRED = value; }
        }

        public string WORKTELEPHONE
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_WORKTELEPHONE))
                {
                    this.m_WORKTELEPHONE = string.Empty;
                }

                return this.m_WORKTELEPHONE;
            }

            set { this.m_WORKTELEPHONE = value; }
        }

        public string EMAIL
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_EMAIL))
                {
                    this.m_EMAIL = string.Empty;
                }

                return this.m_EMAIL;
            }

            set { this.m_EMAIL = value; }
        }

        /// <summary>
        /// Returns DDL for an external table EXT_PATIENT over the given file, substituting the path
        /// as given into the quoted ##filename## marker. Its 17 columns follow the same order as
        /// the values PopulateMyProps reads, DBID first and MOBILEPHONE last, so a file in that
        /// layout lines up with both. The column sizes here are separate from the lengths
        /// ToSqlValue truncates to.
        /// </summary>
        public static string CreateExternalTableCommand(string externalFilePath)
        {
            string cmd = @"CREATE TABLE EXT_PATIENT EXTERNAL '##filename##'
(
DBID INTEGER ,
DATEOFBIRTH DATE,
TITLE CHAR(50),
FIRSTNAMES CHAR(255),
FAMILYNAME CHAR(50),
SEX CHAR(10),
CALLINGNAME CHAR(100),
PREVIOUSNAMES CHAR(50),
ADDRESSHOUSENAMEFLAT CHAR(50),
ADDRESSSTREET CHAR(50),
ADDRESSVILLAGE CHAR(50),
ADDRESSTOWN CHAR(50),
ADDRESSCOUNTY CHAR(50),
ADDRESSPOSTCODE CHAR(50),
HOMETELEPHONE CHAR(50),
NHSNUMBER CHAR(50),
MOBILEPHONE CHAR(50));";

            // Replace swaps every occurrence of the marker; the template holds exactly one, inside
            // the quotes after EXTERNAL.
            return cmd.Replace("##filename##", externalFilePath);
        }

        /// <summary>
        /// Maps values by fixed index; for instance p[13] becomes AddressPostCode and p[16] becomes
        /// MobilePhone. Values are stored unchanged, with no trimming or length check, so an
        /// over-long value is cut only when rendered by ToSqlValue or ToString.
        /// </summary>
        private void PopulateMyProps(string[] p)
        {
            this.DBID = p[0];
            this.DateOfBirth = p[1];
            this.Title = p[2];
            this.FirstNames = p[3];
            this.FamilyName = p[4];
            this.Sex = p[5];
            this.CallingName = p[6];
            this.PreviousNames = p[7];
            this.AddressHouseNameFlat = p[8];
            this.AddressStreet = p[9];
            this.AddressVillage = p[10];
            this.AddressTown = p[11];
            this.AddressCounty = p[12];
            this.AddressPostCode = p[13];
            this.HomeTelephone = p[14];
            this.NHSNumber = p[15];
            this.MobilePhone = p[16];
        }

        private static string ToSqlValue(string value, int maxLength)
        {
            // Truncates before escaping, so the limit counts characters as stored, not as written
            // in the SQL. For example, "O'Brien" with maxLength 5 becomes "O'Bri" and then
            // 'O''Bri', whose doubled quote stands for one character. Every caller passes a
            // property value, which the getters never leave null, so value.Length does not throw
            // here.
            string truncated = value.Length > maxLength ? value.Substring(0, maxLength) : value;
            // Doubling each single quote is the standard SQL way to put a quote inside a literal.
            // The result is always wrapped in quotes, so numeric-looking fields such as DBID are
            // also sent as text.
            return "'" + truncated.Replace("'", "''") + "'";
        }

        public string ToInsertString()
        {
            // Builds a positional INSERT with no column list, so the 28 values must match the
            // patient table's column order, which is the summary table's order. Each width passed
            // to ToSqlValue is the length listed there. A patient loaded from CSV with DBID "42"
            // starts "insert into patient values ('42' , '' , ..." because PatientId is empty.
            return "insert into patient values (" +
            ToSqlValue(this.DBID, 15) + " , " +
            ToSqlValue(this.PatientId, 15) + " , " +
            ToSqlValue(this.DateOfBirth, 25) + " , " +
            ToSqlValue(this.Title, 50) + " , " +
            ToSqlValue(this.FirstNames, 300) + " , " +
            ToSqlValue(this.FamilyName, 120) + " , " +
            ToSqlValue(this.Sex, 13) + " , " +
            ToSqlValue(this.CallingName, 120) + " , " +
            ToSqlValue(this.PreviousNames, 120) + " , " +
            ToSqlValue(this.AddressHouseNameFlat, 100) + " , " +
            ToSqlValue(this.AddressStreet, 100) + " , " +
            ToSqlValue(this.AddressVillage, 100) + " , " +
            ToSqlValue(this.AddressTown, 100) + " , " +
            ToSqlValue(this.AddressCounty, 100) + " , " +
            ToSqlValue(this.DateAdded, 25) + " , " +
            ToSqlValue(this.Dead, 20) + " , " +
            ToSqlValue(this.DateOfDeath, 25) + " , " +
            ToSqlValue(this.DeductedDate, 25) + " , " +
            ToSqlValue(this.AddressPostCode, 15) + " , " +
            ToSqlValue(this.HomeTelephone, 100) + " , " +
            ToSqlValue(this.NHSNumber, 20) + " , " +
            ToSqlValue(this.MobilePhone, 100) + " , " +
            ToSqlValue(this.MARITALSTATUS, 75) + " , " +
            ToSqlValue(this.ETHNICITY, 70) + " , " +
            ToSqlValue(this.MAINLANGUAGE, 30) + " , " +
            ToSqlValue(this.INTERPRETERREQUIRED, 5) + " , " +
            ToSqlValue(this.WORKTELEPHONE, 21) + " , " +
            ToSqlValue(this.EMAIL, 100) + ")";
        }

        public override string ToString()
        {
            // Produces one fixed-width record: PadRight fills each field with spaces up to its
            // width and Substring cuts anything longer, so every field is exactly its width and
            // the whole string is always 1909 characters. For example, Sex "Female" becomes
            // "Female" plus 7 spaces for width 13, and a 130-character FamilyName keeps its first
            // 120. Field order and widths are the same as in ToInsertString.
            return this.DBID.PadRight(15).Substring(0, 15) +
                   this.PatientId.PadRight(15).Substring(0, 15) +
                   this.DateOfBirth.PadRight(25).Substring(0, 25) +
                   this.Title.PadRight(50).Substring(0, 50) +
                   this.FirstNames.PadRight(300).Substring(0, 300) +
                   this.FamilyName.PadRight(120).Substring(0, 120) +
                   this.Sex.PadRight(13).Substring(0, 13) +
                   this.CallingName.PadRight(120).Substring(0, 120) +
                   this.PreviousNames.PadRight(120).Substring(0, 120) +
                   this.AddressHouseNameFlat.PadRight(100).Substring(0, 100) +
                   this.AddressStreet.PadRight(100).Substring(0, 100) +
                   this.AddressVillage.PadRight(100).Substring(0, 100) +
                   this.AddressTown.PadRight(100).Substring(0, 100) +
                   this.AddressCounty.PadRight(100).Substring(0, 100) +
                   this.DateAdded.PadRight(25).Substring(0, 25) +
                   this.Dead.PadRight(20).Substring(0, 20) +
                   this.DateOfDeath.PadRight(25).Substring(0, 25) +
                   this.DeductedDate.PadRight(25).Substring(0, 25) +
                   this.AddressPostCode.PadRight(15).Substring(0, 15) +
                   this.HomeTelephone.PadRight(100).Substring(0, 100) +
                   this.NHSNumber.PadRight(20).Substring(0, 20) +
                   this.MobilePhone.PadRight(100).Substring(0, 100) +
                   this.MARITALSTATUS.PadRight(75).Substring(0, 75) +
                   this.ETHNICITY.PadRight(70).Substring(0, 70) +
                   this.MAINLANGUAGE.PadRight(30).Substring(0, 30) +
                   this.INTERPRETERREQUIRED.PadRight(5).Substring(0, 5) +
                   this.WORKTELEPHONE.PadRight(21).Substring(0, 21) +
                   this.EMAIL.PadRight(100).Substring(0, 100)
                ;
        }
    }
}
