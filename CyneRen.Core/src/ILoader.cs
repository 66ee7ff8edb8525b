/*
 * Declares one parameterless, void loading step, so results surface only through side effects.
 */
namespace CyneRen.Core
{
    public interface ILoader
    {
        void Load();
    }
}
