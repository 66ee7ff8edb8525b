/*
 * Checks the fixed-layout record classes: building them from quoted comma-separated rows, their
 * fixed-width ToString lines, the SQL insert text they produce and the external-table command. It
 * also checks the XmlToDbObject pass that reads saved flat XML files and writes one fixed-width
 * file per record type. The expected lengths and offsets follow from each class's field widths, so
 * changing a width means changing these numbers.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Evmeria.PrivoFen.Data.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Data.Loader.Perparation.Xml;
using Xunit;

namespace CyneRen.Tests
{
    public class RecordTests
    {
        /// <summary>
        /// Builds a row with the given number of quoted fields named from f1 upward, for example
        /// "f1","f2","f3" for 3, so each assertion can tell which position filled a property.
        /// </summary>
        private static string Row(int fields)
        {
            return "\"" + string.Join("\",\"", Enumerable.Range(1, fields).Select(i => "f" + i)) + "\"";
        }

        [Fact]
        public void RowConstructorsAssignFieldsByPosition()
        {
            // Staff takes 19 fields, with DBID first, LastName ninth and RoleLocationID last.
            var staff = new Staff(Row(19));
            Assert.Equal("f1", staff.DBID);
            Assert.Equal("f9", staff.LastName);
            Assert.Equal("f19", staff.RoleLocationID);

            var appointment = new Appointment(Row(15));
            Assert.Equal("f1", appointment.SlotID);
            Assert.Equal("f6", appointment.Notes);
            Assert.Equal("f15", appointment.HolderLastName);

            Assert.Equal("f17", new Patient(Row(17)).MobilePhone);
        }

        [Fact]
        public void ToStringIsFixedWidth()
        {
            var patient = new Patient { DBID = "1001", FamilyName = "O'Brien" };
            string line = patient.ToString();
            // The line length does not depend on the values, because each field is padded to its
            // width. Here DBID fills 4 of its 15 characters and is followed by 11 spaces.
            Assert.Equal(1909, line.Length);
            Assert.StartsWith("1001" + new string(' ', 11), line);
            Assert.Equal(975, new Staff().ToString().Length);
            // The length is expected to stay 1125 even with 400 characters of notes.
            Assert.Equal(1125, new Appointment { Notes = new string('n', 400) }.ToString().Length);
            Assert.Equal(510, new PatientStatus().ToString().Length);
        }

        [Fact]
        public void ToInsertStringQuotesCutsAndPads()
        {
            // DisplayTerm is cut to 200 characters and PatientId is padded to 15. CodeTerm is
            // padded to 200 as well: its 6 characters plus 194 spaces, with the quote doubled
            // after padding, so the extra quote is not counted in the width.
            string ev = new Event { PatientId = "1001", DisplayTerm = new string('d', 250), CodeTerm = "O'Neil" }.ToInsertString();
            Assert.StartsWith("insert into event values ('1001           ' , ", ev);
            Assert.Contains("'" + new string('d', 200) + "'", ev);
            Assert.DoesNotContain(new string('d', 201), ev);
            Assert.EndsWith("'O''Neil" + new string(' ', 194) + "')", ev);

            // Here cutting also comes before quoting. The 7-character value is cut to its width of
            // 5, and only then is its quote doubled.
            Assert.Contains("'Y''ess'", new Patient { INTERPRETERREQUIRED = "Y'essss" }.ToInsertString());
            // PatientStatus pads PatientId to 15 as Event does, and each class writes its table
            // name in its own case.
            Assert.StartsWith("insert into patientstatus values ('1" + new string(' ', 14) + "' , ", new PatientStatus { PatientId = "1" }.ToInsertString());
            Assert.StartsWith("insert into Appointment values ('8001" + new string(' ', 11) + "' , ", new Appointment { SlotID = "8001" }.ToInsertString());
            Assert.StartsWith("insert into Issue values (", new Issue().ToInsertString());
            Assert.StartsWith("insert into consultation values (", new Consultation().ToInsertString());
            Assert.StartsWith("insert into location values (", new Location().ToInsertString());
            Assert.StartsWith("insert into locationtype values (", new LocationType().ToInsertString());
        }

        [Fact]
        public void ExternalTableCommandNamesItsOwnTableAndFile()
        {
            string command = PatientStatus.CreateExternalTableCommand("Extract/FLAT_PATIENTSTATUS.txt");
            // The command names the EXT_ table after the record type and puts the given path in
            // unchanged.
            Assert.StartsWith("CREATE TABLE EXT_PATIENTSTATUS EXTERNAL 'Extract/FLAT_PATIENTSTATUS.txt'", command);
            Assert.Contains("PATIENTTYPESCHEME CHAR(20)", command);
            // The column list must close with a single parenthesis.
            Assert.DoesNotContain("))", command);
        }

        [Fact]
        public void FlatXmlFilesBecomeFixedWidthFiles()
        {
            // The whole save location is deleted first, so PrepareData finds only the one day
            // folder written below.
            string saveLocation = ConfigurationManager.AppSettings["BaseSaveLocation"];
            if (Directory.Exists(saveLocation))
            {
                Directory.Delete(saveLocation, true);
            }
            Directory.CreateDirectory(Path.Combine(saveLocation, "01122026"));
            // Two events for one patient check that every record of a type is written, not only
            // the first.
            File.WriteAllText(Path.Combine(saveLocation, "01122026", "FLAT - 1.xml"),
                "<MedicalRecord><Patient><DBID>1</DBID><FamilyName>Ng</FamilyName></Patient>" +
                "<Event><DBID>2</DBID><PatientId>1</PatientId></Event><Event><DBID>3</DBID><PatientId>1</PatientId></Event></MedicalRecord>");

            var dataPrep = new XmlToDbObject();
            dataPrep.PrepareData();

            string patients = File.ReadAllText(ConfigurationManager.AppSettings["FLAT_PATIENT"]);
            Assert.Equal(1909, patients.Length);
            // 15+15+25+50+300 = 405 is the offset where FamilyName starts in a patient line.
            Assert.Equal("Ng", patients.Substring(15 + 15 + 25 + 50 + 300, 2));
            Assert.Equal(2, dataPrep.Events.Count);
            // The event file is the events' ToString lines joined with no separator between them.
            Assert.Equal(dataPrep.Events[0].ToString() + dataPrep.Events[1].ToString(), File.ReadAllText(ConfigurationManager.AppSettings["FLAT_EVENT"]));
        }
    }
}
