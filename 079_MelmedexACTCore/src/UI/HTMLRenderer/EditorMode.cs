/*
 * Lists the language modes a code editor can take, with plain text first.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	public enum EditorMode
	{
		Plain_Text,
		C_CPP,
		CSharp,
		Css,
		Html,
		Javascript,
		Json,
		Python,
		Xml
	}
}
