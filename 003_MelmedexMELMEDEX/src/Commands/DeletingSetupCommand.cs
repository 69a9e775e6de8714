using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;

namespace Melmedex.MELMEDEX.Commands
{
    [Command("DeletingSetup", Namespace = "MAPDL", Exposure = ExposureLevel.Advanced)]
    public class DeletingSetupCommand : ICommand, ICommandBase
    {
        private DataContainerReference container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [Parameter(IsOptional = true)]
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }

        /// <summary>{ExecutionDocumentation}</summary>
        public void Execute(IFullContext context)
        {

            // The MAPDL session will receive the snapshot when it starts. Save a backup so the user doesn't lose their data.
            ContainerHelpers.Backup(context, Container, true);

            DataReference setupDataRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
            SetupDataObject setupDataObj;

            // If they are deleting a setup that has files open in Mapdl then throw an exception since delete won't finish.
            using (context.ContainerReadLock(setupDataRef.Container))
            {
                setupDataObj = context.Project.Bind<SetupDataObject>(setupDataRef);
                Connection conn = Connection.GetConnection(setupDataObj.ConnectionGuid);
                if (conn != null)
                {
                    if (conn.IsAlive())
                    {
                        throw new ApplicationBusyException(Message.Format("Please close Mechanical APDL to continue."));
                    }
                }
            }

            // Remove any parameters found on the container.
            ContainerHelpers.ReleaseTransferData(context, Container);
            ContainerHelpers.DeleteParameters(context, Container);

            // Delete all the things.
            DataObjectContainer melmedexContainer = context.Project.GetContainerObject(setupDataRef.Container, Addin.MelmedexMagicKey) as DataObjectContainer;
            IEnumerable<DataObject> allData = melmedexContainer.GetAllDataObjects();
            List<DataObject> allDataList = new List<DataObject>(allData);
            using (context.ContainerWriteLock(setupDataRef.Container))
            {
                foreach (DataObject obj in allDataList)
                {
                    obj.Container.DeleteDataObject(obj);
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeletingSetupCommand command = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeletingSetupCommand Create()
        {
            return new DeletingSetupCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeletingSetupCommand Create(DataContainerReference Container)
        {
            return new DeletingSetupCommand().SetContainer(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeletingSetupCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
