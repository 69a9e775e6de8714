using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Command to count parameters in Setup
    /// </summary>
    [Command("GetParametersCount", Namespace="Mechanical", Exposure=ExposureLevel.AutomationApi)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetParametersCount")]
    public class GetParametersCount : CommandHelper
    {
        
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// <para>[Output Parameter] - The value is set after Execute() method is called.</para>
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Melmedex.Core.Commands.Output<int> ParametersCount;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference skSetupResult = dataSourceHelper.GetEntity(Container, "SimulationConnection");
            SimulationConnection skConnection = Addin.GetSimulationConnectionObject((IQueryContext)context, skSetupResult);

            if (skConnection.IsRunning())
            {
                //Count the number of parameters in Mechanical
                int val = skConnection.MechanicalApplicationApi.GetSimulationParametersCount();
                Output.SetIfNotNull(this.ParametersCount, val);
                return;
            }
            Output.SetIfNotNull(this.ParametersCount, 0);
        }

        /// <exception cref="System.InvalidOperationException"><placeholder>Thrown when the value of the 'Container' parameter is not valid. See error message for further description.</placeholder></exception>
        public override void ValidateArguments(IFullContext context)
        {
            // Get the container type for parameters which have been set by the caller
            string actualContainerType_Container = context.Project.GetContainerType(Container);
            // Ensure that the container type matches the expected type
            if (!actualContainerType_Container.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            { throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));}
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<int> InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            context.InvokeAsync(command);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static int InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<int> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            context.InvokeAsync(progressMonitor, command);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static int InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<int> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            context.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static int InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<int> InvokeAsync(DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static int InvokeAndWait(DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<int> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static int InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParametersCount Create()
        {
            return new GetParametersCount();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParametersCount Create(DataContainerReference Container)
        {
            GetParametersCount command = new GetParametersCount();
            command.SetContainer(Container);
            Output<int> result = new Output<int>();
            command.SetParametersCount(result);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametersCount SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametersCount SetParametersCount(Output<int> new_ParametersCount)
        {
            ParametersCount = new_ParametersCount;
            _arguments_.Add("ParametersCount");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public int InvokeAndWait(IProtectedContext context)
        {
            if (ReferenceEquals(ParametersCount, null))
            {
                SetParametersCount(new Output<int>());
            }
            context.InvokeAsync(this).Wait();
            return ParametersCount.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<int> InvokeAsync(IProtectedContext context)
        {
            if (ReferenceEquals(ParametersCount, null))
            {
                SetParametersCount(new Output<int>());
            }
            context.InvokeAsync(this);
            return ParametersCount;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public int InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ReferenceEquals(ParametersCount, null))
            {
                SetParametersCount(new Output<int>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ParametersCount.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<int> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ReferenceEquals(ParametersCount, null))
            {
                SetParametersCount(new Output<int>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ParametersCount;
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
