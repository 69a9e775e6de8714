/*
 * Wraps host toolbars and entries in private adapters that implement the script-facing IToolbar
 * and IEntry. Every property forwards to the wrapped host object, so a script that sets Visible,
 * Enabled or Checked changes the host object directly. Entry collections are rebuilt from new
 * wrappers on each read, recursively for sub-entries, so wrappers are never cached.
 */
using System.Linq;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Fluent
{
    /// <summary>
    /// Shows the solver's toolbars and their entries to scripts through the published toolbar API.
    /// </summary>
    internal static class ApplicationToolbarExtensions
    {
        internal static IToolbar AsIToolbar(this IApplicationToolbar toolbar)
        {
            // Each call makes a new wrapper, so two calls for one toolbar give distinct objects.
            return new Toolbar(toolbar);
        }

        private static INamedCollection<IEntry> AsIEntries(System.Collections.Generic.IEnumerable<IApplicationEntry> entries)
        {
            // The host entries are enumerated once, when this is called, and each one gets a new
            // Entry wrapper.
            return new NamedCollection<IEntry>(entries.Select(e => (IEntry)new Entry(e)).ToList());
        }

        private class Toolbar : IToolbar
        {
            private readonly IApplicationToolbar _toolbar;

            internal Toolbar(IApplicationToolbar toolbar) { _toolbar = toolbar; }

            public string Name { get { return _toolbar.Name; } }
            public string Caption { get { return _toolbar.Caption; } }
            public bool Visible { get { return _toolbar.Visible; } set { _toolbar.Visible = value; } }
            /// <summary>
            /// Each read builds a new collection from the entries the host has at that moment.
            /// </summary>
            public INamedCollection<IEntry> Entries { get { return AsIEntries(_toolbar.Entries); } }
        }

        private class Entry : IEntry
        {
            private readonly IApplicationEntry _entry;

            internal Entry(IApplicationEntry entry) { _entry = entry; }

            public string Name { get { return _entry.Name; } }
            public EntryTypeEnum EntryType { get { return _entry.EntryType; } }
            public string Caption { get { return _entry.Caption; } }
            public bool Visible { get { return _entry.Visible; } set { _entry.Visible = value; } }
            public bool Enabled { get { return _entry.Enabled; } set { _entry.Enabled = value; } }
            public bool Checked { get { return _entry.Checked; } set { _entry.Checked = value; } }
            /// <summary>
            /// Sub-entries are wrapped the same way, so a menu tree can be walked to any depth.
            /// </summary>
            public INamedCollection<IEntry> Entries { get { return AsIEntries(_entry.Entries); } }
        }
    }
}
