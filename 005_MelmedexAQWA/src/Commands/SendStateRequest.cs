using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.AQWA.Core;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.ComponentModel;
namespace Melmedex.AQWA.Commands
{
    [Melmedex.Core.Commands.CommandAttribute("SendStateRequest", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.API)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "SendStateRequest")]
    public class SendStateRequest : ICommand, ICommandBase
    {
        [Melmedex.Core.Commands.ParameterAttribute()]
        public DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public SendStateRequest()
        {
        }

        public void Execute(IFullContext context)
        {

            DataSourceHelper sh = new DataSourceHelper(context);
            DataReference wbModel = sh.GetEntity(this.Container, "AqwaModel");

            string modelHash = DataModelHelper.GetProperty<string>((IQueryContext)context, wbModel, "ModelHash");

            CoreAddin.AddinConnectionManager addinConnectionMgr;
            CoreAddin._addinConMgrDic.TryGetValue(modelHash, out addinConnectionMgr);

            bool aqwaRunningAndConnected = (addinConnectionMgr != null && addinConnectionMgr._AQWAConnection != null && addinConnectionMgr._AQWAConnection.IsClientRunningAndConnected());

            if (aqwaRunningAndConnected)
            {
                addinConnectionMgr._melvirenHelper.WB2ReState();
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            InvokeConfiguration config = invokeConfiguration.Clone();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SendStateRequest command = Create(Container);
            InvokeConfiguration config = invokeConfiguration.Clone();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendStateRequest Create()
        {
            return new SendStateRequest();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SendStateRequest Create(DataContainerReference Container)
        {
            SendStateRequest command = new SendStateRequest();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SendStateRequest SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
                return "<summary>\r\n Ask AQWA editor to publish state back to schematic.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Model Container";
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
    } // class
} // namespace
