// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        /// <summary>Runs an operation of the GUI under a name (the host's undo list shows it), at once on the caller's thread.</summary>
        public void InvokeOperation(string name, View.OperationDelegate operation, bool record) { operation(); }

        public void InvokeOperation(string name, View.OperationDelegate operation) { operation(); }

        public void InvokeOperationAsync(string name, View.OperationDelegate operation) { operation(); }

        /// <summary>Whether operations may run while a background update runs: the stand-in has no background of its own.</summary>
        public bool IsBackgroundOperationAllowed { get { return true; } }

        private Melmedex.UI.Toolkit.ImageLibrary imageLibrary;

        /// <summary>The host's images.</summary>
        public Melmedex.UI.Toolkit.ImageLibrary ImageLibrary { get { return imageLibrary ?? (imageLibrary = new Melmedex.UI.Toolkit.ImageLibrary()); } }

        public GuiOperationRegistry GuiOperationRegistry { get; } = new GuiOperationRegistry();

        public UIEventSource UIEventSource { get; } = new UIEventSource();
    }

    /// <summary>The GUI's events of views.</summary>
    public partial class UIEventSource
    {
        public event EventHandler<ViewEventArgs> ViewRefreshed;

        public void OnViewRefreshed(ViewEventArgs args) { ViewRefreshed?.Invoke(this, args); }
    }

    /// <summary>The registered GUI operations, by class.</summary>
    public partial class GuiOperationRegistry
    {
        public GuiOperationMetaData GetMetaDataForType(Type operation) { return new GuiOperationMetaData(operation); }
    }

    /// <summary>What the registry knows of a GUI operation: its class.</summary>
    public partial class GuiOperationMetaData
    {
        public GuiOperationMetaData(Type operation) { Operation = operation; }

        public Type Operation { get; private set; }
    }
}
