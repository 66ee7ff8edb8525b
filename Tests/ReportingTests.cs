/*
 * Checks WebServiceAccess against the reporting service opened by ReportingHost: the per-practice
 * settings it returns, the last successful run it stores, and the error reports it sends.
 */
using System;
using System.IO;
using CyneRen.API;
using Xunit;

namespace CyneRen.Tests
{
    public class ReportingTests
    {
        [Fact]
        public void SettingsAndTheLastRunComeBackFromTheReportingService()
        {
            ReportingHost.EnsureOpen();
            Assert.Equal(1000, WebServiceAccess.GetPollInterval("P9"));
            Assert.Equal(10, WebServiceAccess.GetApiTimout("P9"));
            Assert.Equal(6, WebServiceAccess.GetAppointmentRequirements("P9"));

            // A practice with no recorded run gives DateTime.MinValue, and the service tests treat
            // that value as not yet run.
            Assert.Equal(DateTime.MinValue, WebServiceAccess.GetLastSuccessfulRunDate("P9"));
            var run = new DateTime(2026, 12, 1, 15, 30, 0);
            WebServiceAccess.LogSuccessfulRun("P9", run);
            Assert.Equal(run, WebServiceAccess.GetLastSuccessfulRunDate("P9"));
        }

        [Fact]
        public void LogErrorReachesTheService()
        {
            ReportingHost.EnsureOpen();
            // The error report is seen through the console output, so Console.Out is swapped here
            // and put back in finally, which lets later tests print normally.
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                WebServiceAccess.LogError(new InvalidOperationException("patient 1001 failed"), "ServiceTests");
            }
            finally
            {
                Console.SetOut(console);
            }
            // The printed line joins the source and the exception message with a colon and a
            // space.
            Assert.Contains("ServiceTests: patient 1001 failed", printed.ToString());
        }
    }
}
