// Stand-in for the reporting web service, which cannot be had here. It hosts the
// ALTATECReportingSoap contract at the Address in its App.config, answers the settings in its
// appSettings, keeps each practice's last successful run in memory and prints reported errors.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using CyneRen.Core.ALTATECReporting;

namespace ReportingService
{
    public class ReportingService : ALTATECReportingSoap
    {
        private static readonly Dictionary<string, DateTime> m_lastRuns = new Dictionary<string, DateTime>();

        public static void Main()
        {
            Open();
            Console.WriteLine("Reporting stand-in listening");
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Open()
        {
            ServiceHost host = new ServiceHost(typeof(ReportingService));
            host.AddServiceEndpoint(typeof(ALTATECReportingSoap), new BasicHttpBinding(), ConfigurationManager.AppSettings["Address"]);
            host.Open();
            return host;
        }

        private static int Setting(string key)
        {
            return int.Parse(ConfigurationManager.AppSettings[key]);
        }

        public GetPollIntervalResponse GetPollInterval(GetPollIntervalRequest request)
        {
            return new GetPollIntervalResponse { GetPollIntervalResult = Setting("PollInterval") };
        }

        public GetApiTimeoutResponse GetApiTimeout(GetApiTimeoutRequest request)
        {
            return new GetApiTimeoutResponse { GetApiTimeoutResult = Setting("ApiTimeout") };
        }

        public GetAppointmentRequirementsResponse GetAppointmentRequirements(GetAppointmentRequirementsRequest request)
        {
            return new GetAppointmentRequirementsResponse { GetAppointmentRequirementsResult = Setting("AppointmentMonths") };
        }

        public LogSuccessfulRunResponse LogSuccessfulRun(LogSuccessfulRunRequest request)
        {
            lock (m_lastRuns)
            {
                m_lastRuns[request.practice] = request.runDate;
            }
            return new LogSuccessfulRunResponse();
        }

        public GetLastSuccessfulRunDateResponse GetLastSuccessfulRunDate(GetLastSuccessfulRunDateRequest request)
        {
            DateTime lastRun;
            lock (m_lastRuns)
            {
                if (!m_lastRuns.TryGetValue(request.practice, out lastRun))
                {
                    lastRun = DateTime.MinValue;
                }
            }
            return new GetLastSuccessfulRunDateResponse { GetLastSuccessfulRunDateResult = lastRun };
        }

        public LogErrorResponse LogError(LogErrorRequest request)
        {
            Console.WriteLine("Error from {0}: {1}", request.source, request.message);
            return new LogErrorResponse();
        }

        public LogInfoResponse LogInfo(LogInfoRequest request) { throw new NotSupportedException(); }
        public LogHeartbeatResponse LogHeartbeat(LogHeartbeatRequest request) { throw new NotSupportedException(); }
        public SuccessLogHeartbeatResponse SuccessLogHeartbeat(SuccessLogHeartbeatRequest request) { throw new NotSupportedException(); }
        public GetAccessDetailsResponse GetAccessDetails(GetAccessDetailsRequest request) { throw new NotSupportedException(); }
        public GetAccessDetails2Response GetAccessDetails2(GetAccessDetails2Request request) { throw new NotSupportedException(); }
        public LogDriveStatisticsResponse LogDriveStatistics(LogDriveStatisticsRequest request) { throw new NotSupportedException(); }
        public LogPatientCountResponse LogPatientCount(LogPatientCountRequest request) { throw new NotSupportedException(); }
        public LogEntryResponse LogEntry(LogEntryRequest request) { throw new NotSupportedException(); }
        public GetRunWindowResponse GetRunWindow(GetRunWindowRequest request) { throw new NotSupportedException(); }
        public CanReportRunResponse CanReportRun(CanReportRunRequest request) { throw new NotSupportedException(); }
        public VacuumDayResponse VacuumDay(VacuumDayRequest request) { throw new NotSupportedException(); }
        public LogSuccessfulVacuumResponse LogSuccessfulVacuum(LogSuccessfulVacuumRequest request) { throw new NotSupportedException(); }
        public SetupSiteResponse SetupSite(SetupSiteRequest request) { throw new NotSupportedException(); }
        public CheckSiteExistsResponse CheckSiteExists(CheckSiteExistsRequest request) { throw new NotSupportedException(); }
        public GetPracticeCodeResponse GetPracticeCode(GetPracticeCodeRequest request) { throw new NotSupportedException(); }
        public CreateSiteResponse CreateSite(CreateSiteRequest request) { throw new NotSupportedException(); }
    }
}
