namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    using Melmedex.ACT.Core;
    using Melmedex.ACT.Core.SimData;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.WorkBench.Project;
    using Melmedex.ACT.WorkBench.Schematic;
    using Melmedex.ACT.WorkBench.Schematic.Commands;
    using Melmedex.ACT.WorkBench.Schematic.Queries;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Utilities.Collections;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;

    /// <summary>
    /// This command handles the deletion of the component and disassociates/deletes any parameters associated with
    /// this component.
    /// </summary>
    [Command("DeleteComponent", Namespace="ACT", Exposure=ExposureLevel.Internal)]
    public class DeleteComponentCommand : ICommand
    {

        /// <summary>
        /// The name of the container.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            UserTask task = (UserTask)GetACTTaskForContainerQuery.InvokeAndWait(this.Container);
            Task entity = task.Entity;
            SimDataDefinition simDataDef = entity.SimDataDefinition;

            if ((entity.OnDelete != null) && entity.OnDelete.IsValid)
            {
                bool UseUIThread = ProjectApplicationAPI.UseUIThread;
                ProjectApplicationAPI.UseUIThread = false;
                using(IScopedRecording scopedRecording = context.RootContext.DisableRecording())
                {
                    entity.OnDelete.Invoke(entity.UserEntity);
                }
                ProjectApplicationAPI.UseUIThread = UseUIThread;

                if(entity.OnDelete.IsInvokeException)
                {
                    Exception e = entity.OnDelete.InvokeException;
                    e = !(e.InnerException == null) ? (e.InnerException) : (e);
                    string msg = e.InnerException == null ? e.Message : e.InnerException.Message;
                    throw new UserReadableFailureException(string.Format("User OnDelete Callback Error:{0}", msg), e);
                }
            }

            DataReference Tracker = GetComponentUpstreamTrackerQuery.InvokeAndWait(this.Container);
            Dictionary<DataReference, Guid> Connections;
            using (context.ContainerReadLock(Tracker.Container))
            {
                Connections = (Dictionary<DataReference, Guid>)context.Project.GetProperty(Tracker, "Connections");
            }

            foreach (KeyValuePair<DataReference, Guid> kvp in Connections)
            {
                ArgumentDictionary argDictionary = new ArgumentDictionary();
                argDictionary.Add("ConnectionKey", kvp.Value);
                context.InvokeMethodAndWait(kvp.Key, "ReleaseDataConnection", argDictionary);
            }

            foreach (DataReference p in GetAllParametersForContainerQuery.InvokeAndWait(Container))
            {
                foreach (KeyValuePair<DataReference, System.Collections.Generic.List<string>> kvp in GetParameterizedEntityPropertiesQuery.InvokeAndWait(p, Container))
                {
                    foreach (string propName in kvp.Value)
                    {
                        DisassociateParameterCommand.InvokeAndWait(p, kvp.Key, propName);
                    }
                }
                DeleteParameterCommand.InvokeAndWait(p);
            }

            entity.Extension.SetUsedFor(Container.Name, false);
            entity.OnRemove();
            entity.UnbindWithApplication();
            entity.Extension.SimulationDataManager.RemoveObject(entity);
        }

        /// <summary>
        /// Create new DeleteComponent Command
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        /// <returns>Returns the result of the asynchronous invocation.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Create new DeleteComponent Command
        ///  and wait fo finish.
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            InvokeConfiguration ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            context.InvokeAsync(ic, command).Wait();
        }

        /// <summary>
        /// Create new DeleteComponent Command
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        /// <returns>Returns the result of the asynchronous invocation.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Create new DeleteComponent Command
        ///  and wait fo finish.
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            InvokeConfiguration ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            ic.ProgressMonitor = progressMonitor;
            context.InvokeAsync(ic, command).Wait();
        }

        /// <summary>
        /// Create new DeleteComponent Command
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        /// <returns>Returns the result of the asynchronous invocation.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Create new DeleteComponent Command
        ///  and wait fo finish.
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Create new DeleteComponent Command
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        /// <returns>Returns the result of the asynchronous invocation.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Create new DeleteComponent Command
        ///  and wait fo finish.
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            InvokeConfiguration ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(ic, command).Wait();
        }

        /// <summary>
        /// Create new DeleteComponent Command
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        /// <returns>Returns the result of the asynchronous invocation.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Create new DeleteComponent Command
        ///  and wait fo finish.
        /// </summary>
        /// <param name="Container">The name of the container.</param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteComponentCommand Create()
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            return command;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteComponentCommand Create(DataContainerReference Container)
        {
            DeleteComponentCommand command = new DeleteComponentCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteComponentCommand SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This command handles the deletion of the component and disassociates/deletes any parameters associated with\r\n this component.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The name of the container.";
            }
            return null;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
