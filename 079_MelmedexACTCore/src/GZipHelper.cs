using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// The compression helper the manager hands to the native extension manager (IAAPManager.GZipHelper).
    /// </summary>
    public class GZipHelper : IGZipHelper
    {
    }
}
