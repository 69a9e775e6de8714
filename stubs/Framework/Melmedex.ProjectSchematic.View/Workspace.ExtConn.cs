// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI;
using Melmedex.UI.Views;

namespace Melmedex.ProjectSchematic.View
{
    public partial class Workspace
    {
        private static readonly Dictionary<string, string[]> workpages = new Dictionary<string, string[]>();
        private static readonly DataView data = new DataView();

        /// <summary>The views a basic workpage shows.</summary>
        public static readonly string[] BasicViews = { "ProjectSchematic", "Data" };

        /// <summary>The workpage shown.</summary>
        public static string ActiveWorkpage { get; private set; }

        public static bool WorkpageExists(string name) { return workpages.ContainsKey(name); }

        public static void CreateWorkpage(string name, string[] views) { workpages[name] = views; }

        public static void ActivateWorkpage(string name)
        {
            if (!workpages.ContainsKey(name)) throw new KeyNotFoundException("No workpage " + name + ".");
            ActiveWorkpage = name;
            data.Control.Visible = true;
        }

        /// <summary>A view of the GUI by name: the schematic the operations run on, or the data table.</summary>
        public Melmedex.UI.Views.View GetView(string name)
        {
            if (name == "Data") return data;
            if (name == UIManager.Instance.View.Name) return UIManager.Instance.View;
            throw new KeyNotFoundException("No view " + name + ".");
        }
    }
}
