using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Globalization = System.Globalization;
using RDS = Melmedex.Core.DataSpecs;
using RPM = Melmedex.Core.ProgressMonitoring;
using System.Collections.Generic;

namespace Melmedex.Meshing.Core.Commands
{

    [Command(Name = nameof(StartMeshingEditor), Namespace = "Meshing", Exposure = RDS.ExposureLevel.Advanced)]

    public class StartMeshingEditor : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        #region Fields

        /// <summary>Container holding the simulation model</summary>
        [Parameter(Default = null)]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer;

        [Parameter(Default = false)]
        public bool IsBatchMode;

        [Parameter(Default = true)]
        public bool RequireLicense;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #endregion Fields
        #region Method(s)

        public override void ExecuteCommand(IFullContext context)
        {
            if (IsBatchMode || Addin.StaticHelper.ApplicationManager == null)
            {
                ExternalProcessHandlers.StartSimulationAndOpenDatabase(context, ModelContainer, IsBatchMode, RequireLicense);
                return;
            }
            DataSourceHelper dsHelper = new DataSourceHelper(context);
            var simContainer = dsHelper.GetSourceContainer(ModelContainer, "Melmedex.Meshing.Core.Addin:SimulationModel");
            var simConnection = Addin.GetSimulationConnectionObject(context, simContainer);
            if (!simConnection.IsRunningUI())
            {
                if (simConnection.IsRunning())
                {
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, simContainer);
                }
                Addin.StaticHelper.ApplicationManager.StartApplication(simContainer, null);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(ModelContainer);
            if (!containerType.StartsWith("Melmedex.Meshing.Core.Addin"))
            {
                throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            return context.InvokeAsync(_the_command_);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _the_command_).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, RPM.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            return context.InvokeAsync(progressMonitor, _the_command_);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, RPM.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, _the_command_).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            return context.InvokeAsync(invokeConfiguration, _the_command_);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            // Clone the the invokeConfiguration so the original doesn't get modified.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _the_command_).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            return CurrentContext.AsCommandContext.InvokeAsync(_the_command_);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _the_command_).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _the_command_);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            // Clone the the invokeConfiguration so the original doesn't get modified.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _the_command_).Wait();
        }

        /// <summary>Returns a new StartMeshingEditor instance with the parameters specified.</summary> 
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static StartMeshingEditor Create()
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            return _the_command_;
        }

        /// <summary>Returns a new StartMeshingEditor instance with the parameters specified.</summary> 
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static StartMeshingEditor Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, bool IsBatchMode, bool RequireLicense)
        {
            StartMeshingEditor _the_command_ = new StartMeshingEditor();
            _the_command_.SetModelContainer(ModelContainer);
            _the_command_.SetIsBatchMode(IsBatchMode);
            _the_command_.SetRequireLicense(RequireLicense);
            return _the_command_;
        }

        /// <summary>Sets the specified value for the command's ModelContainer parameter.
        /// <para>Parameter documentation: Container holding the simulation model</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public StartMeshingEditor SetModelContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_ModelContainer)
        {
            ModelContainer = new_ModelContainer;
            _arguments_.Add("ModelContainer");
            return this;
        }

        /// <summary>Sets the specified value for the command's IsBatchMode parameter.
        ///</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public StartMeshingEditor SetIsBatchMode(bool new_IsBatchMode)
        {
            IsBatchMode = new_IsBatchMode;
            _arguments_.Add("IsBatchMode");
            return this;
        }

        /// <summary>Sets the specified value for the command's RequireLicense parameter.
        ///</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public StartMeshingEditor SetRequireLicense(bool new_RequireLicense)
        {
            RequireLicense = new_RequireLicense;
            _arguments_.Add("RequireLicense");
            return this;
        }

        /// <summary>Invokes this command in the context of the given command invocation handler and waits for it to complete before returning. See
        /// <see cref="ICommandInvocationHandler.InvokeAsync(System.Threading.CancellationToken, IFullContext, CommandInvocation, IDictionary{int, object}, IDictionary{int, object}, ProgressMonitoring.IProgressMonitor)"/> 
        /// for more explanation of command invocation handlers and <see cref="IFullContext.Invoke(ICommandInvocationHandler)"/> for more explanation of the InvokeAndWait method.</summary> 
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>Invokes this command in the context of the given command invocation handler and returns a Task which will complete when the command invocation completes. See
        /// <see cref="ICommandInvocationHandler.InvokeAsync(System.Threading.CancellationToken, IFullContext, CommandInvocation, IDictionary{int, object}, IDictionary{int, object}, ProgressMonitoring.IProgressMonitor)"/> 
        /// for more explanation of command invocation handlers and <see cref="IProtectedContext.InvokeAsync(ICommandInvocationHandler)"/> for more explanation of the InvokeAsync method.</summary> 
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>Invokes this command in the context of the given command invocation handler, using the given progress monitor, and waits for it to complete before returning. See
        /// <see cref="ICommandInvocationHandler.InvokeAsync(System.Threading.CancellationToken, IFullContext, CommandInvocation, IDictionary{int, object}, IDictionary{int, object}, ProgressMonitoring.IProgressMonitor)"/> 
        /// for more explanation of command invocation handlers and <see cref="IFullContext.Invoke(ICommandInvocationHandler, ProgressMonitoring.IProgressMonitor)"/> for more explanation of the InvokeAndWait method.</summary> 
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(RPM.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>Invokes this command in the context of the given command invocation handler, using the given progress monitor, and returns a Task which will complete when the command invocation completes. See
        /// <see cref="ICommandInvocationHandler.InvokeAsync(System.Threading.CancellationToken, IFullContext, CommandInvocation, IDictionary{int, object}, IDictionary{int, object}, ProgressMonitoring.IProgressMonitor)"/> 
        /// for more explanation of command invocation handlers and <see cref="IProtectedContext.InvokeAsync(ICommandInvocationHandler, ProgressMonitoring.IProgressMonitor)"/> for more explanation of the InvokeAsync method.</summary> 
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(RPM.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion Method(s)
        #region Properties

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

        /// <summary>Return documentation for a command's parameter property.</summary>
        /// <remarks>This is a sentinel method to provide a compilation site
        /// for placing the Core.CodeGeneration.DocumentParameterAttribute attribute</remarks>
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

        #endregion Properties
    }
}
