/*
 * Describes an issue record purely as strings, including counts, quantities, cost and dates, so
 * IssueCount, Quantity and EstimatedCost need parsing before any arithmetic, and no format is
 * enforced for any of them.
 */
namespace CyneRen.Core
{
    public interface IIssue
    {
        string AssignedDate { get; set; }
        string AuthorisedIssue { get; set; }
        string AuthorisedUserID { get; set; }
        string DateLastIssue { get; set; }
        string DateRxExpire { get; set; }
        string DBID { get; set; }
        string DispenserID { get; set; }
        string Dosage { get; set; }
        /// <summary>
        /// The drug preparation is spread over eight separate strings, and the interface keeps no
        /// rule that they stay consistent with one another.
        /// </summary>
        string DrugPreparationID { get; set; }
        string DrugPreparationMapCode { get; set; }
        string DrugPreparationMapScheme { get; set; }
        string DrugPreparationOldCode { get; set; }
        string DrugPreparationScheme { get; set; }
        string DrugPreparationTerm { get; set; }
        string DrugPreparationValue { get; set; }
        string DrugSource { get; set; }
        string Duration { get; set; }
        string EstimatedCost { get; set; }
        string FileStatus { get; set; }
        string GUID { get; set; }
        string IssueCount { get; set; }
        string IssueMethod { get; set; }
        string IssuerID { get; set; }
        string MedicationOrIssue { get; set; }
        string MixtureIndicator { get; set; }
        /// <summary>
        /// OldGUID sits beside GUID as a separate string, and the interface does not relate the
        /// two.
        /// </summary>
        string OldGUID { get; set; }
        string OriginalAuthor { get; set; }
        /// <summary>
        /// This uses the same casing as IEvent, not IConsultation's PatientID.
        /// </summary>
        string PatientId { get; set; }
        string PrescriptionType { get; set; }
        string Quantity { get; set; }
        string QuantityRepresentation { get; set; }
        string QuantityUnits { get; set; }
        string RefID { get; set; }
        string RxReviewDate { get; set; }
        string Status { get; set; }
        
        string ToString();
    }
}
