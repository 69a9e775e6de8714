/*
 * Wraps one host toolbar button as an application entry. The constructor puts the button on the
 * named host toolbar straight away and routes its clicks to Click. Click raises DropDowned for a
 * drop-down and Clicked for anything else. Child entries made with CreateEntry are buttons on the
 * same toolbar, and Dispose removes the children first and then its own button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.WorkBench.Project
{
    /// <summary>
    /// A button or drop-down of a project toolbar: a button of the host's toolbar named
    /// toolbarName. Clicking it raises Clicked; a drop-down raises DropDowned and holds the entries
    /// created in it.
    /// </summary>
    internal class ProjectToolbarEntry : IApplicationEntry, IDisposable
    {
        private readonly string _toolbarName;
        private readonly List<IApplicationEntry> _entries = new List<IApplicationEntry>();
        private readonly Button _button;

        internal ProjectToolbarEntry(EntryTypeEnum entryType, string toolbarName, string name, string caption, string icon)
        {
            EntryType = entryType;
            _toolbarName = toolbarName;
            Name = name;
            Caption = caption;
            Icon = icon;
            // Tag points back to this entry, so code holding the button can reach it.
            _button = new Button(caption) { Tag = this };
            _button.Click += (sender, args) => Click();
            UIManager.Instance.ToolbarManager.GetToolBar(toolbarName).Controls.Add(_button);
        }

        public event EventHandler Clicked;
        public event EventHandler<DropdownEntryEventArgs> DropDowned;

        public EntryTypeEnum EntryType { get; private set; }
        public string Name { get; private set; }
        public string Caption { get; private set; }
        public string Icon { get; private set; }
        public string Tooltip { get; set; }

        public bool Visible
        {
            get { return _button.Visible; }
            set { _button.Visible = value; }
        }

        public bool Enabled
        {
            get { return _button.Enabled; }
            set { _button.Enabled = value; }
        }

        /// <summary>
        /// Checked and Tooltip are only stored; unlike Visible and Enabled, they don't reach the
        /// button.
        /// </summary>
        public bool Checked { get; set; }

        public ReadOnlyCollection<IApplicationEntry> Entries
        {
            get { return _entries.AsReadOnly(); }
        }

        public IApplicationEntry CreateEntry(EntryTypeEnum entryType, string name, string caption, string icon)
        {
            // A child gets its own button on the same toolbar as its parent, not a place inside
            // the parent's button.
            var entry = new ProjectToolbarEntry(entryType, _toolbarName, name, caption, icon);
            _entries.Add(entry);
            return entry;
        }

        public void Click()
        {
            // A disabled entry ignores clicks, including those made by calling Click directly.
            if (!Enabled) return;
            if (EntryType == EntryTypeEnum.Dropdown)
            {
                DropDowned?.Invoke(this, new DropdownEntryEventArgs());
                return;
            }
            Clicked?.Invoke(this, System.EventArgs.Empty);
        }

        public void Dispose()
        {
            // The cast holds because CreateEntry adds only ProjectToolbarEntry objects.
            _entries.ForEach(e => ((ProjectToolbarEntry)e).Dispose());
            _entries.Clear();
            UIManager.Instance.ToolbarManager.GetToolBar(_toolbarName).Controls.Remove(_button);
        }
    }
}
