/*
 * Contract with one parameterless data preparation step that returns nothing.
 */
namespace CyneRen.API.Interfaces
{
    public interface IDataPrepare
    {
        void PrepareData();
    }
}
