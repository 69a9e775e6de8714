using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.AQWA.DataModel;
using Melmedex.Utilities;

namespace Melmedex.AQWA.Commands
{
    [Command("ProcessAQWAModelRemoveList", Namespace = "AQWA")]
    public class ProcessAQWAModelRemoveList : ICommand
    {
        [Parameter()]
        public DataContainerReference ModelContainer;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            var helper = new DataSourceHelper(context);

            DataReference des = helper.GetEntity(ModelContainer, "AqwaModel");
            // get the hash of the model so we can return the connection manager for this model
            string id = DataModelHelper.GetProperty<string>(context, des, "ModelHash");
            CoreAddin.AddinConnectionManager connectionManager;
            CoreAddin._addinConMgrDic.TryGetValue(id, out connectionManager);

            bool shouldProcess = !(connectionManager == null || connectionManager._AQWAConnection == null || !connectionManager._AQWAConnection.IsClientRunningAndConnected());
            if (shouldProcess)
            {
                bool AQDBFilesWritten = DataModelHelper.GetProperty<bool>(context, des, "AQDBDatabaseFilesWritten");

                DataObjectContainer container = null;
                using (((IReadLockContainer)context).ContainerReadLock(ModelContainer))
                {
                    container = (DataObjectContainer)context.Project.GetContainerObject(ModelContainer, AQWACommandsStringConstants.MagicKey);
                }
                ModelDataObject containerData = container.GetDataObjectsByType<ModelDataObject>().GetSingleItem();
                foreach (string hash in new List<string>(containerData.RemoveList))
                {
                    connectionManager._melvirenHelper.WB2RemoveAnalysis(hash);
                    if (AQDBFilesWritten) // only keep track of removal hashes if a livestate may need to be handled
                    {
                        if (!containerData.LivestateProcessedRemoveList.Contains(hash))
                            containerData.LivestateProcessedRemoveList.Add(hash);
                    }
                    else // no livestate, no need to keep track of the removal hashes
                        containerData.RemoveList.Remove(hash);

                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            var config = invokeConfiguration.Clone();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer)
        {
            var command = Create(ModelContainer);
            var config = invokeConfiguration.Clone();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProcessAQWAModelRemoveList Create()
        {
            return new ProcessAQWAModelRemoveList();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ProcessAQWAModelRemoveList Create(DataContainerReference ModelContainer)
        {
            return new ProcessAQWAModelRemoveList().SetModelContainer(ModelContainer);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ProcessAQWAModelRemoveList SetModelContainer(DataContainerReference new_ModelContainer)
        {
            ModelContainer = new_ModelContainer;
            _arguments_.Add("ModelContainer");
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
                return "<summary>\r\n Reads the list of analysis to be removed from a resumed file due to delete/disconenct of WB2 systems\r\n </summary>";
            if (paramName == "ModelContainer")
                return "";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
	}
}
