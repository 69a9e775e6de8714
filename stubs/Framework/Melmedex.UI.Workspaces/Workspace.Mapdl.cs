// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Views;

namespace Melmedex.UI.Workspaces
{
    /// <summary>
    /// The window's workspace: its views by name (the schematic, "Data", "Property" and "Files"), the
    /// workpage (layout) it shows, and data the add-ins attach to it.
    /// </summary>
    public partial class Workspace
    {
        private static readonly List<string> workpages = new List<string>();
        private readonly Dictionary<string, View> views = new Dictionary<string, View>();
        private readonly List<object> customData = new List<object>();

        public static readonly string[] BasicViews = { "ProjectSchematic", "Data", "Property" };

        public Workspace()
        {
            Layout = "Schematic";
            // The host's schematic view shows in the window's workspace (the one a new session opens).
            views["ProjectSchematic"] = UIManager.Instance.View;
            UIManager.Instance.View.Workspace = this;
            views["Data"] = new DataView { Workspace = this };
            views["Property"] = new PropertyView { Workspace = this };
            // The project's files (012's "Import onto Schematic" runs on the file selected in it).
            views["Files"] = new View("Files") { Workspace = this };
            views["Toolbox"] = new ToolboxView("Toolbox") { Workspace = this };
            // The host's own chart and tabular data panes (view classes registered under these names) are in the
            // workspace from the start, as the views above; a workpage that lists them shows them.
            foreach (string name in new[] { "Charts", "TabularDataView" })
            {
                Type type = ViewRegistry.Find(name);
                if (type != null) views[name] = (View)Activator.CreateInstance(type, name);
                if (type != null) views[name].Workspace = this;
            }
            CurrentTab = new TabContext("Schematic", null, this);
        }

        /// <summary>The workspace of the host's window. The window is the session's: a session started after another
        /// (as the tests start them in one process) opens a new workspace, so no view, selection, model or attached
        /// data of an ended session is seen in it (the workpages the add-ins defined stay known).</summary>
        public static Workspace Default { get { return Melmedex.Core.Framework.Session.Current.Own<Workspace>(); } }

        public string Layout { get; set; }
        public TabContext CurrentTab { get; set; }
        public View ActiveView { get { return focused ?? GetView(CurrentTab.AssociatedLayout == "Schematic" ? "ProjectSchematic" : "Data"); } }

        public View GetView(string name) { return GetView(name, false); }

        public View GetView(string name, bool includeHidden)
        {
            View view;
            return views.TryGetValue(name, out view) ? view : null;
        }

        public void AttachCustomData(object data)
        {
            customData.RemoveAll(d => d.GetType() == data.GetType());
            customData.Add(data);
        }

        public T GetCustomData<T>(string key)
        {
            object keyed;
            if (key != null && keyedData.TryGetValue(key, out keyed)) return keyed is T ? (T)keyed : default(T);
            return customData.OfType<T>().FirstOrDefault();
        }

        public void RemoveCustomData<T>() { customData.RemoveAll(d => d is T); }

        public static void AttachCustomDataToCurrentWorkspace(object data) { Default.AttachCustomData(data); }

        public static T GetCurrentCustomData<T>(string key) { return Default.GetCustomData<T>(key); }


        public static void RemoveCustomDataFromCurrentWorkspace<T>() { Default.RemoveCustomData<T>(); }

        public static bool WorkpageExists(string name) { return workpages.Contains(name); }

        public static void CreateWorkpage(string name, string[] viewNames)
        {
            if (!workpages.Contains(name)) workpages.Add(name);
        }

        /// <summary>Shows the workpage for the source (a tab of it, kept by the owner), its outline shown; the add-ins hear of the new tab.</summary>
        public static void ActivateWorkpage(string name, object source, string owner)
        {
            if (!WorkpageExists(name)) throw new InvalidOperationException("No workpage '" + name + "'.");
            Workspace workspace = Default;
            workspace.Layout = name;
            workspace.AddWorkpageViews(name);
            ((DataView)workspace.GetView("Data")).Control.Visible = true;
            workspace.CurrentTab = new TabContext(name, source, workspace) { Owner = owner };
            UIManager.Instance.EventManager.Publish(new ActiveLayoutChangedEvent(workspace, name));
            UIManager.Instance.EventManager.Publish(new ActiveTabContextChangedEvent(workspace.CurrentTab, workspace.GetView("Data")));
        }
    }

    /// <summary>A tab of a workpage: the layout it shows and the object it shows it for.</summary>
    public partial class TabContext
    {
        public TabContext(string associatedLayout, object source, Workspace workspace)
        {
            AssociatedLayout = associatedLayout;
            Source = source;
            Workspace = workspace;
            Label = associatedLayout;
        }

        public string AssociatedLayout { get; private set; }
        public object Source { get; set; }
        public Workspace Workspace { get; private set; }
        public string Label { get; set; }
    }
}
