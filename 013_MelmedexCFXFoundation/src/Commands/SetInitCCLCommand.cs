namespace Melmedex.CFX.Foundation.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Melmedex.CFX.Foundation.Data;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    
    
    /// <summary>Sets the Session Commands for the given Editor using CCL Syntax.</summary>
    [Melmedex.Core.Commands.CommandAttribute("SetInitCCL", Namespace="CFX", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Normal)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "SetInitCCL")]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "SetInitCCL")]
    public class SetInitCCLCommand : ICommand
    {
        /// <summary>Data Container for the editor</summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public DataContainerReference Container;
        
        /// <summary>Parameter specifying whether or not a particular parameter has been processed by argument list parsing</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        /// <summary>Parameter specifying valid ccl commands to apply</summary>
        [Melmedex.Core.Commands.ParameterAttribute()]
        public string Command;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            CUESourceDataObject cueDO = null;
            IEnumerable<DataReference> drs;
            using (IDisposable l = context.ContainerWriteLock(Container))
            {
                drs = context.Project.GetAllDataReferences(Container);
                foreach (DataReference dr in drs)
                {
                    if (context.Project.Implements<CUESourceDataObject>(dr))
                    {
                        cueDO = context.Project.Bind<CUESourceDataObject>(dr);
                        break;
                    }
                }

                cueDO.UseInitCCL = true;
                cueDO.InitCCL = Command;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return context.InvokeAsync(command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return context.InvokeAsync(progressMonitor, command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetInitCCLCommand Create()
        {
            return new SetInitCCLCommand();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetInitCCLCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Command)
        {
            SetInitCCLCommand command = new SetInitCCLCommand();
            command.SetContainer(Container);
            command.SetCommand(Command);
            return command;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public SetInitCCLCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public SetInitCCLCommand SetCommand(string new_Command)
        {
            this.Command = new_Command;
            this._arguments_.Add("Command");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName.Length == 0))
            {
                return @"<summary>
 <para>
 Sets the initialisation commands for this component using CFX Command Language (CCL) syntax.
 On setting the commands they may be applied to the editor in question using ApplyInitCCLCommand. 
 </para>
 <para>
 The instructions must be CFX Command Language session commands that are valid for the editor in question.
 </para>
 </summary>";
            }
            if ((paramName == "Container"))
            {
                return "Data Container for the editor";
            }
            if ((paramName == "Command"))
            {
                return "Valid CFX Command Language (CCL) commands";
            }
            return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
    
    /// <summary>Get all incoming data from the source data and update it to the appropriate container to prepare for Solve.</summary>
    [Melmedex.Core.Commands.CommandAttribute("UpdateDataSources", Namespace="CFX", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.API)]
    public class UpdateDataSourcesCommand : ICommand
    {
        /// <summary>The data container whose source data is updated.</summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public DataContainerReference Container;
        
        /// <summary>
        ///      The Source Container Dictionary where the key is the source data container and the 
        ///      value is the design variables of the source application.
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers;
        
        /// <summary>Parameter specifying whether or not a particular parameter has been processed by argument list parsing</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            SourceDataObject sourceCont;
            IEnumerable<DataReference> drs;
            using (IDisposable _lock1 = context.ContainerReadLock(Container))
            {
                var currentProject = context.Project;
                drs = currentProject.GetAllDataReferences(Container);
                sourceCont = null;
                foreach (DataReference dr in drs)
                {
                    if (currentProject.Implements<SourceDataObject>(dr))
                    {
                        sourceCont = currentProject.Bind<SourceDataObject>(dr);
                        break;
                    }
                }
            }
            
            sourceCont.SetDataSources(context, this.SourceContainers);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(progressMonitor, command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateDataSourcesCommand Create()
        {
            return new UpdateDataSourcesCommand();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateDataSourcesCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            UpdateDataSourcesCommand command = new UpdateDataSourcesCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return command;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateDataSourcesCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateDataSourcesCommand SetSourceContainers(Melmedex.ProjectSchematic.SourceContainerDictionary new_SourceContainers)
        {
            this.SourceContainers = new_SourceContainers;
            this._arguments_.Add("SourceContainers");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName.Length == 0))
            {
                return @"<summary>
 This is the callback function called when the upstream dependencies change
 for a Physics cell.
 </summary>";
            }
            return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
