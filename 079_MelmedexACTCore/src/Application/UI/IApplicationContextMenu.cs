/*
 * Declares context menus of a Root or Insert kind that raise a Showing event. A manager creates
 * them by kind, removes them and lists them as a read-only collection.
 */
using System;
using System.Collections.ObjectModel;

namespace Melmedex.ACT.Core.Application.UI
{
	public enum ApplicationContextMenuTypeEnum
	{
		Root,
		Insert
	}

	public interface IApplicationContextMenu
	{
		ApplicationContextMenuTypeEnum ContextMenuType { get; }

		event EventHandler<ApplicationContextMenuEventArgs> Showing;
	}

	public interface IApplicationContextMenuManager
	{
		ReadOnlyCollection<IApplicationContextMenu> ContextMenus { get; }

		IApplicationContextMenu CreateContextMenu(ApplicationContextMenuTypeEnum contextMenuType);
		void RemoveContextMenu(IApplicationContextMenu contextMenu);
	}
}
