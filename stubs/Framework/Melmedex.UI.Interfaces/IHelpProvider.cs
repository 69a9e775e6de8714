// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Interfaces
{
    /// <summary>Gives the GUI's help: context-sensitive help, the sidebar's and tooltips.</summary>
    public partial interface IHelpProvider
    {
        string GetContextSensitiveHelp(string context);
        bool OpenContextSensitiveHelp(bool verbose);
        bool CloseContextSensitiveHelp();
        string GetSidebarHelp(string helpId);
        string GetTooltip(string helpId);
    }
}
