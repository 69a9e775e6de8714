// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    /// <summary>How a watched file of a run is read: the solver's binary form or text.</summary>
    public enum FileType
    {
        melviren,
        txt
    }
}
