// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Toolkit.WindowManager
{
    /// <summary>A named arrangement of panes around a main pane.</summary>
    public partial class Layout
    {
        public Layout(string name, Pane main)
        {
            Name = name;
            Main = main;
        }

        public string Name { get; private set; }
        public Pane Main { get; private set; }

        /// <summary>Where each pane is docked: next to which pane, on which side, with which share of its size.</summary>
        public List<Tuple<Pane, Pane, WindowDockLocation, float>> Docked { get; } = new List<Tuple<Pane, Pane, WindowDockLocation, float>>();
        public List<Pane> Hidden { get; } = new List<Pane>();

        public void Add(Pane pane, Pane target, WindowDockLocation location, float share)
        {
            Docked.Add(Tuple.Create(pane, target, location, share));
        }

        public void Hide(Pane pane)
        {
            if (!Hidden.Contains(pane)) Hidden.Add(pane);
        }
    }
}
