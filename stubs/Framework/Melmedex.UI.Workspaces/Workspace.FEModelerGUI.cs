// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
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
                if (shown != null && shown != old) UIManager.Instance.EventManager.Publish(new ActiveViewChangedEvent(old, shown));
            }
            else Default.hiddenViews.Add(name);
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
