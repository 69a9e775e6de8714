// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>Something that runs in a working directory of its own.</summary>
    public interface IOwnWorkingDirectory
    {
        string WorkingDirectory { get; }
    }
}
