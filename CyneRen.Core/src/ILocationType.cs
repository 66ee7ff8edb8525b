/*
 * Describes a location type through identifiers, a description and a file status, all held as
 * strings.
 */
namespace CyneRen.Core
{
    public interface ILocationType
    {
        string DBID { get; set; }
        string Description { get; set; }
        string FileStatus { get; set; }
        string GUID { get; set; }
        string RefID { get; set; }

        string ToString();
    }
}
