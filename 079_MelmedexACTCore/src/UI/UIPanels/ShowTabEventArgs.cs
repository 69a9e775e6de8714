/*
 * Event data that carries a tab name and its component renderer; both are set once in the
 * constructor and are read-only to other classes.
 */
using System;
using Melmedex.ACT.Core.UI.HTMLRenderer;

namespace Melmedex.ACT.Core.UI.UIPanels
{
    public class ShowTabEventArgs : EventArgs
    {
        public string TabName { get; private set; }
        public ComponentRenderer TabComp { get; private set; }
        public ShowTabEventArgs(string tabName, ComponentRenderer tab)
        {
            TabName = tabName;
            TabComp = tab;
        }
    }
}
