/*
 * Add-in entry point for the VistaTF GUI. On load it registers this assembly's commands. When the
 * GUI is defined it registers the GUI operations, the image directory and a data reference tree,
 * and it subscribes to UI events. It also provides the static lookups the operations use to find
 * the selected container of a given entity type. When the workspace is about to close or the
 * project is about to revert, it closes every solver output window registered with the data model
 * through OpenSolutionWindowsDictionary.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using System;
using System.IO;
using Melmedex.Core.Addins;
using System.Reflection;

namespace Melmedex.VistaTF.Gui
{
    public class GuiAddin : AddinBase, IDefineGui, IEventObserver
    {
        public override void Load(AddinLoadContext context)
        {
            Console.WriteLine("Melmedex.VistaTF.Gui: Load Started");
            // Commands are registered from the assembly holding GuiAddin; Unload removes them
            // through the executing assembly, which is that same assembly.
            context.CommandManager.RegisterAllFromAssembly(Assembly.GetAssembly(typeof(GuiAddin)));
        }

        public override void Unload(AddinUnloadContext context)
        {
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }

        void IDefineGui.Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();
            // Images are looked for three directory levels above the folder that holds this
            // assembly's file.
            string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/../../../Images";
            context.RegisterImageDirectory(directoryName);
            // Subscribing sends UI events to Receive below.
            UIManager.Instance.EventManager.Subscribe(this);

            context.RegisterDataReferenceTreeModel("Default", new[] { "VistaTFSolution" }, new[] { "VistaTFSolution", "VistaTFGeometry" });
        }
        #region internal static methods
        /// <summary>
        /// Returns the first selected container, in selection order, whose type string equals
        /// entityType exactly, or null when none matches; callers pass full names of the form
        /// addin:type.
        /// </summary>
        internal static DataContainerReference GetSelectedContainerByEntityType(View view, IReadDataModel project, string entityType)
        {
            var selectedDataContainers = view.GetSelection<DataContainerReference>();
            foreach (var selectedDataContainer in selectedDataContainers.Items)
            {
                if (project.GetContainerType(selectedDataContainer) == entityType)
                {
                    return selectedDataContainer;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first data reference of the container, or null when it has none; the loop
        /// leaves on its first item.
        /// </summary>
        internal static DataReference GetDataRefByContainer(DataContainerReference cont, IReadDataModel project)
        {
            var dataReferences = project.GetAllDataReferences(cont);
            foreach (var item in dataReferences)
            {
                return item;
            }
            return null;
        }
        #endregion

        #region "solver result view logic"

        public void Receive(IEvent eventInformation)
        {
            // WorkspaceAboutToClose is matched on its name alone, whatever its topic, while the
            // revert case also requires the Project topic.
            if (eventInformation.Name == "WorkspaceAboutToClose")
            {
                HandleWorkspaceAboutToClose(eventInformation);
            }

            if (eventInformation.Topic == "Project" &&
                eventInformation.Name == "ProjectAboutToRevert")
            {
                HandleResetWorkspace(eventInformation);
            }

        }

        void HandleWorkspaceAboutToClose(IEvent eventInformation)
        {
            // The dictionary is assigned in the collector singleton's static setup, so it can be
            // null here; passing null with all set to true closes the windows of every container.
            if (DataModel.DataModelAddin.OpenSolutionWindowsDictionary != null)
            {
                DataModel.DataModelAddin.OpenSolutionWindowsDictionary.Close(null, true);
            }
        }

        void HandleResetWorkspace(IEvent eventInformation)
        {
            if (DataModel.DataModelAddin.OpenSolutionWindowsDictionary != null)
            {
                DataModel.DataModelAddin.OpenSolutionWindowsDictionary.Close(null, true);
            }
        }

        #endregion

    }
}
