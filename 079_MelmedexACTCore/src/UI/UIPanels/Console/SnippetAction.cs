/*
 * Lists console snippet actions: adding a snippet or a folder, or editing.
 */
namespace Melmedex.ACT.Core.UI.UIPanels.Console
{
	public enum SnippetAction
	{
		AddSnippet,
		AddFolder,
		Edit
	}
}
