using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ExternalConnectionAddin;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Populates all the values of the parameters of a given type within a container.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer", "ReadParameterValues")]
    [Command("ReadParameterValues", Exposure = ExposureLevel.ExposedAsScripting)]
    public class ReadParameterValuesCommand : ICommand, ICommandBase
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string ParameterType;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public ReadParameterValuesCommand()
        {
        }

        public void Execute(IFullContext context)
        {
            IEnumerable<DataReference> adapters;
            using (context.ContainerReadLock(Container))
            {
                adapters = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
            }

            foreach (DataReference adapter in adapters)
            {
                bool isOutput = true;
                try
                {
                    using (context.ContainerReadLock(adapter.Container))
                    {
                        isOutput = (bool)context.Project.GetProperty(adapter, "IsOutputParameter");
                    }
                }
                catch
                {
                    continue;
                }

                if (ParameterType == "input" && isOutput)
                {
                    continue;
                }
                if (ParameterType == "output" && !isOutput)
                {
                    continue;
                }

                Parameter parameter = new Parameter(context, adapter);
                string workingDirectory = Path.GetFullPath(GetWorkingDirectoryQuery.InvokeAndWait(context, Container));
                string filePath = Path.Combine(workingDirectory, Addin.GetFilePathIfNotRooted(parameter.FileName));

                if (parameter.Type == Parameter.ParameterType.Output)
                {
                    if (File.Exists(filePath))
                    {
                        using (context.ContainerWriteLock(adapter.Container))
                        {
                            context.Project.SetProperty(adapter, "Value", parameter.GetValue(filePath));
                            continue;
                        }
                    }
                    new StandardMessageEvent(MessageType.Warning, "Parameter file not found", "ExternalConnection", "File does not exists", "The specified parameter file does not exist.  The values will not be updated at this time.");
                }
                else if (parameter.Type == Parameter.ParameterType.Input)
                {
                    DataReferenceSet parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(context, adapter, "Value");
                    DataReference designPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
                    SetParameterInDesignPointCommand.InvokeAndWait(context, designPoint, parameters[0], parameter.GetValue(filePath).ToString());
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReadParameterValuesCommand Create()
        {
            return new ReadParameterValuesCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReadParameterValuesCommand Create(DataContainerReference Container, string ParameterType)
        {
            ReadParameterValuesCommand command = new ReadParameterValuesCommand();
            command.SetContainer(Container);
            command.SetParameterType(ParameterType);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReadParameterValuesCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReadParameterValuesCommand SetParameterType(string new_ParameterType)
        {
            ParameterType = new_ParameterType;
            _arguments_.Add("ParameterType");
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
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Populates all the values of the parameters of a given type within a container.\r\n </summary>";
            }
            if (string.Equals(paramName, "Container"))
            {
                return "Container whose parameters should be populated";
            }
            if (string.Equals(paramName, "ParameterType"))
            {
                return "Type of parameter. Should be \"input\" or \"output\".";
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
