/*
 * Declares the wire contracts for the reporting web service. The attributed classes are wrapped
 * message contracts: each body is one element named by WrapperName in the service namespace,
 * holding the fields as child elements in Order sequence, with each field name used as its element
 * name. Requests carry the practice string, and each response carries one field named after the
 * operation plus Result, which WebServiceAccess reads. The LogError and LogSuccessfulRun replies
 * are empty wrappers. The classes without attributes hold no members.
 */
using System;
using System.ServiceModel;

namespace CyneRen.Core.ALTATECReporting
{
    /// <summary>
    /// Sent by WebServiceAccess.LogError with the caller's source text and the exception message;
    /// the wrapper name and namespace together must match what the service expects for this
    /// operation.
    /// </summary>
    [MessageContract(WrapperName = "LogError", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class LogErrorRequest
    {
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public string source;

        /// <summary>
        /// Order puts source before message inside the wrapper; changing Order, Namespace or the
        /// field name changes the XML the service receives.
        /// </summary>
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 1)]
        public string message;
    }

    /// <summary>
    /// With no body members, the reply is an empty LogErrorResponse wrapper and the caller has
    /// nothing to read from it.
    /// </summary>
    [MessageContract(WrapperName = "LogErrorResponse", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class LogErrorResponse
    {
    }

    public class LogInfoRequest
    {
    }

    public class LogInfoResponse
    {
    }

    public class LogHeartbeatRequest
    {
    }

    public class LogHeartbeatResponse
    {
    }

    public class SuccessLogHeartbeatRequest
    {
    }

    public class SuccessLogHeartbeatResponse
    {
    }

    public class GetAccessDetailsRequest
    {
    }

    public class GetAccessDetailsResponse
    {
    }

    public class GetAccessDetails2Request
    {
    }

    public class GetAccessDetails2Response
    {
    }

    [MessageContract(WrapperName = "LogSuccessfulRun", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class LogSuccessfulRunRequest
    {
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public string practice;

        /// <summary>
        /// runDate follows practice in the body; the sender passes the run's DateTime as it is, and
        /// its text form is left to the message formatter.
        /// </summary>
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 1)]
        public DateTime runDate;
    }

    /// <summary>
    /// An empty reply, which WebServiceAccess.LogSuccessfulRun discards.
    /// </summary>
    [MessageContract(WrapperName = "LogSuccessfulRunResponse", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class LogSuccessfulRunResponse
    {
    }

    public class LogDriveStatisticsRequest
    {
    }

    public class LogDriveStatisticsResponse
    {
    }

    public class LogPatientCountRequest
    {
    }

    public class LogPatientCountResponse
    {
    }

    public class LogEntryRequest
    {
    }

    public class LogEntryResponse
    {
    }

    /// <summary>
    /// All four Get requests share this shape: a single practice string at Order 0 in the service
    /// namespace.
    /// </summary>
    [MessageContract(WrapperName = "GetLastSuccessfulRunDate", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetLastSuccessfulRunDateRequest
    {
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public string practice;
    }

    [MessageContract(WrapperName = "GetLastSuccessfulRunDateResponse", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetLastSuccessfulRunDateResponse
    {
        /// <summary>
        /// The field name GetLastSuccessfulRunDateResult doubles as the element name because no
        /// Name is set on the attribute; WebServiceAccess returns this field directly.
        /// </summary>
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public DateTime GetLastSuccessfulRunDateResult;
    }

    [MessageContract(WrapperName = "GetPollInterval", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetPollIntervalRequest
    {
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public string practice;
    }

    [MessageContract(WrapperName = "GetPollIntervalResponse", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetPollIntervalResponse
    {
        /// <summary>
        /// Returned unchanged by WebServiceAccess.GetPollInterval; this contract fixes no unit for
        /// it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public int GetPollIntervalResult;
    }

    public class GetRunWindowRequest
    {
    }

    public class GetRunWindowResponse
    {
    }

    [MessageContract(WrapperName = "GetAppointmentRequirements", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetAppointmentRequirementsRequest
    {
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public string practice;
    }

    [MessageContract(WrapperName = "GetAppointmentRequirementsResponse", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetAppointmentRequirementsResponse
    {
        /// <summary>
        /// Read by WebServiceAccess.GetAppointmentRequirements and returned as a plain int.
        /// </summary>
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public int GetAppointmentRequirementsResult;
    }

    [MessageContract(WrapperName = "GetApiTimeout", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetApiTimeoutRequest
    {
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public string practice;
    }

    [MessageContract(WrapperName = "GetApiTimeoutResponse", WrapperNamespace = "http://evmeria-medical.com/ALTATECReporting", IsWrapped = true)]
    public class GetApiTimeoutResponse
    {
        /// <summary>
        /// Read by WebServiceAccess.GetApiTimout as a plain int; the contract fixes no unit.
        /// </summary>
        [MessageBodyMember(Namespace = "http://evmeria-medical.com/ALTATECReporting", Order = 0)]
        public int GetApiTimeoutResult;
    }

    public class CanReportRunRequest
    {
    }

    public class CanReportRunResponse
    {
    }

    public class VacuumDayRequest
    {
    }

    public class VacuumDayResponse
    {
    }

    public class LogSuccessfulVacuumRequest
    {
    }

    public class LogSuccessfulVacuumResponse
    {
    }

    public class SetupSiteRequest
    {
    }

    public class SetupSiteResponse
    {
    }

    public class CheckSiteExistsRequest
    {
    }

    public class CheckSiteExistsResponse
    {
    }

    public class GetPracticeCodeRequest
    {
    }

    public class GetPracticeCodeResponse
    {
    }

    public class CreateSiteRequest
    {
    }

    public class CreateSiteResponse
    {
    }

    public class AccessDetails
    {
    }

    public class SerializableException
    {
    }

    public class KeyValuePairOfObjectObject
    {
    }
}
