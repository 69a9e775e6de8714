using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.ConnectionServices;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// Receives recorded commands and parameters from a session and writes product log messages.
    /// </summary>
    public class AppBuilderService : ACTMarshalByRefObject, IAppBuilderService
    {
        /// <summary>
        /// Identifier informed by the Application Builder during execution of the script that loads this assembly
        /// </summary>
        private readonly IDEApp _ideApp;

        public AppBuilderService(IDEApp app)
        {
            _ideApp = app;
        }

        /// <summary>
        /// Gets/sets the JournalCode object that should be updated with new commands and parameters
        /// </summary>
        public JournalCode JournalCodeListener { get; set; }

        public void AddCommand(JournalCommandInfo args)
        {
            // Recording with no journal open is dropped rather than queued.
            if (JournalCodeListener == null)
                return;

            JournalCodeListener.AddCommand(args.Name, args.Code, args.OutputVariableName);
        }

        public void AddParameter(JournalParameterInfo args)
        {
            if (JournalCodeListener == null)
                return;

            // Attaches to the last added line, so the matching AddCommand must arrive first.
            JournalCodeListener.AddParameterOnLastLine(args.Name, args.InitialValue);
        }
        
        /// <summary>
        /// Removing the client here lets the connection list stop offering a session that has left.
        /// </summary>
        public void Disconect(AppBuilderClientService service)
        {
            _ideApp.Connections.RemoveClient(service);
        }

        /// <summary>
        /// Event triggered when the Application Builder wants to print a log message
        /// </summary>
        public void OnProcuctNewLog(LogStatus logStatus, string message)
        {
            // Any status other than error or warning, including unknown values, is written as a
            // plain message.
            switch (logStatus)
            {
                case LogStatus.Error:
                    Log.WriteError(message);
                    break;
                case LogStatus.Warning:
                    Log.WriteWarning(message);
                    break;
                default:
                    Log.WriteMessage(message);
                    break;
            }
        }
    }
}
