/*
 * A delegate for key up or down events carrying KeyUpDownEventArgs.
 */
namespace Melmedex.ACT.Core.UI
{
	public delegate void KeyUpDownEventHandler(object sender, KeyUpDownEventArgs args);
}
