// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.UI;

namespace Melmedex.ProjectSchematic.View
{
    /// <summary>The schematic's view, with its status bar.</summary>
    public partial class ProjectSchematicView : Melmedex.UI.Views.View
    {
        public ProjectSchematicView()
        {
            Images = new Dictionary<string, string> { { "busy", "busy" } };
            // The schematic's control (the stand-in draws nothing), shown.
            Control = new Melmedex.UI.Toolkit.UserControl();
        }

        public Dictionary<string, string> Images { get; private set; }

        /// <summary>
        /// The host's schematic drawn anew, as it is once systems are made, moved or removed: each system a column (A, B,
        /// ... in the order the schematic holds them), its cells the rows under its title row; then the add-ins told of
        /// the refresh (and of a change of the map) from the view the user works in (the toolbox where a system is made
        /// from it), on the GUI's events and as the framework's UI event. A listener that fails is reported: what the
        /// schematic did stays done.
        /// </summary>
        internal static void Refresh(IProtectedContext context)
        {
            // The schematic of the window's workspace (the GUI's current view is the one a menu runs in).
            ProjectSchematicView view = (ProjectSchematicView)Melmedex.UI.Workspaces.Workspace.Default.GetView("ProjectSchematic");
            var before = view.CoordinateMap.ToList();
            view.CoordinateMap.Clear();
            view.CoordinateMap.Systems.Clear();
            int column = 0;
            foreach (SystemEntity system in Schematic.StaticContainer(context.Project).GetDataObjectsByType<SystemEntity>())
            {
                List<Coordinate> cells = view.CoordinateMap.Systems[system.GetDataReference()] = new List<Coordinate>();
                for (int row = 0; row < system.ContainsContainers.Count; row++)
                {
                    cells.Add(new Coordinate(column, row + 1));
                    List<Coordinate> shown;
                    if (!view.CoordinateMap.TryGetValue(system.ContainsContainers[row], out shown)) view.CoordinateMap[system.ContainsContainers[row]] = shown = new List<Coordinate>();
                    shown.Add(cells[row]);
                }
                column++;
            }
            ViewRefreshedEvent refreshed = new ViewRefreshedEvent(view) { Source = view.Workspace.ActiveView.Name };
            // A container shown in other cells than before (one made, copied or removed, another's letters moved, or the
            // containers another project's): the coordinate map changed, told first, as the refresh is.
            if (before.Count != view.CoordinateMap.Count || before.Any(p => !view.CoordinateMap.Any(q => ReferenceEquals(q.Key, p.Key) && q.Value.SequenceEqual(p.Value))))
                try
                {
                    ViewCoordinateMapChangedEvent changed = new ViewCoordinateMapChangedEvent(view) { Source = refreshed.Source };
                    UIManager.Instance.EventManager.Publish(changed);
                    FrameworkEvents.Instance.UIEvents.OnViewCoordinateMapChanged(new FrameworkEventArgs(context as IFullContext, changed));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("View Coordinate Map Changed listener failed: " + e.GetType().Name + ": " + e.Message);
                }
            try
            {
                UIManager.Instance.EventManager.Publish(refreshed);
                FrameworkEvents.Instance.UIEvents.OnViewRefreshed(new FrameworkEventArgs(context as IFullContext, refreshed));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("View Refreshed listener failed: " + e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
