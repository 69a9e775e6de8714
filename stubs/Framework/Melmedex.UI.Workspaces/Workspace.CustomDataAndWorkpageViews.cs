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

        /// <summary>The views made for a workpage (see AddWorkpageViews); Reset takes them away.</summary>
        private readonly System.Collections.Generic.List<string> workpageMadeViews = new System.Collections.Generic.List<string>();

        /// <summary>Makes the views the workpage lists that the workspace lacks, as the host does when it shows the
        /// workpage: a view class registered under the name, or a plain view of that name (the toolbox stands from the start).</summary>
        private void AddWorkpageViews(string workpage)
        {
            System.Collections.Generic.List<string> names;
            if (!workpageViews.TryGetValue(workpage, out names)) return;
            foreach (string name in names)
            {
                if (GetView(name, true) != null) continue;
                System.Type type = Melmedex.UI.Views.ViewRegistry.Find(name);
                RegisterView(name, type != null ? (Melmedex.UI.Views.View)System.Activator.CreateInstance(type, name) : new Melmedex.UI.Views.View(name));
                workpageMadeViews.Add(name);
            }
        }

        /// <summary>Hides a view of the workspace (its pane closes; the view stays).</summary>
        public void HideView(string name) { hiddenViews.Add(name); }

        /// <summary>Shows a hidden view again (its pane was shown).</summary>
        internal void UnhideView(string name) { hiddenViews.Remove(name); }
    }
}
