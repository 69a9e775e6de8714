using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
	/// <summary>
	/// API to Create the UI component
	/// </summary>
	[Published]
	[PublishedApplication("All")]
	public interface IRenderer
	{
		/// <summary>
		/// Create a Panel container
		/// </summary>
		/// <param name="name">Name of the Container</param>
		/// <returns>An IContainer</returns>
		[Published]
		IContainer CreatePanelContainer(string name, string panelPosition, int width, int height);

		/// <summary>
		/// Create a default Dialog
		/// </summary>
		/// <param name="name">Name of the Dialog</param>
		/// <param name="x">X position relative to Top Left</param>
		/// <param name="y">Y position relative to Top Left</param>
		/// <param name="width">Width in </param>
		/// <param name="height">Height In pixel of the Dialog</param>
		/// <returns>An IContainer</returns>
		[Published]
		IContainer CreateDialogContainer(string name, int x, int y, int width, int height);

		/// <summary>
		/// Create a "Virtual" Container == NOT VISIBLE/THE CONTAINER OBJECT
		/// </summary>
		/// <param name="name">Name of the Container</param>
		/// <returns>An IContainer</returns>
		[Published]
		IContainer CreateVirtualContainer(string name);

		/// <summary>
		/// Get a Container by its name
		/// </summary>
		/// <param name="name">Name of the Container</param>
		/// <returns>An IContainer</returns>
		[Published]
		IContainer GetContainer(string name);

		/// <summary>
		/// Both arguments default to empty strings, so a caller may pass neither a filter nor a
		/// starting folder.
		/// </summary>
		string ShowFileOpenDialog(string filter = "", string folder = "");

		/// <summary>
		/// The starting folder defaults to an empty string, so the argument may be left out.
		/// </summary>
		string ShowFolderOpenDialog(string folder = "");

		/// <summary>
		/// Both arguments default to empty strings, the same as for the file open dialog.
		/// </summary>
		string ShowSaveDialog(string filter = "", string folder = "");

		void CopyToClipboard(string text);
	}
}
