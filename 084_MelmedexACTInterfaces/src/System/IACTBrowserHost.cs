/*
 * Hosts register an IACTBrowserController, which then creates browsers into containers.
 */
namespace Melmedex.ACT.Interfaces.System
{
    public interface IACTBrowserHost
    {
        void RegisterController(IACTBrowserController controller);
    }
}
