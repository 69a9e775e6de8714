// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Interfaces
{
    public enum HelpProviderType
    {
        Context,
        Sidebar,
        Tooltip
    }
}
