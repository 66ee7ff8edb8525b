/*
 * Contract requiring each implementing object to produce two string forms.
 */
namespace Evmeria.PrivoFen.Data.DatabaseObjectHelpers
{
    public interface IDbObject
    {
        string ToInsertString();
        string ToString();
    }
}
