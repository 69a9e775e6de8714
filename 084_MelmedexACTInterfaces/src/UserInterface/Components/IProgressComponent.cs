/*
 * Declares progress reporting in which each update sends a message, a percent, a cancel flag and a
 * message type.
 */
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	[Published]
	public interface IProgressComponent
	{
		[Published]
		bool UpdateProgress(string message, int pct, bool handleCancel, ProgressTypeMessage type = ProgressTypeMessage.Information);

		[Published]
		void Reset();
	}
}
