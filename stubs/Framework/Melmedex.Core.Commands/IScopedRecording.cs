// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>A scope in which the session does not journal what runs; disposing it ends the scope.</summary>
    public interface IScopedRecording : System.IDisposable
    {
    }
}
