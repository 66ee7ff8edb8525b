/*
 * Wraps each reporting web service operation in a short-lived WCF channel. A lazily built
 * ChannelFactory, named after the configured endpoint, creates one channel per request. Each
 * practice-based method wraps the practice's ToString in a request contract and returns that
 * reply's single result field.
 */
using System;
using System.ServiceModel;
using CyneRen.Core.ALTATECReporting;
using Evmeria.PrivoFen.Logging;

namespace CyneRen.API
{
    /// <summary>
    /// Calls the reporting web service through the ALTATECReportingSoap client endpoint in the
    /// configuration. The practice is sent as its ToString.
    /// </summary>
    public static class WebServiceAccess
    {
        /// <summary>
        /// Built once on first use of Factory and kept for the life of the process; every channel
        /// comes from it.
        /// </summary>
        private static ChannelFactory<ALTATECReportingSoap> m_factory;

        private static ChannelFactory<ALTATECReportingSoap> Factory
        {
            get
            {
                if (m_factory == null)
                {
                    m_factory = new ChannelFactory<ALTATECReportingSoap>("ALTATECReportingSoap");
                }
                return m_factory;
            }
        }

        /// <summary>
        /// Each request gets its own channel, and Close runs in finally after success or failure,
        /// so no channel serves two requests. Exceptions from the request still reach the caller.
        /// </summary>
        private static TResponse Call<TResponse>(Func<ALTATECReportingSoap, TResponse> call)
        {
            ALTATECReportingSoap channel = Factory.CreateChannel();
            try
            {
                return call(channel);
            }
            finally
            {
                ((IClientChannel)channel).Close();
            }
        }

        public static int GetAppointmentRequirements(object practice)
        {
            // practice must not be null, because ToString is called on it; the service sees only
            // that string.
            return Call(c => c.GetAppointmentRequirements(new GetAppointmentRequirementsRequest { practice = practice.ToString() })).GetAppointmentRequirementsResult;
        }

        public static DateTime GetLastSuccessfulRunDate(object practice)
        {
            return Call(c => c.GetLastSuccessfulRunDate(new GetLastSuccessfulRunDateRequest { practice = practice.ToString() })).GetLastSuccessfulRunDateResult;
        }

        public static int GetApiTimout(object practice)
        {
            return Call(c => c.GetApiTimeout(new GetApiTimeoutRequest { practice = practice.ToString() })).GetApiTimeoutResult;
        }

        public static int GetPollInterval(object practice)
        {
            return Call(c => c.GetPollInterval(new GetPollIntervalRequest { practice = practice.ToString() })).GetPollIntervalResult;
        }

        public static void LogSuccessfulRun(object practice, DateTime runDate)
        {
            // The empty response is returned from the lambda only so it fits Call, and it is then
            // dropped.
            Call(c => c.LogSuccessfulRun(new LogSuccessfulRunRequest { practice = practice.ToString(), runDate = runDate }));
        }

        /// <summary>
        /// A failure to reach the service is logged here, so the caller's loop carries on.
        /// </summary>
        public static void LogError(Exception exx, string source)
        {
            try
            {
                Call(c => c.LogError(new LogErrorRequest { source = source, message = exx.Message }));
            }
            catch (Exception e)
            {
                // The local log keeps the original message plus the reason reporting failed; a
                // failure inside Logger itself is not caught.
                Logger.LogError(source, exx.Message + " (not reported: " + e.Message + ")", false);
            }
        }
    }
}
