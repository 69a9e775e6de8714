// Stand-in of the host framework (see README): the workspace and view as the GUI operations of 018 name them.
namespace Melmedex.UI
{
    /// <summary>A workspace: its views by name.</summary>
    public interface IWorkspace
    {
        Melmedex.UI.Views.View GetView(string name);
    }
}

namespace Melmedex.UI.Views
{
    /// <summary>A view of a workspace.</summary>
    public interface IView
    {
    }

    public partial class View : IView
    {
    }
}

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace : Melmedex.UI.IWorkspace
    {
    }
}
