/*
 * Declares both ends of a link. An IAppBuilderClientService names itself and its product, and
 * completes both connection against an IAppBuilderService and disconnection. It also takes
 * messages, starts and stops recording, and reads or updates an IDE extension. The
 * IAppBuilderService takes journal commands and parameters, disconnects clients and receives log
 * messages tagged with a LogStatus.
 */
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interop;


namespace Melmedex.ACT.Core.ConnectionServices
{
	public interface IAppBuilderClientService
	{
		string Name { get; }

		ProductEnum Product { get; }

		// functions
		void FinalizeConnection(IAppBuilderService appBuilderService);

		void SendMessage(string msg);

		void StartRecording();

		void StopRecording();

		IExtensionDefinition GetIDEExtension();

		void UpdateIDEExtension(string extensionFolder, string xml);

		void FinalizeDisconnection();

        void OpenLog();

        void OpenConsole();
	}
}




namespace Melmedex.ACT.Core.ConnectionServices
{
	public interface IAppBuilderService
	{
        // not applicable
        void AddCommand(JournalCommandInfo args);

        // not applicable
        void AddParameter(JournalParameterInfo args);
        
        void Disconect(AppBuilderClientService service);

        void OnProcuctNewLog(LogStatus logStatus, string message);
    }
}
