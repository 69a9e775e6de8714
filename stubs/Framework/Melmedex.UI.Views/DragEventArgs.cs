// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    [Flags]
    public enum DragDropEffects
    {
        None = 0,
        Copy = 1,
        Move = 2,
        Link = 4
    }

    /// <summary>A drag over or a drop on a view: what is dragged and the effect the view allows.</summary>
    public partial class DragEventArgs : EventArgs
    {
        public DragEventArgs(DragData data) { Data = data; }

        public DragData Data { get; private set; }
        public DragDropEffects Effect { get; set; }
    }

    /// <summary>The dragged objects, by type.</summary>
    public partial class DragData
    {
        private readonly List<object> items;

        public DragData(params object[] items) { this.items = new List<object>(items); }

        public object GetData(Type type) { return items.Find(type.IsInstanceOfType); }

        /// <summary>The files dragged from outside (null when no files are dragged).</summary>
        public List<string> GetFileDropList() { return items.Find(i => i is List<string>) as List<string>; }
    }
}
