/*
 * Checks the two XML parsers that turn flat medical-record XML into record objects and database
 * rows, and the loader that copies rows out of external tables. The Flat sample holds every record
 * type, spread over two patients, so one parse and one load can be checked table by table in the
 * shared database, which each test clears first. Parsing that could loop on unexpected content
 * runs on background threads with a timed join.
 */
using System.Threading;
using Evmeria.PrivoFen.Data.Loader.ExternalTableLoader;
using Evmeria.PrivoFen.Data.Loader.Perparation.Xml;
using Xunit;

namespace CyneRen.Tests
{
    public class LoaderTests
    {
        /// <summary>
        /// The apostrophe in a family name checks that values are quoted when they are written to
        /// SQL. Patient, Event and PatientStatus use PatientId, while Medication and Consultation
        /// use PatientID. The one Medication is expected to become the issue row for patient 1001.
        /// </summary>
        private const string Flat =
            "<MedicalRecord>" +
            "<Patient><DBID>1001</DBID><PatientId>1001</PatientId><FamilyName>O'Brien</FamilyName></Patient>" +
            "<Event><DBID>5001</DBID><PatientId>1001</PatientId><DisplayTerm>Blood pressure</DisplayTerm></Event>" +
            "<Medication><DBID>6001</DBID><PatientID>1001</PatientID><Dosage>One daily</Dosage></Medication>" +
            "<Patient><DBID>1002</DBID><PatientId>1002</PatientId><FamilyName>Hughes</FamilyName></Patient>" +
            "<PatientStatus><PatientId>1002</PatientId><CodeTerm>Registered</CodeTerm></PatientStatus>" +
            "<Consultation><DBID>7001</DBID><PatientID>1002</PatientID></Consultation>" +
            "<Appointment><SlotID>8001</SlotID><Date>20/11/2026</Date></Appointment>" +
            "<User><DBID>9</DBID><LastName>Jones</LastName></User>" +
            "</MedicalRecord>";

        [Fact]
        public void ParsedRecordsLoadOneRowEach()
        {
            // The tables are emptied first because the row counts below are exact.
            Db.Clear("patient", "event", "issue", "consultation", "patientstatus", "appointment", "staff");
            var loader = new XmlLoader();
            // ParseXmlString only fills the loader's lists; nothing reaches the database until
            // LoadParsedFiles is called.
            Assert.True(loader.ParseXmlString(Flat));
            Assert.Equal(2, loader.Patients.Count);
            Assert.Equal("O'Brien", loader.Patients[0].FamilyName);

            Assert.True(loader.LoadParsedFiles());
            Assert.Equal(2, Db.Count("patient"));
            Assert.Equal(1, Db.Count("patient", "familyname = ?", "O'Brien"));
            Assert.Equal(1, Db.Count("event", "patientid = ? and displayterm = ?", "1001", "Blood pressure"));
            Assert.Equal(1, Db.Count("issue", "patientid = ?", "1001"));
            Assert.Equal(1, Db.Count("patientstatus", "patientid = ?", "1002"));
            Assert.Equal(1, Db.Count("consultation", "patientid = ?", "1002"));
            Assert.Equal(1, Db.Count("appointment", "slotid = ?", "8001"));
            Assert.Equal(1, Db.Count("staff", "lastname = ?", "Jones"));
        }

        [Fact]
        public void RecordsAreReadPastUnknownChildrenCommentsAndWhitespace()
        {
            var loader = new XmlLoader();
            bool parsed = false;
            // The appointment holds a comment and a nested unknown element before Date, and Date
            // must still be read. The five-second join makes a reader that stops advancing fail
            // the test instead of hanging it.
            var reader = new Thread(() => parsed = loader.ParseXmlString(
                "<MedicalRecord><Appointment><SlotID>8002</SlotID><!-- moved --><Room><Floor>2</Floor></Room><Date>21/11/2026</Date></Appointment></MedicalRecord>")) { IsBackground = true };
            reader.Start();
            Assert.True(reader.Join(5000) && parsed);
            Assert.Equal("21/11/2026", loader.Appointments[0].Date);

            var dataPrep = new XmlToDbObject();
            // XmlToDbObject is the second parser. Here, whitespace text between elements and an
            // unknown child come before the field that must be read.
            reader = new Thread(() => dataPrep.ParseXmlString(
                "<MedicalRecord>\n  <Patient>\n    <DBID>2001</DBID>\n    <Room>4</Room>\n    <FamilyName>Ng</FamilyName>\n  </Patient>\n</MedicalRecord>")) { IsBackground = true };
            reader.Start();
            // This only checks that parsing finished in time; the result is checked through the
            // filled list.
            Assert.True(reader.Join(5000));
            Assert.Equal("Ng", dataPrep.Patients[0].FamilyName);
        }

        [Fact]
        public void MalformedXmlIsReportedNotThrown()
        {
            // A missing end tag must give false rather than an exception.
            Assert.False(new XmlLoader().ParseXmlString("<Patient><DBID>1</Patient>"));
        }

        [Fact]
        public void ExternalTablesAreCopiedIntoTheirTables()
        {
            Db.Clear("patient", "event");
            // The external tables take their targets' columns through LIKE. Because of if not
            // exists they survive between runs, which is why they are cleared on their own below.
            OdbcCommandExecutor.ExecuteNonQuery("create table if not exists ext_patient (like patient)");
            OdbcCommandExecutor.ExecuteNonQuery("create table if not exists ext_event (like event)");
            Db.Clear("ext_patient", "ext_event");
            OdbcCommandExecutor.ExecuteNonQuery("insert into ext_patient (dbid, familyname) values (?, ?)", "2001", "Ng");
            OdbcCommandExecutor.ExecuteNonQuery("insert into ext_event (dbid, patientid) values (?, ?)", "5201", "2001");

            // The test expects the rows of each ext_ table to end up in the table of the same name
            // without the prefix.
            new Evmeria.PrivoFen.Data.Loader.Loader.ExternalTableLoader.ExternalTableLoader().Load();

            Assert.Equal(1, Db.Count("patient", "dbid = ? and familyname = ?", "2001", "Ng"));
            Assert.Equal(1, Db.Count("event", "patientid = ?", "2001"));
        }
    }
}
