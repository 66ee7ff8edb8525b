/*
 * Holds one appointment as raw text values and writes it out either as an SQL insert statement or
 * as a fixed-width text line. The string constructor splits a quoted CSV row with
 * CSVHelper.ParseQuotedCSVRow, and PopulateMyProps hands the pieces to the property setters by
 * position; the parameterless constructor leaves the values for a caller to set. Both output
 * methods read only through the getters, pad each value with spaces, cut it to one shared width
 * per column, and emit the columns in one order. ToInsertString then quotes each cut value with
 * SqlLiteral, while ToString joins them with nothing between.
 */
using System;

using Evmeria.PrivoFen.Data.Loader;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;
using CyneRen.Core;

namespace Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers
{
    /// <summary>
    /// One appointment row from the CSV extract. Fields keep raw text, and the output methods write
    /// 15 columns in a fixed order, SlotID first and HolderLastName last.
    /// </summary>
    public class Appointment : IAppointment, IDbObject
    {
        /// <summary>
        /// Column 0 of the row; on output it is 15 characters wide and fills offsets 0-14 of the
        /// ToString line.
        /// </summary>
        private string m_SlotID = null;
        private string m_SiteID = null;
        /// <summary>
        /// Kept as the raw text of column 2 and never parsed; output allows 25 characters at
        /// offsets 30-54, and anything longer is dropped.
        /// </summary>
        private string m_Date = null;
        private string m_StartTime = null;
        private string m_Duration = null;
        /// <summary>
        /// Notes gets 300 characters at offsets 85-384; a longer note loses everything past its
        /// 300th character in both outputs.
        /// </summary>
        private string m_Notes = null;
        private string m_Reason = null;
        /// <summary>
        /// SessionName is 100 wide at offsets 485-584, right after Reason's 100 characters at
        /// 385-484.
        /// </summary>
        private string m_SessionName = null;
        private string m_SessionDBID = null;
        /// <summary>
        /// Column 9; written 25 wide at offsets 600-624.
        /// </summary>
        private string m_Status = null;
        private string m_HolderDBID = null;
        private string m_HolderRefID = null;
        private string m_HolderTitle = null;
        /// <summary>
        /// HolderFirstNames is 300 wide at offsets 705-1004, and m_HolderLastName after it fills
        /// 1005-1124, the end of the line.
        /// </summary>
        private string m_HolderFirstNames = null;
        private string m_HolderLastName = null;

        /// <summary>
        /// The row must split into at least 15 values, or PopulateMyProps throws
        /// IndexOutOfRangeException and no object is returned.
        /// </summary>
        public Appointment(string csvRow)
        {
            String[] splitRow = CSVHelper.ParseQuotedCSVRow(csvRow);

            // PopulateMyProps is the only place the split values reach the properties; the
            // constructor adds no checks of its own.
            PopulateMyProps(splitRow);
        }

        /// <summary>
        /// Every field stays null until set, and the getters turn that into string.Empty, so
        /// ToString on a fresh object gives a line of nothing but spaces and ToInsertString gives
        /// 15 quoted runs of spaces.
        /// </summary>
        public Appointment()
        {
        }

        
            /// <summary>
            /// Same rule for every getter below: null or empty becomes string.Empty and is stored
            /// back, so the output methods never call a string method on null.
            /// </summary>
            public string SlotID
            {
                get 
                {
                    // A value made only of spaces is neither null nor empty, so it is returned as
                    // it stands and then padded like any other text.
                    if(String.IsNullOrEmpty(m_SlotID))
                    {
                        m_SlotID = string.Empty;
                    }

                    return m_SlotID; 
                }
                // Null is stored as given; it is replaced with string.Empty only on the next read
                // through the getter.
                set { m_SlotID = value ; }
            }
            public string SiteID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_SiteID))
                    {
                        m_SiteID = string.Empty;
                    }

                    return m_SiteID; 
                }
                set { m_SiteID = value ; }
            }
            public string Date
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_Date))
                    {
                        m_Date = string.Empty;
                    }

                    return m_Date; 
                }
                set { m_Date = value ; }
            }
            public string StartTime
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_StartTime))
                    {
                        m_StartTime = string.Empty;
                    }

                    return m_StartTime; 
                }
                set { m_StartTime = value ; }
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
            public string Notes
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_Notes))
                    {
                        m_Notes = string.Empty;
                    }

                    return m_Notes; 
                }
                set { m_Notes = value ; }
            }
            public string Reason
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_Reason))
                    {
                        m_Reason = string.Empty;
                    }

                    return m_Reason; 
                }
                set { m_Reason = value ; }
            }
            public string SessionName
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_SessionName))
                    {
                        m_SessionName = string.Empty;
                    }

                    return m_SessionName; 
                }
                set { m_SessionName = value ; }
            }
            public string SessionDBID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_SessionDBID))
                    {
                        m_SessionDBID = string.Empty;
                    }

                    return m_SessionDBID; 
                }
                set { m_SessionDBID = value ; }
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
            public string HolderDBID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_HolderDBID))
                    {
                        m_HolderDBID = string.Empty;
                    }

                    return m_HolderDBID; 
                }
                set { m_HolderDBID = value ; }
            }
            public string HolderRefID
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_HolderRefID))
                    {
                        m_HolderRefID = string.Empty;
                    }

                    return m_HolderRefID; 
                }
                set { m_HolderRefID = value ; }
            }
            public string HolderTitle
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_HolderTitle))
                    {
                        m_HolderTitle = string.Empty;
                    }

                    return m_HolderTitle; 
                }
                set { m_HolderTitle = value ; }
            }
            public string HolderFirstNames
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_HolderFirstNames))
                    {
                        m_HolderFirstNames = string.Empty;
                    }

                    return m_HolderFirstNames; 
                }
                set { m_HolderFirstNames = value ; }
            }
            public string HolderLastName
            {
                get 
                {
                    if(String.IsNullOrEmpty(m_HolderLastName))
                    {
                        m_HolderLastName = string.Empty;
                    }

                    return m_HolderLastName; 
                }
                set { m_HolderLastName = value ; }
            }

            public static string CreateExternalTableCommand(string externalFilePath)
            {
                string command=
@"";

                // Only ##filename## markers in command are replaced, and each single quote in the
                // path is doubled first, so D:\x'y.csv goes in as D:\x''y.csv; a null
                // externalFilePath throws NullReferenceException.
                return command.Replace("##filename##", externalFilePath.Replace("'", "''"));
            }

            /// <summary>
            /// Wraps value in single quotes and doubles inner quotes, so it's becomes 'it''s' and
            /// cannot end the literal early. value must not be null; the getters passed in never
            /// return null.
            /// </summary>
            private static string SqlLiteral(string value)
            {
                return "'" + value.Replace("'", "''") + "'";
            }

            /// <summary>
            /// Position is the only link between a CSV column and a property, so the extract's
            /// column order must match these indexes. Values after p[14] are ignored, null elements
            /// are accepted because the getters turn them into empty strings, and a null array
            /// throws NullReferenceException at p[0].
            /// </summary>
            private void PopulateMyProps(string[] p)
            {
                SlotID = p[0];
                SiteID = p[1];
                Date = p[2];
                StartTime = p[3];
                Duration = p[4];
                Notes = p[5];
                Reason = p[6];
                SessionName = p[7];
                SessionDBID = p[8];
                Status = p[9];
                HolderDBID = p[10];
                HolderRefID = p[11];
                HolderTitle = p[12];
                HolderFirstNames = p[13];
                HolderLastName = p[14];
            }
	#region IDbObject Members

        /// <summary>
        /// Builds one insert statement for the Appointment table. Every value goes through
        /// SqlLiteral as a quoted string, in the order SlotID to HolderLastName.
        /// </summary>
        public string ToInsertString()
        {
			 // Each value is cut to its width before SqlLiteral doubles its quotes, so a cut
			 // cannot split a doubled pair or lose the closing quote; the quoted text may then run
			 // past the width, since a 15-character SlotID with one quote becomes 16 characters
			 // between the outer quotes. Padding stays inside the literal, so SiteID S1 is sent as
			 // S1 followed by 13 spaces within the quotes.
			 return
                @"insert into Appointment values ("+
SqlLiteral(SlotID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(SiteID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(Date.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(StartTime.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(Duration.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(Notes.PadRight(300).Substring(0, 300))+
" , " +
SqlLiteral(Reason.PadRight(100).Substring(0, 100))+
" , " +
SqlLiteral(SessionName.PadRight(100).Substring(0, 100))+
" , " +
SqlLiteral(SessionDBID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(Status.PadRight(25).Substring(0, 25))+
" , " +
SqlLiteral(HolderDBID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(HolderRefID.PadRight(15).Substring(0, 15))+
" , " +
SqlLiteral(HolderTitle.PadRight(50).Substring(0, 50))+
" , " +
SqlLiteral(HolderFirstNames.PadRight(300).Substring(0, 300))+
" , " +
SqlLiteral(HolderLastName.PadRight(120).Substring(0, 120))+
")"
				;
        }

		 /// <summary>
		 /// Produces one fixed-width line of 15 fields totalling 1125 characters. Each field is
		 /// padded with spaces and then cut to its width; padding first keeps Substring from
		 /// throwing on short values.
		 /// </summary>
		 public override string ToString()
        {
            // Notes and HolderFirstNames take 300 characters each, so a 20-character note is
            // followed by 280 spaces. Fields have no separators, so changing any width shifts the
            // offset of every later field.
            return SlotID.PadRight(15).Substring(0, 15)+ 
SiteID.PadRight(15).Substring(0, 15)+ 
Date.PadRight(25).Substring(0, 25)+ 
StartTime.PadRight(15).Substring(0, 15)+ 
Duration.PadRight(15).Substring(0, 15)+ 
Notes.PadRight(300).Substring(0, 300)+ 
Reason.PadRight(100).Substring(0, 100)+ 
SessionName.PadRight(100).Substring(0, 100)+ 
SessionDBID.PadRight(15).Substring(0, 15)+ 
Status.PadRight(25).Substring(0, 25)+ 
HolderDBID.PadRight(15).Substring(0, 15)+ 
HolderRefID.PadRight(15).Substring(0, 15)+ 
HolderTitle.PadRight(50).Substring(0, 50)+ 
HolderFirstNames.PadRight(300).Substring(0, 300)+ 
HolderLastName.PadRight(120).Substring(0, 120)

				;
        }
	#endregion
    }
}
