/*
 * Declares a tree of UI entries held by menus and toolbars. Menus and toolbars create buttons,
 * dropdowns and separators and list them read-only. Each entry carries a name, caption, icon,
 * tooltip and state flags, and can create child entries of its own. Entries expose Clicked and
 * DropDowned events. A toolbar manager creates named toolbars tied to a parent extension and
 * removes them.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Melmedex.ACT.Core.Application.UI
{
	public interface IApplicationEntry
	{
		event EventHandler Clicked;
		event EventHandler<DropdownEntryEventArgs> DropDowned;
		EntryTypeEnum EntryType { get; }

		string Name { get; }
		string Caption { get; }
		string Icon { get; }
		string Tooltip { get; }
		/// <summary>
		/// Visible, Enabled and Checked are the only entry properties settable through this
		/// interface; name, caption, icon and tooltip are read-only here.
		/// </summary>
		bool Visible { get; set; }
		bool Enabled { get; set; }
		bool Checked { get; set; }
		ReadOnlyCollection<IApplicationEntry> Entries { get; }

		IApplicationEntry CreateEntry(EntryTypeEnum entryType, string name, string caption, string icon);

		void Click();
	}

	public interface IApplicationMenu
	{
		ReadOnlyCollection<IApplicationEntry> Entries { get; }

		IApplicationEntry CreateButton(string name, string caption, string icon, string tooltip);
		IApplicationEntry CreateDropdown(string name, string caption, string icon, string tooltip);
		IApplicationEntry CreateSeparator();
		void RemoveEntry(IApplicationEntry entry);
	}

	public interface IApplicationToolbar
	{
		string Name { get; }
		string Caption { get; }
		bool Visible { get; set; }
		ReadOnlyCollection<IApplicationEntry> Entries { get; }

		IApplicationEntry CreateButton(string name, string caption, string icon, string tooltip);
		IApplicationEntry CreateDropdown(string name, string caption, string icon, string tooltip);
		IApplicationEntry CreateSeparator();
		void RemoveEntry(IApplicationEntry entry);
	}

	public interface IApplicationToolbarManager
	{
		ReadOnlyCollection<IApplicationToolbar> Toolbars { get; }
		IApplicationToolbar CreateToolbar(string name, string caption, Interfaces.Common.IExtension parentExtension);
		void RemoveToolbar(IApplicationToolbar toolbar);
	}
}
