// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>A toolbox model: its entries, when it is active, and what its entries do.</summary>
    public partial interface IToolboxModel2
    {
        List<string> ColumnLabels { get; }
        IToolboxEntry[] Entries { get; }
        event System.EventHandler RequestedRefresh;
        void AboutToShutDown();
        bool IsActive(ToolboxView toolboxView);
        void OnDragDrop(DragEventArgs args, ToolboxView toolboxView);
        bool OnDragEnter(DragEventArgs args, ToolboxView toolboxView);
        void OnEntryDoubleClicked(IToolboxEntry entry, ToolboxView toolboxView);
    }
}
