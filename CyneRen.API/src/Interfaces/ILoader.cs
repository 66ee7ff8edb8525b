/*
 * Contract with one parameterless Load step that returns nothing.
 */
namespace CyneRen.API.Interfaces
{
    public interface ILoader
    {
        void Load();
    }
}
