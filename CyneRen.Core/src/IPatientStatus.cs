/*
 * Describes a patient's status as string code and patient-type triples plus a StatusDate, tied to
 * a patient only through PatientId.
 */
namespace CyneRen.Core
{
    public interface IPatientStatus
    {
        string CodeScheme { get; set; }
        string CodeTerm { get; set; }
        string CodeVaule { get; set; }
        string PatientId { get; set; }
        string PatientTypeScheme { get; set; }
        string PatientTypeTerm { get; set; }
        string PatientTypeValue { get; set; }
        string StatusDate { get; set; }

    }
}
