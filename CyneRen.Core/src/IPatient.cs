/*
 * Describes a patient as strings only, so DateOfBirth, Sex and NHSNumber get no format or range
 * check at this level.
 */
namespace CyneRen.Core
{
    public interface IPatient
    {
        /// <summary>
        /// Address fields here carry an Address prefix, unlike the unprefixed names on ILocation,
        /// so copying between the two must be done field by field.
        /// </summary>
        string AddressCounty { get; set; }
        string AddressHouseNameFlat { get; set; }
        string AddressPostCode { get; set; }
        string AddressStreet { get; set; }
        string AddressTown { get; set; }
        string AddressVillage { get; set; }
        string CallingName { get; set; }
        string DateOfBirth { get; set; }
        string DBID { get; set; }
        string FamilyName { get; set; }
        string FirstNames { get; set; }
        string HomeTelephone { get; set; }
        string MobilePhone { get; set; }
        string NHSNumber { get; set; }
        string PreviousNames { get; set; }
        string Sex { get; set; }
        string Title { get; set; }
        
        string ToString();
    }
}
