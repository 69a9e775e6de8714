/*
 * Handles two framework-wide design point events for every Icepak setup container in the project.
 * Before the base design point changes, each setup container is saved and then exited, in that
 * order. Changes that are not to the base design point are ignored. After all updates complete,
 * each setup's working directory is looked up, its backslashes are turned into forward slashes,
 * and a PARAMETRIC_UPDATE_DONE message carrying that path is sent through IceLauncher.
 */
using System;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.IceUtils;

namespace Melmedex.IcePak.Core.EventHandlers
{
    class DesignPointEventHandler
    {
        /// <summary>
        /// Subscribing in the constructor ties both handlers to the FrameworkEvents singleton, so a
        /// second instance would subscribe again and each handler would run twice per event.
        /// </summary>
        internal DesignPointEventHandler()
        {
            FrameworkEvents instance = FrameworkEvents.Instance;
            instance.DesignPointAboutToChange += new EventHandler<FrameworkEventArgs>(DesignPointAboutToChange);
            instance.AllUpdatesCompleted += new EventHandler<FrameworkEventArgs>(AllUpdatesCompleted);
        }

        private void DesignPointAboutToChange(object sender, FrameworkEventArgs eventArgs)
        {
            // The unboxing cast needs a boolean stored under this key, and a missing or non-bool
            // value throws here.
            bool changeBase = (bool)eventArgs.EventInformation.GetData("ChangeBaseDesignPoint");
            if (!changeBase)
            {
                return;
            }

            CloseAllEditors(eventArgs.Context);
        }

        private static void CloseAllEditors(IFullContext context)
        {
            // For each container, Save runs to completion before ExitCommand, because both are
            // invoked and awaited one after the other.
            foreach (var container in context.Project.GetContainersByType(Addin.ContainerInfo.SetupContainerType))
            {
                Melmedex.IcePak.Commands.Save.InvokeAndWait(context, container);
                Melmedex.IcePak.Commands.ExitCommand.InvokeAndWait(context, container);
            }
        }

        private void AllUpdatesCompleted(object sender, FrameworkEventArgs eventArgs)
        {
            foreach (var container in eventArgs.Context.Project.GetContainersByType(Addin.ContainerInfo.SetupContainerType))
            {
                var icepakContainer = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)eventArgs.Context.Project.GetContainerObject(container, Addin.IcepakContainerKey);
                Melmedex.IcePak.DataModel.SetupDataObject setup = null;
                // The setup object is read under the container's read lock, and the lock is
                // released before the directory lookup and the message.
                using (eventArgs.Context.ContainerReadLock(container))
                {
                    setup = icepakContainer.GetDataObject<Melmedex.IcePak.DataModel.SetupDataObject>("SetupDataObject");
                }
                System.Text.StringBuilder dir = new System.Text.StringBuilder();
                dir.Append(Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(eventArgs.Context, setup.GetDataReference().Container, Addin.ContainerInfo.SystemName));
                // For example, a path of a\b\c is sent as a/b/c.
                dir.Replace("\\", "/");
                IceLauncher.SendMessage(eventArgs.Context, setup.GetDataReference(), "PARAMETRIC_UPDATE_DONE", dir.ToString());
            }

        }
    }
}
