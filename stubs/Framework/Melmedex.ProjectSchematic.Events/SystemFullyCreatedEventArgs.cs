// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Events
{
    public partial class SystemFullyCreatedEventArgs : System.EventArgs
    {
    }
}
