// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Remoting
{
    /// <summary>Work that a remoting callback hands to the framework.</summary>
    public delegate void FrameworkEventHandler();
}
