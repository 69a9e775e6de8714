// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.UI.Views
{
    /// <summary>The view of a workpage that lists every toolbox entry of its add-ins (nothing is drawn).</summary>
    public partial class AllToolboxFunctionalityView : View
    {
        public AllToolboxFunctionalityView(string name) : base(name) { }
    }
}
