// Stand-in of the host framework (see README): quick help ids (018's outline). The stand-in has no help
// pages: an id names its own topic.
namespace Melmedex.Help
{
    public partial class HelpManager
    {
        public string GetQuickHelp(string quickHelpId) { return quickHelpId; }
    }
}
