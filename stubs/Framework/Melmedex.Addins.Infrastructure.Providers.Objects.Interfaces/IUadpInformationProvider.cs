// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>Whether the run belongs to a design point update through the remote solve manager.</summary>
    public interface IUadpInformationProvider
    {
        bool IsRsmUadpUpdate { get; }
        /// <summary>The kind of cluster the remote run goes to.</summary>
        string ClusterType { get; }
        bool ReuseSharedClusterDirectory { get; }
        string PartialUncForWindowsLocalScratch { get; }
        string MasterMachineName { get; }
    }
}
