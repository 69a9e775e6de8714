// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        /// <summary>The custom data of that type attached to the workspace. A toolbox model (a class marked
        /// [ToolboxModel]) is made for the workspace the first time it is asked for, as the host makes one for each.</summary>
        public T GetCustomData<T>()
        {
            T data = GetCustomData<T>(null);
            if (data == null && typeof(T).IsDefined(typeof(Melmedex.UI.Views.ToolboxModelAttribute), false))
            {
                data = System.Activator.CreateInstance<T>();
                AttachCustomData(data);
            }
            return data;
        }

        public static T GetCurrentCustomData<T>() { return GetCurrentCustomData<T>(null); }

        /// <summary>Hides a view of the workspace (its pane closes; the view stays).</summary>
        public void HideView(string name) { hiddenViews.Add(name); }
    }
}
