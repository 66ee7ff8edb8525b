/*
 * Holds one prescription issue as raw text values and writes it out as an SQL insert statement or
 * as a fixed-width text line, with a static method giving a matching external table definition.
 * The string constructor splits a quoted CSV row through CSVHelper.ParseQuotedCSVRow, and
 * PopulateMyProps hands the pieces to the setters by index; the parameterless constructor leaves
 * the values for a caller to set. ToInsertString and ToString read only through the getters, which
 * turn unset values into empty strings, then pad and cut every value to one shared list of widths.
 * ToInsertString quotes each cut value with SqlLiteral, and ToString joins them with nothing
 * between.
 */
using System;

using Evmeria.PrivoFen.Data.Loader;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;
using CyneRen.Core;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
    /// <summary>
    /// One prescription issue row from the CSV extract. Every field keeps the raw text of its
    /// column. Nothing is parsed into a number or date here, so type conversion is left to whatever
    /// loads the output.
    /// </summary>
    public class Issue : IIssue, IDbObject
    {
        /// <summary>
        /// Column 0; declared INTEGER in the external table but held as text here, and written 15
        /// wide at offsets 0-14.
        /// </summary>
        private string m_DBID = null;
        /// <summary>
        /// Column 1, also INTEGER in the external table; 15 wide at offsets 15-29.
        /// </summary>
        private string m_PatientId = null;
        /// <summary>
        /// Column 2; 15 wide at offsets 30-44.
        /// </summary>
        private string m_RefID = null;
        /// <summary>
        /// GUID and m_OldGUID each get 50 characters, at offsets 45-94 and 98-147, with
        /// FileStatus's 3 characters between them.
        /// </summary>
        private string m_GUID = null;
        /// <summary>
        /// Only 3 characters survive output, at offsets 95-97, so a value of 1234 is written as
        /// 123.
        /// </summary>
        private string m_FileStatus = null;
        private string m_OldGUID = null;
        /// <summary>
        /// INTEGER in the external table; 15 wide at offsets 148-162.
        /// </summary>
        private string m_AuthorisedUserID = null;
        /// <summary>
        /// 15 wide at offsets 163-177, so a longer author text keeps only its first 15 characters.
        /// </summary>
        private string m_OriginalAuthor = null;
        /// <summary>
        /// This and m_DateLastIssue, m_DateRxExpire and m_RxReviewDate are DATE in the external
        /// table but stay unparsed text here, each 25 wide on output; this one sits at offsets
        /// 178-202.
        /// </summary>
        private string m_AssignedDate = null;
        private string m_DateLastIssue = null;
        /// <summary>
        /// Column 10; 20 wide at offsets 228-247.
        /// </summary>
        private string m_IssueMethod = null;
        /// <summary>
        /// 25 wide at offsets 248-272, the third of the date columns.
        /// </summary>
        private string m_DateRxExpire = null;
        /// <summary>
        /// Dosage is 50 wide at offsets 273-322; a longer dosage text is cut at its 50th character.
        /// </summary>
        private string m_Dosage = null;
        /// <summary>
        /// Quantity keeps 15 characters at offsets 323-337, while m_QuantityUnits and
        /// m_QuantityRepresentation after it keep 30 each, at 338-367 and 368-397.
        /// </summary>
        private string m_Quantity = null;
        private string m_QuantityUnits = null;
        private string m_QuantityRepresentation = null;
        /// <summary>
        /// Held as text, not a number; 50 wide at offsets 398-447.
        /// </summary>
        private string m_Duration = null;
        /// <summary>
        /// 50 wide at offsets 448-497.
        /// </summary>
        private string m_MixtureIndicator = null;
        /// <summary>
        /// Column 18; 15 wide at offsets 498-512, followed by m_PrescriptionType at 513-527.
        /// </summary>
        private string m_DrugPreparationID = null;
        private string m_PrescriptionType = null;
        /// <summary>
        /// 50 wide at offsets 528-577.
        /// </summary>
        private string m_DrugSource = null;
        /// <summary>
        /// Last of the date columns, index 21; 25 wide at offsets 578-602.
        /// </summary>
        private string m_RxReviewDate = null;
        /// <summary>
        /// 15 wide at offsets 603-617.
        /// </summary>
        private string m_AuthorisedIssue = null;
        /// <summary>
        /// Column 23; INTEGER in the external table, 15 wide at offsets 618-632.
        /// </summary>
        private string m_IssueCount = null;
        /// <summary>
        /// Like m_FileStatus, only 3 characters wide on output, at offsets 633-635.
        /// </summary>
        private string m_Status = null;
        /// <summary>
        /// 15 wide at offsets 636-650.
        /// </summary>
        private string m_DispenserID = null;
        /// <summary>
        /// Kept as the text it arrived as, so no rounding or currency formatting happens here; 25
        /// wide at offsets 651-675.
        /// </summary>
        private string m_EstimatedCost = null;
        /// <summary>
        /// 15 wide at offsets 676-690, then m_DrugPreparationValue at 691-705.
        /// </summary>
        private string m_IssuerID = null;
        private string m_DrugPreparationValue = null;
        /// <summary>
        /// 20 wide at offsets 706-725.
        /// </summary>
        private string m_DrugPreparationScheme = null;
        /// <summary>
        /// The widest field, 200 characters at offsets 726-925, so a 250-character term loses its
        /// last 50.
        /// </summary>
        private string m_DrugPreparationTerm = null;
        /// <summary>
        /// This and m_DrugPreparationMapCode are 25 wide each, at offsets 926-950 and 951-975.
        /// </summary>
        private string m_DrugPreparationOldCode = null;
        private string m_DrugPreparationMapCode = null;
        /// <summary>
        /// 10 wide at offsets 976-985.
        /// </summary>
        private string m_DrugPreparationMapScheme = null;
        /// <summary>
        /// Last column, index 34; 11 wide at offsets 986-996, matching CHAR(11) in the external
        /// table.
        /// </summary>
        private string m_MedicationOrIssue = null;

        /// <summary>
        /// Splits a quoted CSV row and assigns its columns by position. The row must yield at least
        /// 35 columns (see PopulateMyProps).
        /// </summary>
        public Issue(string csvRow)
        {
            String[] splitRow = CSVHelper.ParseQuotedCSVRow(csvRow);

            // Values reach the fields only through the setters, which store them unchanged;
            // turning null into an empty string happens later, on read.
            PopulateMyProps(splitRow);
        }

        /// <summary>
        /// Leaves every field unset. Each getter then returns an empty string, so ToInsertString
        /// and ToString still have no nulls to work on.
        /// </summary>
        public Issue()
        {
        }

        
            /// <summary>
            /// Every getter below turns null or empty into string.Empty and stores that back, so no
            /// getter ever returns null. The output methods rely on this, because Replace, PadRight
            /// or Substring on null would throw NullReferenceException.
            /// </summary>
            public string DBID
            {
                get 
                {
                    // A value made only of spaces is neither null nor empty, so it is returned as
                    // it stands and later padded like any other text.
                    if(String.IsNullOrEmpty(m_DBID))
                    {
                        m_DBID = string.Empty;
                    }

                    return m_DBID; 
                }
                // Null is stored as given; the getter replaces it on the next read.
                set { m_DBID = value ; }
            }
            public string PatientId
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_PatientId))
                    {
                        m_PatientId = string.Empty;
                    }

                    return m_PatientId; 
                }
                set { m_PatientId = value ; }
            }
            public string RefID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_RefID))
                    {
                        m_RefID = string.Empty;
                    }

                    return m_RefID; 
                }
                set { m_RefID = value ; }
            }
            public string GUID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_GUID))
                    {
                        m_GUID = string.Empty;
                    }

                    return m_GUID; 
                }
                set { m_GUID = value ; }
            }
            public string FileStatus
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_FileStatus))
                    {
                        m_FileStatus = string.Empty;
                    }

                    return m_FileStatus; 
                }
                set { m_FileStatus = value ; }
            }
            public string OldGUID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_OldGUID))
                    {
                        m_OldGUID = string.Empty;
                    }

                    return m_OldGUID; 
                }
                set { m_OldGUID = value ; }
            }
            public string AuthorisedUserID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_AuthorisedUserID))
                    {
                        m_AuthorisedUserID = string.Empty;
                    }

                    return m_AuthorisedUserID; 
                }
                set { m_AuthorisedUserID = value ; }
            }
            public string OriginalAuthor
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_OriginalAuthor))
                    {
                        m_OriginalAuthor = string.Empty;
                    }

                    return m_OriginalAuthor; 
                }
                set { m_OriginalAuthor = value ; }
            }
            public string AssignedDate
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_AssignedDate))
                    {
                        m_AssignedDate = string.Empty;
                    }

                    return m_AssignedDate; 
                }
                set { m_AssignedDate = value ; }
            }
            public string DateLastIssue
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DateLastIssue))
                    {
                        m_DateLastIssue = string.Empty;
                    }

                    return m_DateLastIssue; 
                }
                set { m_DateLastIssue = value ; }
            }
            public string IssueMethod
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_IssueMethod))
                    {
                        m_IssueMethod = string.Empty;
                    }

                    return m_IssueMethod; 
                }
                set { m_IssueMethod = value ; }
            }
            public string DateRxExpire
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DateRxExpire))
                    {
                        m_DateRxExpire = string.Empty;
                    }

                    return m_DateRxExpire; 
                }
                set { m_DateRxExpire = value ; }
            }
            public string Dosage
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_Dosage))
                    {
                        m_Dosage = string.Empty;
                    }

                    return m_Dosage; 
                }
                set { m_Dosage = value ; }
            }
            public string Quantity
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_Quantity))
                    {
                        m_Quantity = string.Empty;
                    }

                    return m_Quantity; 
                }
                set { m_Quantity = value ; }
            }
            public string QuantityUnits
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_QuantityUnits))
                    {
                        m_QuantityUnits = string.Empty;
                    }

                    return m_QuantityUnits; 
                }
                set { m_QuantityUnits = value ; }
            }
            public string QuantityRepresentation
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_QuantityRepresentation))
                    {
                        m_QuantityRepresentation = string.Empty;
                    }

                    return m_QuantityRepresentation; 
                }
                set { m_QuantityRepresentation = value ; }
            }
            public string Duration
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_Duration))
                    {
                        m_Duration = string.Empty;
                    }

                    return m_Duration; 
                }
                set { m_Duration = value ; }
            }
            public string MixtureIndicator
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_MixtureIndicator))
                    {
                        m_MixtureIndicator = string.Empty;
                    }

                    return m_MixtureIndicator; 
                }
                set { m_MixtureIndicator = value ; }
            }
            public string DrugPreparationID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugPreparationID))
                    {
                        m_DrugPreparationID = string.Empty;
                    }

                    return m_DrugPreparationID; 
                }
                set { m_DrugPreparationID = value ; }
            }
            public string PrescriptionType
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_PrescriptionType))
                    {
                        m_PrescriptionType = string.Empty;
                    }

                    return m_PrescriptionType; 
                }
                set { m_PrescriptionType = value ; }
            }
            public string DrugSource
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugSource))
                    {
                        m_DrugSource = string.Empty;
                    }

                    return m_DrugSource; 
                }
                set { m_DrugSource = value ; }
            }
            public string RxReviewDate
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_RxReviewDate))
                    {
                        m_RxReviewDate = string.Empty;
                    }

                    return m_RxReviewDate; 
                }
                set { m_RxReviewDate = value ; }
            }
            public string AuthorisedIssue
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_AuthorisedIssue))
                    {
                        m_AuthorisedIssue = string.Empty;
                    }

                    return m_AuthorisedIssue; 
                }
                set { m_AuthorisedIssue = value ; }
            }
            public string IssueCount
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_IssueCount))
                    {
                        m_IssueCount = string.Empty;
                    }

                    return m_IssueCount; 
                }
                set {
                    
                    if (String.IsNullOrEmpty(m_DBID))
                    {
                        m_DBID = string.Empty;
                    }

                    m_IssueCount = value ; 
                }
            }
            public string Status
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_Status))
                    {
                        m_Status = string.Empty;
                    }

                    return m_Status; 
                }
                set { m_Status = value ; }
            }
            public string DispenserID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DispenserID))
                    {
                        m_DispenserID = string.Empty;
                    }

                    return m_DispenserID; 
                }
                set { m_DispenserID = value ; }
            }
            public string EstimatedCost
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_EstimatedCost))
                    {
                        m_EstimatedCost = string.Empty;
                    }

                    return m_EstimatedCost; 
                }
                set { m_EstimatedCost = value ; }
            }
            public string IssuerID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_IssuerID))
                    {
                        m_IssuerID = string.Empty;
                    }

                    return m_IssuerID; 
                }
                set { m_IssuerID = value ; }
            }
            public string DrugPreparationValue
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugPreparationValue))
                    {
                        m_DrugPreparationValue = string.Empty;
                    }

                    return m_DrugPreparationValue; 
                }
                set { m_DrugPreparationValue = value ; }
            }
            public string DrugPreparationScheme
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugPreparationScheme))
                    {
                        m_DrugPreparationScheme = string.Empty;
                    }

                    return m_DrugPreparationScheme; 
                }
                set { m_DrugPreparationScheme = value ; }
            }
            public string DrugPreparationTerm
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugPreparationTerm))
                    {
                        m_DrugPreparationTerm = string.Empty;
                    }

                    return m_DrugPreparationTerm; 
                }
                set { m_DrugPreparationTerm = value ; }
            }
            public string DrugPreparationOldCode
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugPreparationOldCode))
                    {
                        m_DrugPreparationOldCode = string.Empty;
                    }

                    return m_DrugPreparationOldCode; 
                }
                set { m_DrugPreparationOldCode = value ; }
            }
            public string DrugPreparationMapCode
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugPreparationMapCode))
                    {
                        m_DrugPreparationMapCode = string.Empty;
                    }

                    return m_DrugPreparationMapCode; 
                }
                set { m_DrugPreparationMapCode = value ; }
            }
            public string DrugPreparationMapScheme
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_DrugPreparationMapScheme))
                    {
                        m_DrugPreparationMapScheme = string.Empty;
                    }

                    return m_DrugPreparationMapScheme; 
                }
                set { m_DrugPreparationMapScheme = value ; }
            }
            public string MedicationOrIssue
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_MedicationOrIssue))
                    {
                        m_MedicationOrIssue = string.Empty;
                    }

                    return m_MedicationOrIssue; 
                }
                set { m_MedicationOrIssue = value ; }
            }

            /// <summary>
            /// Builds the external table definition for the file at externalFilePath. Single quotes
            /// in the path are doubled so the path stays inside its quoted literal:
            /// C:\O'Neil\issue.txt becomes 'C:\O''Neil\issue.txt'. A null path throws
            /// NullReferenceException.
            /// </summary>
            public static string CreateExternalTableCommand(string externalFilePath)
            {
                // The 35 columns follow the same order as PopulateMyProps and ToString, DBID first
                // and MEDICATIONORISSUE last. Adding, removing or moving a column here breaks that
                // match unless both are changed with it.
                string command=
@"CREATE TABLE EXT_ISSUE EXTERNAL '##filename##'
(
DBID INTEGER,
PATIENTID INTEGER,
REFID INTEGER,
GUID CHAR(50),
FILESTATUS INTEGER,
OLDGUID CHAR(50),
AUTHORISEDUSERID INTEGER,
ORIGINALAUTHOR CHAR(50),
ASSIGNEDDATE DATE,
DATELASTISSUE DATE,
ISSUEMETHOD INTEGER,
DATERXEXPIRE DATE,
DOSAGE CHAR(50),
QUANTITY CHAR(50),
QUANTITYUNITS CHAR(50),
QUANTITYREPRESENTATION CHAR(50),
DURATION CHAR(50),
MIXTUREINDICATOR CHAR(50),
DRUGPREPARATIONID CHAR(50),
PRESCRIPTIONTYPE CHAR(50),
DRUGSOURCE CHAR(50),
RXREVIEWDATE DATE,
AUTHORISEDISSUE CHAR(50),
ISSUECOUNT INTEGER,
STATUS CHAR(50),
DISPENSERID CHAR(50),
ESTIMATEDCOST CHAR(50),
ISSUERID CHAR(50),
DRUGPREPARATIONVALUE CHAR(50),
DRUGPREPARATIONSCHEME CHAR(50),
DRUGPREPARATIONTERM CHAR(50),
DRUGPREPARATIONOLDCODE CHAR(50),
DRUGPREPARATIONMAPCODE CHAR(50),
DRUGPREPARATIONMAPSCHEME CHAR(50),
MEDICATIONORISSUE CHAR(11)
);";

                // Only the ##filename## marker is replaced; the rest of the text is returned as
                // written.
                return command.Replace("##filename##", externalFilePath.Replace("'", "''"));
            }

            /// <summary>
            /// Wraps value in single quotes and doubles any quote inside it, so O'Brien becomes
            /// 'O''Brien' and cannot end the literal early. value must not be null; the property
            /// getters passed in never return null.
            /// </summary>
            private static string SqlLiteral(string value)
            {
                return "'" + value.Replace("'", "''") + "'";
            }

            /// <summary>
            /// Assigns columns by fixed index, p[0] to DBID through p[34] to MedicationOrIssue. An
            /// array with fewer than 35 elements throws IndexOutOfRangeException, and elements
            /// after p[34] are ignored. Empty columns read back as empty strings through the
            /// getters.
            /// </summary>
            private void PopulateMyProps(string[] p)
            {
			// These indexes must follow the column order of the CSV extract; shifting one index
			// puts every value in the wrong property with no error raised.
			DBID=p[0];
PatientId=p[1];
RefID=p[2];
GUID=p[3];
FileStatus=p[4];
OldGUID=p[5];
AuthorisedUserID=p[6];
OriginalAuthor=p[7];
// p[8] is the first of the date columns and is copied as text with no format check.
AssignedDate=p[8];
DateLastIssue=p[9];
IssueMethod=p[10];
DateRxExpire=p[11];
Dosage=p[12];
Quantity=p[13];
QuantityUnits=p[14];
QuantityRepresentation=p[15];
Duration=p[16];
MixtureIndicator=p[17];
DrugPreparationID=p[18];
PrescriptionType=p[19];
DrugSource=p[20];
RxReviewDate=p[21];
AuthorisedIssue=p[22];
IssueCount=p[23];
Status=p[24];
DispenserID=p[25];
EstimatedCost=p[26];
IssuerID=p[27];
DrugPreparationValue=p[28];
DrugPreparationScheme=p[29];
DrugPreparationTerm=p[30];
DrugPreparationOldCode=p[31];
DrugPreparationMapCode=p[32];
DrugPreparationMapScheme=p[33];
MedicationOrIssue=p[34];

            }
	#region IDbObject Members

        /// <summary>
        /// Builds one insert statement for the Issue table. Every value, numeric or date alike, is
        /// written as a quoted string literal through SqlLiteral, in the same order as
        /// PopulateMyProps.
        /// </summary>
        public string ToInsertString()
        {
			 // Each value is cut to its width before SqlLiteral doubles its quotes, so a cut
			 // cannot split a doubled pair, though the quoted text may then exceed the width: a
			 // 3-character FileStatus of a'b goes out as 'a''b'. Padding stays inside the literal,
			 // so DBID 123 is sent as 123 and 12 spaces within the quotes, and a
			 // DrugPreparationTerm past 200 characters loses the rest without warning.
			 return
                @"insert into Issue values ("+
SqlLiteral(DBID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(PatientId.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(RefID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(GUID.PadRight(50).Substring(0, 50))+
" , " +
SqlLiteral(FileStatus.PadRight(3).Substring(0, 3))+
" , " +
SqlLiteral(OldGUID.PadRight(50).Substring(0, 50))+
" , " +
SqlLiteral(AuthorisedUserID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(OriginalAuthor.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(AssignedDate.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(DateLastIssue.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(IssueMethod.PadRight(20).Substring(0, 20))+
" , " +
SqlLiteral(DateRxExpire.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(Dosage.PadRight(50).Substring(0, 50))+
" , " +
SqlLiteral(Quantity.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(QuantityUnits.PadRight(30).Substring(0, 30))+
" , " +
SqlLiteral(QuantityRepresentation.PadRight(30).Substring(0, 30))+
" , " +
SqlLiteral(Duration.PadRight(50).Substring(0, 50))+
" , " +
SqlLiteral(MixtureIndicator.PadRight(50).Substring(0, 50))+
" , " +
SqlLiteral(DrugPreparationID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(PrescriptionType.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(DrugSource.PadRight(50).Substring(0, 50))+
" , " +
SqlLiteral(RxReviewDate.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(AuthorisedIssue.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(IssueCount.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(Status.PadRight(3).Substring(0, 3))+
" , " +
SqlLiteral(DispenserID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(EstimatedCost.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(IssuerID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(DrugPreparationValue.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(DrugPreparationScheme.PadRight(20).Substring(0, 20))+
" , " +
SqlLiteral(DrugPreparationTerm.PadRight(200).Substring(0, 200))+
" , " +
SqlLiteral(DrugPreparationOldCode.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(DrugPreparationMapCode.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(DrugPreparationMapScheme.PadRight(10).Substring(0, 10))+
" , " +
SqlLiteral(MedicationOrIssue.PadRight(11).Substring(0, 11))+
")"
				;
        }

		 /// <summary>
		 /// Produces one fixed-width line with no separators, so fields can only be told apart by
		 /// offset. Each field is padded with spaces to its width and then cut to it, so short and
		 /// long values both take exactly that many characters. Padding comes first because
		 /// Substring(0, n) throws ArgumentOutOfRangeException on a value shorter than n.
		 /// </summary>
		 public override string ToString()
        {
            // Widths add up to 997 characters per line. For example, DBID "123" becomes "123" plus
            // 12 spaces, and the offsets run DBID 0-14, PatientId 15-29, RefID 30-44, GUID 45-94.
            // Changing any one width moves every later field.
            return DBID.PadRight(15).Substring(0, 15)+ 
PatientId.PadRight(15).Substring(0, 15)+ 
RefID.PadRight(15).Substring(0, 15)+ 
GUID.PadRight(50).Substring(0, 50)+ 
FileStatus.PadRight(3).Substring(0, 3)+ 
OldGUID.PadRight(50).Substring(0, 50)+ 
AuthorisedUserID.PadRight(15).Substring(0, 15)+ 
OriginalAuthor.PadRight(15).Substring(0, 15)+ 
AssignedDate.PadRight(25).Substring(0, 25)+ 
DateLastIssue.PadRight(25).Substring(0, 25)+ 
IssueMethod.PadRight(20).Substring(0, 20)+ 
DateRxExpire.PadRight(25).Substring(0, 25)+ 
Dosage.PadRight(50).Substring(0, 50)+ 
Quantity.PadRight(15).Substring(0, 15)+ 
QuantityUnits.PadRight(30).Substring(0, 30)+ 
QuantityRepresentation.PadRight(30).Substring(0, 30)+ 
Duration.PadRight(50).Substring(0, 50)+ 
MixtureIndicator.PadRight(50).Substring(0, 50)+ 
DrugPreparationID.PadRight(15).Substring(0, 15)+ 
PrescriptionType.PadRight(15).Substring(0, 15)+ 
DrugSource.PadRight(50).Substring(0, 50)+ 
RxReviewDate.PadRight(25).Substring(0, 25)+ 
AuthorisedIssue.PadRight(15).Substring(0, 15)+ 
IssueCount.PadRight(15).Substring(0, 15)+ 
Status.PadRight(3).Substring(0, 3)+ 
DispenserID.PadRight(15).Substring(0, 15)+ 
EstimatedCost.PadRight(25).Substring(0, 25)+ 
IssuerID.PadRight(15).Substring(0, 15)+ 
DrugPreparationValue.PadRight(15).Substring(0, 15)+ 
DrugPreparationScheme.PadRight(20).Substring(0, 20)+ 
DrugPreparationTerm.PadRight(200).Substring(0, 200)+ 
DrugPreparationOldCode.PadRight(25).Substring(0, 25)+ 
DrugPreparationMapCode.PadRight(25).Substring(0, 25)+ 
DrugPreparationMapScheme.PadRight(10).Substring(0, 10)+ 
MedicationOrIssue.PadRight(11).Substring(0, 11)

				;
        }
	#endregion
    }
}
