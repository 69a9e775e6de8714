// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.UI.Views;

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        private readonly HashSet<string> hiddenViews = new HashSet<string>();

        /// <summary>The views shown: all but those hidden.</summary>
        public IEnumerable<View> GetVisibleViews()
        {
            return views.Where(v => !hiddenViews.Contains(v.Key)).Select(v => v.Value).ToList();
        }

        /// <summary>Shows (and makes active) or hides a view of the window's workspace.</summary>
        public static void ActivateView(string name, bool activate)
        {
            if (activate)
            {
                Default.hiddenViews.Remove(name);
                View old = ActiveViewName == null ? null : Default.GetView(ActiveViewName);
                ActivateView(name);
                View shown = Default.GetView(name);
                if (shown is DataView) Default.ShowOutline((DataView)shown);
                if (shown != null && shown != old) UIManager.Instance.EventManager.Publish(new ActiveViewChangedEvent(old, shown));
            }
            else Default.hiddenViews.Add(name);
        }

        /// <summary>
        /// The outline shows the cell selected in the schematic through the tree model marked for it ([TreeModel], of an
        /// entity type the cell holds: [TreeModelEntity]), as the add-ins that show their own tree do: an adapter over the
        /// model, the cell its context. A cell of no such model leaves the outline as it is.
        /// </summary>
        private void ShowOutline(DataView outline)
        {
            DataContainerReference cell = GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            if (cell == null) return;
            HashSet<string> types = new HashSet<string>(Session.Current.Project.GetAllDataReferences(cell).Select(r => r.Type));
            Type model = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(DataContainerReferenceExtensions.SafeTypes)
                .FirstOrDefault(t => t.IsDefined(typeof(TreeModelAttribute), false)
                    && t.GetCustomAttributes(typeof(TreeModelEntityAttribute), false).Cast<TreeModelEntityAttribute>().Any(a => types.Contains(a.EntityType)));
            if (model != null) outline.TableModel = new TreeTableAdapter { TreeModel = (TreeModel)Activator.CreateInstance(model, true), TreeContext = cell };
        }

        /// <summary>Back to the schematic layout with every view shown.</summary>
        public void Reset()
        {
            hiddenViews.Clear();
            foreach (string name in workpageMadeViews) views.Remove(name);
            workpageMadeViews.Clear();
            Layout = "Schematic";
            CurrentTab = new TabContext("Schematic", null, this);
        }
    }
}
