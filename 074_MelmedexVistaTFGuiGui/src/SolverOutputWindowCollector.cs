/*
 * Process-wide singleton that tracks the solver output windows opened for each solution container
 * so they can be closed together. The nested class's static constructor creates the single
 * instance on first use. It also publishes the instance to the data model through
 * OpenSolutionWindowsDictionary, which is how GuiAddin reaches it. AddWindow appends a window to
 * its container's list. Close shuts the windows of one container, or of all containers when all is
 * true, and drops their entries.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.VistaTF.DataModel.Data;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Melmedex.VistaTF.Gui.Gui
{
    public class SolverOutputWindowCollector : ISolverOutput
    {
        /// <summary>
        /// Keys are containers; each value holds that container's windows in the order they were
        /// added.
        /// </summary>
        ConcurrentDictionary<DataContainerReference, List<Window>> openWindows = new ConcurrentDictionary<DataContainerReference, List<Window>>();

        // constructor is private to enforce singleton
        SolverOutputWindowCollector()
        { }

        public static SolverOutputWindowCollector instance
        {
            get
            {
                return Nested.instance;
            }
        }
        public void AddWindow(DataContainerReference dataContainer, Window win)
        {
            List<Window> l_win;
            // When the container already has a list, the window is appended in place, and the
            // TryAdd that follows finds the key present and changes nothing.
            if (instance.openWindows.TryGetValue(dataContainer, out l_win))
            {
                l_win.Add(win);
                instance.openWindows.TryAdd(dataContainer, l_win);
            }
            else
            {
                l_win = new List<Window>();
                l_win.Add(win);
                instance.openWindows.TryAdd(dataContainer, l_win);
            }
        }

        public void Close(DataContainerReference dataContainer, bool all = false)
        {
            // With all set, the dataContainer argument is not used, which is why GuiAddin can pass
            // null.
            if (all)
            {
                foreach(var l_win in instance.openWindows.Values)
                {
                    foreach(var win in l_win)
                    {
                        win.Close();
                    }
                }
                instance.openWindows.Clear();
                return;
            }

            List<Window> windows;
            if (instance.openWindows.TryGetValue(dataContainer, out windows))
            {
                foreach (var win in windows)
                {
                    win.Close();
                }
                windows.Clear();
                instance.openWindows.TryRemove(dataContainer, out windows);
            }
        }
        class Nested
        {
            internal static readonly SolverOutputWindowCollector instance;
            /// <summary>
            /// The static constructor runs once, on first access to Nested.instance, so the
            /// instance and the data model's reference to it are created together and only when
            /// first needed.
            /// </summary>
            static Nested()
            {
                instance = new SolverOutputWindowCollector();
                DataModel.DataModelAddin.OpenSolutionWindowsDictionary = instance;
            }
        }
    }
}
