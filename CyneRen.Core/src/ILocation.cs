/*
 * Describes a location as strings, with its address split across HouseNameFlat, Street, Village,
 * Town, County and PostCode, and its type referenced only through the LocationTypeID string.
 */
namespace CyneRen.Core
{
    public interface ILocation
    {
        string County { get; set; }
        string DBID { get; set; }
        string FileStatus { get; set; }
        string GUID { get; set; }
        string HouseNameFlat { get; set; }
        string LocationName { get; set; }
        string LocationTypeID { get; set; }
        string PostCode { get; set; }
        string RefID { get; set; }
        string Street { get; set; }
        string Telephone1 { get; set; }
        string Telephone2 { get; set; }
        string ToString();
        string Town { get; set; }
        string Village { get; set; }

    }
}
