/*
 * Declares what an application driven through a CortexCommunicator must supply: registering its
 * process, journaling commands, and receiving commands, editor commands, file operations, file
 * lists and events with a context. It must also raise errors, release a waiting application and
 * handle session exit. CommunicatorMode and LauncherEditMode are declared alongside.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Fluent.Cortex
{
	public enum CommunicatorMode
	{
		Connected,
		PendingLaunch,
		PendingUpdate
	}

	public interface ICortexDrivenApp
	{
		void RegisterProcess(int processId);

		void AddJournalCommand(string cmd, IProtectedContext context);
		/// <summary>
		/// Command details arrive as a string-to-string dictionary, so the implementer must parse
		/// any typed values from the strings.
		/// </summary>
		void HandleCommandMessage(IFullContext context, string command, System.Collections.Generic.Dictionary<string, string> info);
		void HandleEditorCommandMessage(IFullContext context, string command, string currentMode, System.Collections.Generic.Dictionary<string, string> info);

		void HandleFileOperation(System.Collections.Generic.Dictionary<string, string> fileEventInfo, IFullContext context);
		void RegisterFilesByType(string fileType, System.Collections.Generic.List<string> fileList, IFullContext context);

		void HandleEvent(System.Collections.Generic.Dictionary<string, string> eventInfo, IFullContext context);

		void SetCommunicator(CortexCommunicator communicator);

		void RaiseError(string errMessage, IFullContext context);

		void UnlockWaitingApplication(IFullContext context);

		void OnExitSession(IFullContext context);
	}

	public enum LauncherEditMode
	{
		ShowEditorIfRequired,
		ShowEditor,
		DoNotShowEditor,
		/// <summary>Shows the launcher with the solver's graphics window (an interactive edit).</summary>
		Graph
	}
}
