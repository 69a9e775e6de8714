/*
 * Releases meshing application resources when the session exits. It closes all simulation windows,
 * disposes the application manager if one exists, and then disposes every handler in the add-in's
 * application-to-add-in event list.
 */
using Melmedex.Addins.Infrastructure.Events;

namespace Melmedex.Meshing.Core.Commands
{
    internal class SessionExitingEventHandler
    {
        internal SessionExitingEventHandler()
        {
            var frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.SessionExiting += frameworkEvents_SessionExiting;
        }

        private void frameworkEvents_SessionExiting(object sender, FrameworkEventArgs e)
        {
            var context = e.EventInformation.GetData("CommandContext") as Melmedex.Core.Commands.IProtectedContext;
            Addin.CloseAllSimulationWindows(context);

            // This check skips disposal when no application manager was ever created.
            if (Addin.StaticHelper.ApplicationManager != null)
            {
                Addin.DisposeApplicationManager();
            }

            foreach (var apollonHandler in Addin.StaticHelper.ApplicationToAddinEventHandlers)
            {
                apollonHandler.Dispose();
            }
        }
    }
}
