/*
 * Describes a consultation record as a flat set of string properties, so dates, durations and
 * identifiers carry no type or format check and any parsing is left to implementers and callers.
 */
namespace CyneRen.Core
{
    public interface IConsultation
    {
        string AccompanyingHCPID { get; set; }
        string AppointmentSlotID { get; set; }
        string AssignedDate { get; set; }
        string ConsultationElementDBID { get; set; }
        string ConsultationType { get; set; }
        string DataSource { get; set; }
        string DatePart { get; set; }
        string DBID { get; set; }
        string Duration { get; set; }
        string EventDBID { get; set; }
        string FileStatus { get; set; }
        string GUID { get; set; }
        string HeaderScheme { get; set; }
        string HeaderTerm { get; set; }
        string HeaderValue { get; set; }
        string LocationID { get; set; }
        string LocationTypeID { get; set; }
        string OriginalAuthorDBID { get; set; }
        string OriginalAuthorSystemDate { get; set; }
        string PatientID { get; set; }
        string PolicyID { get; set; }
        string RefID { get; set; }    
        /// <summary>
        /// Redeclaring ToString does not force an override, because the public ToString that every
        /// class inherits from object already satisfies it.
        /// </summary>
        string ToString();
        string TravelTime { get; set; }
        string UserID { get; set; }    

    }
}
