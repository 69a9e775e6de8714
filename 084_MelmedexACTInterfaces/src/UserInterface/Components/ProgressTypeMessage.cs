/*
 * Lists the message kinds for UpdateProgress; Information is that method's default.
 */
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	[Published]
	public enum ProgressTypeMessage
	{
		Error,
		Warning,
		Information,
		Code,
		Normal,
		Log,
		Waiting,
		PctCountPct,
		withTotal,
	}
}
