/*
 * Declares a recorder whose Start and Stop each return a JournalCode, plus a Started flag.
 */
using Melmedex.ACT.Core.CallbackEditor.Journaling;

namespace Melmedex.ACT.Interfaces.Common
{
	public interface IJournalRecorder
	{
		JournalCode JournalCode { get; }

		bool Started { get; }

		JournalCode Start();

		JournalCode Stop();
	}
}
