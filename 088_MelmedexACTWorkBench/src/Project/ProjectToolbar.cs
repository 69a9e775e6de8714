/*
 * Wraps a named toolbar of the application UI for an extension and tracks the entries created on
 * it. The UI toolbar is found by the key "ACT_TOOLBAR_" plus the name, built once in the
 * constructor and used both by Visible and by each entry. Buttons and dropdowns go into a local
 * list, which RemoveEntry and Dispose tear down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.UI;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.WorkBench.Project
{
	internal class ProjectToolbar : IDisposable, IApplicationToolbar
	{
		private readonly IExtension _parentExtension;
		private readonly string _toolbarName;

		private readonly List<IApplicationEntry> _entries = new List<IApplicationEntry>();

		internal ProjectToolbar(string name, string caption, IExtension parentExtension)
		{
			_parentExtension = parentExtension;
			Name = name;
			Caption = caption;
			_toolbarName = String.Format("ACT_TOOLBAR_{0}", Name);
		}

		public IExtension ParentExtension
		{
			get
			{
				return _parentExtension;
			}
		}

		public string Name { get; private set; }

		public string Caption { get; private set; }

		public bool Visible
		{
			get
			{
				// Every read or write of Visible looks the toolbar up again by its key, so no
				// toolbar object is held here.
				return ((Control)UIManager.Instance.ToolbarManager.GetToolBar(_toolbarName)).Visible;
			}
			set
			{
				((Control)UIManager.Instance.ToolbarManager.GetToolBar(_toolbarName)).Visible = value;
			}
		}

		public ReadOnlyCollection<IApplicationEntry> Entries
		{
			get
			{
				return _entries.AsReadOnly();
			}
		}

		public IApplicationEntry CreateButton(string name, string caption, string icon, string tooltip)
		{
			var entry = new ProjectToolbarEntry(EntryTypeEnum.Button, _toolbarName, name, caption, icon);

			_entries.Add(entry);

			return entry;
		}

		public IApplicationEntry CreateDropdown(string name, string caption, string icon, string tooltip)
		{
			var entry = new ProjectToolbarEntry(EntryTypeEnum.Dropdown, _toolbarName, name, caption, icon);

			_entries.Add(entry);

			return entry;
		}

		public IApplicationEntry CreateSeparator()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Only ProjectToolbarEntry instances can be removed, since the cast throws for any other
		/// type; the entry is disposed before it leaves the list.
		/// </summary>
		public void RemoveEntry(IApplicationEntry entry)
		{
			((ProjectToolbarEntry)entry).Dispose();

			_entries.Remove(entry);
		}

		public void Dispose()
		{
			// RemoveEntry changes _entries, so the loop runs over a copy, because iterating the
			// list itself while removing from it would throw.
			var tempList = new List<IApplicationEntry>(Entries);

			tempList.ForEach(RemoveEntry);
		}
	}
}
