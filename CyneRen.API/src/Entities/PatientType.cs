/*
 * Two patient kinds; DEMOGRAPHIC comes first, so it is the default value.
 */
namespace CyneRen.API.Entities
{
	public enum PatientType
	{
		DEMOGRAPHIC,
		MEDICAL
	}
}
