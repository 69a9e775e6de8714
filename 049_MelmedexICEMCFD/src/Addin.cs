using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ICEMCFD.Events;
using Melmedex.UI;
using Melmedex.UI.Interfaces;

namespace Melmedex.ICEMCFD
{
    /// <summary>
    /// The ICEM CFD meshing add-in: registers its commands (journal namespace ICEMCFD), file types, the
    /// mesh cell and its system template, and keeps the open connections to the mesher by port.
    /// </summary>
    public class Addin : AddinBase, IDefineGui
    {
        /// <summary>The reason under which the add-in adds and reads its containers.</summary>
        public const string ContainerKey = "Melmedex.ICEMCFD.Addin";

        /// <summary>The first port an Open tries; each Open takes the next.</summary>
        public static int BasePort = 50000;

        /// <summary>The callback context message handlers run commands in; made by the first Open.</summary>
        public static IFullContext commandContext;

        /// <summary>True while the project is saved on the mesher's request.</summary>
        public static bool UpToDate;

        /// <summary>The connections to running meshers, by port.</summary>
        public static readonly Dictionary<int, Connector> ConnectionList = new Dictionary<int, Connector>();

        private static DesignPointEventHandler designPointEvents;

        public static IFullContext RootContext { get { return CurrentContext.AsCommandContext; } }

        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAll(typeof(Addin).Assembly, "ICEMCFD");
            context.FileTypeRepository.RegisterFileTypeTemplate(Constants.ICEMCFDProjectFileType, null, Message.Format("ICEM CFD Project File"), "ICEMCFD", typeof(ImportLegacyProject), new[] { "prj" });
            foreach (KeyValuePair<string, string> type in new IC().TransferFiles())
                context.FileTypeRepository.RegisterFileTypeTemplate(type.Value, null, type.Value, "ICEMCFD", null, new[] { type.Key });
            context.TemplateRepository.AddComponentTemplate(Constants.TemplateName)
                .SetCreatingCommand(typeof(CreateContainerCommand))
                .SetUpdateCommand(typeof(UpdateCommand))
                .SetRefreshCommand(typeof(RefreshCommand))
                .SetComponentStatusQuery(typeof(MeshContainerStatusQuery))
                .SetDuplicateContainerCommand(typeof(DuplicateMeshCommand))
                .SetDataSourceListChangedCommand(typeof(SourcesChangedCommand))
                .SetComponentPropertyDataQuery(typeof(MeshContainerPropertyQuery))
                .SetDeletingCommand(typeof(DeleteCommand))
                .SetCleanCommand(typeof(CleanCommand))
                .SetOutputTypes(Constants.MeshingTransferType);
            context.TemplateRepository.AddSystemTemplate(Constants.TemplateName)
                .SetDefaultSystemName("ICEM CFD")
                .AddComponentGroup(new[] { "Mesh" }, new[] { Constants.TemplateName });
            designPointEvents = new DesignPointEventHandler();
        }

        public void Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();
        }

        public override void Unload(AddinUnloadContext context)
        {
            foreach (Connector connector in ConnectionList.Values) connector.CloseConnection();
            ConnectionList.Clear();
        }

        /// <summary>Keeps the connection of a newly opened mesher; its messages go to the mesh's handler.</summary>
        public static void AddConnection(int port, Connector connector, DataReference mesh)
        {
            lock (ConnectionList) ConnectionList[port] = connector;
            connector.MessageEvent += new MeshEventHandler(mesh).ProcessMessage;
        }

        /// <summary>The connection to the mesher running for the container, or null when none runs.</summary>
        public static Connector GetConnectionByContainer(IQueryContext context, DataContainerReference container)
        {
            int port, pid;
            using (context.ContainerReadLock(container))
            {
                DataReference mesh = context.Project.GetDataReferencesByType(container, Constants.MeshingTransferType).First();
                port = (int)context.Project.GetProperty(mesh, "Port");
                pid = (int)context.Project.GetProperty(mesh, "PID");
            }
            Connector connector;
            lock (ConnectionList)
                if (!ConnectionList.TryGetValue(port, out connector)) return null;
            return new IC().ProcessIsRunning(pid, port) ? connector : null;
        }
    }
}
