/*
 * Extends the extension API with a custom application object and a tools object.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    public interface ICustomAppExtAPI : IExtAPI
    {
        ICustomApplication Application { get; }

        ITools Tools { get; }
    }
}
