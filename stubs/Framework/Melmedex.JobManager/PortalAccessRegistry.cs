// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.JobManager
{
    /// <summary>Where the job manager's portal finds the providers an add-in registers.</summary>
    public static partial class PortalAccessRegistry
    {
        public static PortalConnectionProviderBase PortalConnectionProvider { get; private set; }

        public static void SetPortalConnectionProvider(PortalConnectionProviderBase provider) { PortalConnectionProvider = provider; }
    }
}
