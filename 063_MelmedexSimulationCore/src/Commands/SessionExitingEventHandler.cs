using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.Events;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// This class is used to hook into any static event handlers that are to be hooked
    /// before other extensions attach to their dynamic event handlers.
    /// </summary>
    internal class SessionExitingEventHandler
    {
        /// <summary>
        /// Creates a new SessionExitingEventHandler and hooks any application-level event handlers
        /// </summary>
        internal SessionExitingEventHandler()
        {
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.SessionExiting += frameworkEvents_SessionExiting;
        }

        /// <summary>
        /// This event handler is invoked at the start of the session exiting command.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void frameworkEvents_SessionExiting(object sender, FrameworkEventArgs e)
        {
            // The context comes from the event data and may be null if "CommandContext" is missing
            // or has another type; it is passed on unchanged.
            IProtectedContext context = e.EventInformation.GetData("CommandContext") as IProtectedContext;
            // Windows are closed before the application manager is disposed, so they can still
            // reach it while closing.
            Addin.CloseAllSimulationWindows(context);
            if (Addin.StaticHelper.ApplicationManager != null)
            {
                Addin.DisposeApplicationManager();
            }
            // foreach object having a Dispose method that cleans up Application and Addin Event handlers:
            foreach(var eventHandler in Addin.StaticHelper.ApplicationToAddinEventHandlers)
            {
                // Each handler is disposed but left in the collection, so a second exit event
                // would dispose them again.
                eventHandler.Dispose();
            }
        }
    }
}
