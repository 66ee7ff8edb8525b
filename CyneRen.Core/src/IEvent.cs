/*
 * Describes an event record as string properties only, with its code and its term each split into
 * separate scheme, term and value strings.
 */
namespace CyneRen.Core
{
    public interface IEvent
    {
        string Abnormal { get; set; }
        string AssignedDate { get; set; }
        string AssignedTime { get; set; }
        string AuthorID { get; set; }
        string CodeScheme { get; set; }
        string CodeTerm { get; set; }
        string CodeValue { get; set; }
        string DataSource { get; set; }
        string DatePart { get; set; }
        string DBID { get; set; }
        string DisplayTerm { get; set; }
        string Episodicity { get; set; }
        string EventType { get; set; }
        string FileStatus { get; set; }
        string GMS { get; set; }
        string GroupID { get; set; }
        string GUID { get; set; }
        string OriginalAuthor { get; set; }
        /// <summary>
        /// This is spelled PatientId here but PatientID on IConsultation, so code that maps both
        /// types must use each casing exactly.
        /// </summary>
        string PatientId { get; set; }
        string PolicyID { get; set; }
        string RefID { get; set; }
        string TemplateID { get; set; }
        string TemplateInstanceID { get; set; }
        string TermScheme { get; set; }
        string TermTerm { get; set; }
        string TermValue { get; set; }
        
        /// <summary>
        /// As on the other record interfaces, the ToString inherited from object satisfies this
        /// member.
        /// </summary>
        string ToString();
    }
}
