using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.FEModeler.Core.Commands;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Views;

namespace Melmedex.FEModeler.Core
{
    /// <summary>
    /// Keeps the schematic ids ("A", "B"...) of the FE Modeler cells and shows each cell's system name
    /// and id in the title of its running editor.
    /// </summary>
    public static class IDsOverviewer
    {
        private static readonly Dictionary<DataContainerReference, string> coordinates = new Dictionary<DataContainerReference, string>();

        /// <summary>The id the cell of the container has in the schematic; empty if it is not shown.</summary>
        public static string GetCoordinateForContainer(DataContainerReference container)
        {
            lock (coordinates)
            {
                string id;
                if (coordinates.TryGetValue(container, out id))
                    return id;
            }
            return UIManager.Instance == null ? string.Empty : UIHelpers.GetIdForContainer(UIManager.Instance.View, container);
        }

        /// <summary>The schematic's ids changed: every FE Modeler cell takes its new id.</summary>
        public static void UpdateAllSystems(IFullContext context, View view)
        {
            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                lock (coordinates)
                    coordinates[container] = UIHelpers.GetIdForContainer(view, container);
                UpdateEditor(context, container);
            }
        }

        /// <summary>A system was renamed: the editors of its FE Modeler cells show the new name.</summary>
        public static void UpdateTitle(IFullContext context, string systemName, string title)
        {
            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                var system = Addin.GetSystemReferenceFromFEMContainerReference(context, container);
                if (system != null && system.Name == systemName)
                    SetTitle(context, container, title);
            }
        }

        /// <summary>The editor of the container shows its system's name and the cell's id.</summary>
        public static void UpdateEditor(IFullContext context, DataContainerReference container)
        {
            SetTitle(context, container, Addin.GetFESystemDisplayName(context, container));
        }

        public static void ContainerDeleted(IFullContext context, DataContainerReference container)
        {
            lock (coordinates)
                coordinates.Remove(container);
        }

        private static void SetTitle(IFullContext context, DataContainerReference container, string title)
        {
            EditorConnection connection = Addin.GetFEMEditorConnection(context, container);
            if (connection != null && connection.IsRunning)
                SetEditorTitleCommand.InvokeAndWait(context, container, title, GetCoordinateForContainer(container));
        }
    }
}
