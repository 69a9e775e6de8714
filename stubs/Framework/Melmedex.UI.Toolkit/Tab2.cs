// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A tab of a tab control (the workspace's tabs).</summary>
    public partial class Tab2 : Control
    {
        public Tab2(string text) : base(text) { }

        public TabControl2 ParentTabControl { get; set; }
    }

    /// <summary>The control of a workspace's tabs.</summary>
    public partial class TabControl2 : Control
    {
        public System.Collections.Generic.List<Tab2> Tabs { get; } = new System.Collections.Generic.List<Tab2>();

        public event System.EventHandler<TabControlTabClosedEventArgs> TabClosed;

        /// <summary>Closes the tab: it leaves the control, and the handlers are told.</summary>
        private void ProcessTabClosed(TabControlTabClosedEventArgs args)
        {
            Tabs.Remove(args.Tab);
            TabClosed?.Invoke(this, args);
        }
    }

    public partial class TabControlTabClosedEventArgs : EventArgs
    {
        public TabControlTabClosedEventArgs(Tab2 tab) { Tab = tab; }

        public Tab2 Tab { get; private set; }
    }
}
