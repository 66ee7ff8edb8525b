using System;
using System.Xml.Serialization;
using System.ServiceModel;


namespace CyneRen.Core.ALTATECReporting
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://evmeria-medical.com/ALTATECReporting", ConfigurationName = "ALTATECReporting.ALTATECReportingSoap")]
    public interface ALTATECReportingSoap
    {

        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogError", ReplyAction = "*")]
        LogErrorResponse LogError(LogErrorRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogInfo", ReplyAction = "*")]
        LogInfoResponse LogInfo(LogInfoRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogHeartbeat", ReplyAction = "*")]
        LogHeartbeatResponse LogHeartbeat(LogHeartbeatRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/SuccessLogHeartbeat", ReplyAction = "*")]
        SuccessLogHeartbeatResponse SuccessLogHeartbeat(SuccessLogHeartbeatRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetAccessDetails", ReplyAction = "*")]
        GetAccessDetailsResponse GetAccessDetails(GetAccessDetailsRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetAccessDetails2", ReplyAction = "*")]
        GetAccessDetails2Response GetAccessDetails2(GetAccessDetails2Request request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogSuccessfulRun", ReplyAction = "*")]
        LogSuccessfulRunResponse LogSuccessfulRun(LogSuccessfulRunRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogDriveStatistics", ReplyAction = "*")]
        LogDriveStatisticsResponse LogDriveStatistics(LogDriveStatisticsRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogPatientCount", ReplyAction = "*")]
        LogPatientCountResponse LogPatientCount(LogPatientCountRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogEntry", ReplyAction = "*")]
        LogEntryResponse LogEntry(LogEntryRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetLastSuccessfulRunDate", ReplyAction = "*")]
        GetLastSuccessfulRunDateResponse GetLastSuccessfulRunDate(GetLastSuccessfulRunDateRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetPollInterval", ReplyAction = "*")]
        GetPollIntervalResponse GetPollInterval(GetPollIntervalRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetRunWindow", ReplyAction = "*")]
        GetRunWindowResponse GetRunWindow(GetRunWindowRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetAppointmentRequirements", ReplyAction = "*")]
        GetAppointmentRequirementsResponse GetAppointmentRequirements(GetAppointmentRequirementsRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetApiTimeout", ReplyAction = "*")]
        GetApiTimeoutResponse GetApiTimeout(GetApiTimeoutRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/CanReportRun", ReplyAction = "*")]
        CanReportRunResponse CanReportRun(CanReportRunRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/VacuumDay", ReplyAction = "*")]
        VacuumDayResponse VacuumDay(VacuumDayRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/LogSuccessfulVacuum", ReplyAction = "*")]
        LogSuccessfulVacuumResponse LogSuccessfulVacuum(LogSuccessfulVacuumRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/SetupSite", ReplyAction = "*")]
        SetupSiteResponse SetupSite(SetupSiteRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/CheckSiteExists", ReplyAction = "*")]
        CheckSiteExistsResponse CheckSiteExists(CheckSiteExistsRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/GetPracticeCode", ReplyAction = "*")]
        GetPracticeCodeResponse GetPracticeCode(GetPracticeCodeRequest request);

        [System.ServiceModel.ServiceKnownType(typeof(SerializableException))]
        [System.ServiceModel.ServiceKnownType(typeof(AccessDetails))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject))]
        [System.ServiceModel.ServiceKnownType(typeof(KeyValuePairOfObjectObject[]))]
        [System.ServiceModel.OperationContractAttribute(Action = "http://evmeria-medical.com/ALTATECReporting/CreateSite", ReplyAction = "*")]
        CreateSiteResponse CreateSite(CreateSiteRequest request);
    }
}
