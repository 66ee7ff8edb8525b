/*
 * Runs the extraction service from start to finish against the clinical system data folder and the
 * reporting service, then checks its timer. Runs must recur after failures and stop once paused,
 * stopped or disposed, and a run with a failed patient must not be logged as successful.
 * FailingAccess takes the place of the clinical system through the IAccess constructor argument;
 * it counts runs and can hold each run at a gate. Because the service works on timer threads, each
 * wait polls shared state through Wait.Until.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using CyneRen.API;
using CyneRen.Core;
using VelroVia.API;
using Xunit;

namespace CyneRen.Tests
{
    public class ServiceTests
    {
        private const string Practice = "B86001";

        private static string DataFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClinicalSystemData"); }
        }

        /// <summary>
        /// PostgreSQL's xmin system column changes whenever a row is rewritten, so comparing it
        /// before and after a run shows whether that patient was reloaded.
        /// </summary>
        private static string Xmin(string dbid)
        {
            return (string)Db.Scalar("select xmin::text from patient where dbid = ?", dbid);
        }

        [Fact]
        public void ExtractionRunLoadsEveryPatientThenReloadsOnlyTheChangedOne()
        {
            ReportingHost.EnsureOpen();
            Db.Clear("patient", "event", "issue", "consultation", "patientstatus", "appointment");
            foreach (string file in Directory.GetFiles(DataFolder))
            {
                // Every patient file is dated to yesterday, so touching one file later is the only
                // change the next run can detect.
                File.SetLastWriteTime(file, DateTime.Now.AddDays(-1));
            }

            var service = new ALTATECServiceClass();
            service.StartService();
            try
            {
                // The first successful run is the one that records a last-run date for the
                // practice.
                Wait.Until(() => WebServiceAccess.GetLastSuccessfulRunDate(Practice) != DateTime.MinValue);
                Assert.Equal(3, Db.Count("patient"));
                Assert.Equal(1, Db.Count("patient", "familyname = ?", "O'Brien"));
                Assert.Equal(3, Db.Count("event"));
                Assert.Equal(1, Db.Count("issue"));
                Assert.Equal(2, Db.Count("consultation"));
                Assert.True(Db.Count("appointment") > 0);

                // Only 1003.xml is touched, so the next run should rewrite that patient's row and
                // leave patient 1001's row alone. The counts must stay the same, which shows that
                // the reload replaces rows rather than adding to them.
                string xmin1001 = Xmin("1001"), xmin1003 = Xmin("1003");
                DateTime touched = DateTime.Now;
                File.SetLastWriteTime(Path.Combine(DataFolder, "1003.xml"), touched);
                // Waiting for a run logged after the touch makes sure the run that detects the
                // change has finished.
                Wait.Until(() => WebServiceAccess.GetLastSuccessfulRunDate(Practice) > touched);

                Assert.Equal(xmin1001, Xmin("1001"));
                Assert.NotEqual(xmin1003, Xmin("1003"));
                Assert.Equal(3, Db.Count("patient"));
                Assert.Equal(3, Db.Count("event"));
                Assert.Equal(1, Db.Count("issue"));
                Assert.Equal(2, Db.Count("consultation"));
                Assert.Equal(2, Db.Count("patientstatus"));
            }
            finally
            {
                service.PauseService();
                service.StopService();
            }
        }

        /// <summary>
        /// A clinical system that is down, or, given a practice, one whose only patient's record
        /// cannot be read. Each run waits at the gate before it fails.
        /// </summary>
        private class FailingAccess : IAccess
        {
            /// <summary>
            /// Runs is raised with Interlocked because timer threads call in while the test reads
            /// the count.
            /// </summary>
            public int Runs;
            public string Practice;
            /// <summary>
            /// The gate starts open. A test that passes a closed gate holds its first run inside
            /// GetOrganisationDetails.
            /// </summary>
            public ManualResetEvent Gate = new ManualResetEvent(true);

            public XmlDocument GetOrganisationDetails()
            {
                Interlocked.Increment(ref Runs);
                Gate.WaitOne();
                // Without a practice, every run fails at its first call.
                if (Practice == null)
                {
                    throw new InvalidOperationException("clinical system down");
                }
                return Xml("<Organisation xmlns='http://www.e-mis.com/emisopen/MedicalRecord'><OrganisationList><Organisation><NationalCode>" +
                    Practice + "</NationalCode></Organisation></OrganisationList></Organisation>");
            }

            private static XmlDocument Xml(string text)
            {
                var doc = new XmlDocument();
                doc.LoadXml(text);
                return doc;
            }

            /// <summary>
            /// Every sequence call returns 1 and a list holding patient 4001, so a run with a
            /// practice goes on to GetMedicalRecord, which always throws.
            /// </summary>
            public object[] GetPatientSequence(int startId, int numberOfPatients) { return new object[] { 1, Xml("<PatientList><Patient><DBID>4001</DBID></Patient></PatientList>") }; }
            public XmlDocument GetChangedPatients(DateTime since) { throw new NotSupportedException(); }
            public XmlDocument GetChangedPatientMedical(DateTime since) { throw new NotSupportedException(); }
            public XmlDocument GetPatientAppointments(DateTime from, DateTime to, int patNumber) { return null; }
            public XmlDocument GetMedicalRecord(int patNumber) { throw new InvalidOperationException("record locked"); }
            public XmlDocument GetPatientDemographics(int patNumber) { throw new NotSupportedException(); }
            public XmlDocument GetCodedRecord(int patNumber) { throw new NotSupportedException(); }
            public XmlDocument GetMedicationIssues(int patNumber) { throw new NotSupportedException(); }
            public void Logout() { }
        }

        [Fact]
        public void FailedRunsAreFollowedByTheNextTickUntilPausedOrStopped()
        {
            ReportingHost.EnsureOpen();
            var access = new FailingAccess();
            var service = new ALTATECServiceClass(access) { TimerInterval = 500 };
            service.StartService();

            // Two runs show that a failed run does not end the timer. The short sleep lets a tick
            // that has already begun be counted before the pause.
            Wait.Until(() => access.Runs >= 2);
            Thread.Sleep(100);
            service.PauseService();
            int paused = access.Runs;
            // With a 500 ms interval, 1200 ms covers at least two ticks that would have run if the
            // pause had not held.
            Thread.Sleep(1200);
            Assert.Equal(paused, access.Runs);

            service.ContinueService();
            Wait.Until(() => access.Runs > paused);
            Thread.Sleep(100);
            service.StopService();
            int stopped = access.Runs;
            // As with the pause, 1200 ms spans at least two intervals, so any tick after
            // StopService would raise the count.
            Thread.Sleep(1200);
            Assert.Equal(stopped, access.Runs);
        }

        [Fact]
        public void ARunWithAFailedPatientIsNotRecordedAsSuccessful()
        {
            ReportingHost.EnsureOpen();
            var access = new FailingAccess { Practice = "T29001" };
            var service = new ALTATECServiceClass(access);
            service.StartService();
            try
            {
                Wait.Until(() => access.Runs >= 2);
                // The only patient's record always throws, so the practice must still have no
                // last-run date after two runs.
                Assert.Equal(DateTime.MinValue, WebServiceAccess.GetLastSuccessfulRunDate("T29001"));
            }
            finally
            {
                service.StopService();
            }
        }

        [Fact]
        public void StopDuringARunAndDisposeBothEndTheTicks()
        {
            ReportingHost.EnsureOpen();
            // A closed gate holds the first run inside the service while StopService is called.
            var access = new FailingAccess { Gate = new ManualResetEvent(false) };
            var service = new ALTATECServiceClass(access) { TimerInterval = 500 };
            service.StartService();
            Wait.Until(() => access.Runs == 1);
            service.StopService();
            // Releasing the held run after the stop checks that finishing it does not schedule
            // another tick, so the count must stay at 1.
            access.Gate.Set();
            Thread.Sleep(1500);
            Assert.Equal(1, access.Runs);

            var idle = new FailingAccess();
            var disposed = new ALTATECServiceClass(idle) { TimerInterval = 500 };
            disposed.StartService();
            Wait.Until(() => idle.Runs >= 1);
            // Dispose on its own, without StopService, must also end the ticks.
            disposed.Dispose();
            // The 200 ms lets a tick that has already begun finish before the baseline count is
            // read.
            Thread.Sleep(200);
            int runs = idle.Runs;
            Thread.Sleep(1200);
            Assert.Equal(runs, idle.Runs);
        }

        private class ThrowingService : EvmeriaService
        {
            public int Runs;

            /// <summary>
            /// Tests the base class directly: an exception that escapes DoWork must not stop the
            /// later ticks.
            /// </summary>
            protected override void DoWork()
            {
                Interlocked.Increment(ref Runs);
                throw new InvalidOperationException("run failed");
            }
        }

        [Fact]
        public void ADoWorkThatThrowsIsFollowedByTheNextTick()
        {
            var service = new ThrowingService { TimerInterval = 300 };
            service.StartService();
            try
            {
                Wait.Until(() => service.Runs >= 2);
            }
            finally
            {
                service.StopService();
            }
        }
    }
}
