// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.UI.Views
{
    public partial class ViewModelEvent
    {
        internal static ViewModelEvent OfKind(string kind) { return new ViewModelEvent(kind, null); }
    }

    /// <summary>Table models' notifications: the rows' sort order no longer holds; the name of the GUI event a
    /// view's resource filter change raises.</summary>
    public static class TableModelEvent
    {
        public static readonly ViewModelEvent SORTINVALID = ViewModelEvent.OfKind("SORTINVALID");

        public const string VIEWFILTERCHANGE = "View Filter Changed";
    }

    /// <summary>The names of the workspace's standard views.</summary>
    public static class TDView
    {
        public const string VIEW_ID_DATA = "Data";
    }

    public static class ViewName
    {
        public const string TOOLBOX = "Toolbox";
    }
}
