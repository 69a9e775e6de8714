// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Views
{
    /// <summary>The model of a toolbox view: its entries, when it is active, and what dropping on it or double-clicking an entry does.</summary>
    public interface IToolboxModel
    {
        IToolboxEntry[] Entries { get; }
        event EventHandler RequestedRefresh;
        bool IsActive(ToolboxView toolboxView);
        void OnDragDrop(DragEventArgs args, ToolboxView toolboxView);
        bool OnDragEnter(DragEventArgs args, ToolboxView toolboxView);
        void OnEntryDoubleClicked(IToolboxEntry entry, ToolboxView toolboxView);
    }
}
