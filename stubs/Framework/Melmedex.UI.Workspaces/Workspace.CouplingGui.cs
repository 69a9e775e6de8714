// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        private static readonly Dictionary<string, List<string>> workpageViews = new Dictionary<string, List<string>>();

        /// <summary>The workspace's name: the host's window shows the "ASim" workspace.</summary>
        public string Name { get { return "ASim"; } }

        /// <summary>Data an add-in keeps under a key.</summary>
        public void RemoveCustomData(string key) { keyedData.Remove(key); }

        public static void RemoveCustomDataFromCurrentWorkspace(string key) { Default.RemoveCustomData(key); }

        /// <summary>The views every workpage shows: the outline (Data) and the properties.</summary>
        public static List<string> CommonViews { get { return new List<string> { "Data", "Property" }; } }

        public static void CreateWorkpage(string name, List<string> viewNames)
        {
            CreateWorkpage(name, viewNames.ToArray());
            workpageViews[name] = new List<string>(viewNames);
        }

        /// <summary>Adds a view of a registered view class to the workpage under the name.</summary>
        public void CreateCustomerView(string workpage, string viewName)
        {
            List<string> names;
            if (!workpageViews.TryGetValue(workpage, out names)) workpageViews[workpage] = names = new List<string>();
            if (!names.Contains(viewName)) names.Add(viewName);
            if (GetView(viewName, true) == null)
            {
                System.Type type = ViewRegistry.Find(viewName);
                if (type != null) RegisterView(viewName, (View)System.Activator.CreateInstance(type, viewName));
            }
        }

        /// <summary>Adds a view the add-in made to the workspace, at a place and size (nothing is drawn).</summary>
        public void RegisterCustomerView(string category, View view, Point location, Size size, bool visible)
        {
            view.Visible = visible;
            RegisterView(view.Name, view);
        }

        private void RegisterView(string name, View view)
        {
            view.Workspace = this;
            views[name] = view;
        }

        public static void DeactivateView(string name)
        {
            View view = Default.GetView(name, true);
            if (view != null) view.Visible = false;
        }
    }

    public partial class TabContext
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        /// <summary>The tab's name: its layout and what it shows.</summary>
        public string Name { get { return AssociatedLayout + ":" + Source; } }

        /// <summary>The add-in that shows the tab (the owner given when the workpage was activated).</summary>
        public object Owner { get; set; }

        public bool ShowCoordinate { get; set; } = true;

        public object this[string key]
        {
            get { object value; return properties.TryGetValue(key, out value) ? value : null; }
            set { properties[key] = value; }
        }
    }
}
