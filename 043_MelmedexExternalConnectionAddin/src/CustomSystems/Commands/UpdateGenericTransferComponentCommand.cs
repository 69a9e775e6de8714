using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml.Serialization;

using Melmedex.Core;
using Melmedex.ExternalConnectionAddin.CustomSystems.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

using Melmedex.Core.ProgressMonitoring;

using Melmedex.UI;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
    [Command("UpdateGenericTransferComponent")]
    public class UpdateGenericTransferComponentCommand : ICommand, ICommandBase
    {
        public void Execute(IFullContext context)
        {
            DataReference externalConnectionReference;
                        
            using (context.ContainerReadLock(Container))
            {
                externalConnectionReference = ListOperations.First(context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType));
                string configFile = context.Project.GetProperty(externalConnectionReference, "ConfigFile") as string;

                if (string.IsNullOrEmpty(configFile))
                {
                    throw new UserReadableFailureException(Message.Format("A component configuration file must be specified before calling Update."));
                }
            }

            RefreshGenericTransferComponentCommand.InvokeAndWait(context, Container, null);
            UpdateExternalConnectionCommand.InvokeAndWait(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _arguments_ => _argumentsList_ ?? (_argumentsList_ = new List<string>());

        /// <summary>
        /// The reference to our component's container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            return context.InvokeAsync(progressMonitor, command);

        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();

        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateGenericTransferComponentCommand Create()
        {
            return new UpdateGenericTransferComponentCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateGenericTransferComponentCommand Create(DataContainerReference Container)
        {
            var command = new UpdateGenericTransferComponentCommand();
            command.SetContainer(Container);

            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateGenericTransferComponentCommand SetContainer(DataContainerReference new_Container)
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
        public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); } }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "":
                    return @"<summary>
 This command handles the updating of the component.  Its main mission is to 
 generate all of its outputs and invoke any operation or application
 that will update internal data values.
 </summary>";
                case "Container":
                    return "The reference to our component's container.";
            }
            return null;
        }
    }
}
