using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;



namespace Melmedex.FEModeler.Core.Commands
{
    /// -------------------------------------------------------------------------
    /// -------------------------------------------------------------------------
    /// <summary>
    ///   <para>
    /// This command will impor the more recent input meshes to the FE Editor, depending on the context :
    ///   - If the Editor is not opened, we open one, import the inpu meshes, save the temporary database and close the editor
    ///   - If the Editor is already running, we discard the current model and import the new input meshes
    ///   - If the Editor is running but busy, we throw the ApplicationBusyException exception
    /// </para>
    /// <b>Command Name:</b> FEModeler.RefreshInput    
    /// </summary>
    [CommandAttribute("RefreshInput", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class RefreshInputCommand : Melmedex.FEModeler.Core.Commands.FEMCommand
    {


        [ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;


        [ParameterAttribute(Default = true, IsOptional = true)]
        public bool Interactive;


        [ParameterAttribute(Default = false, IsOptional = true)]
        public bool LeaveEditorOpened;


        // Command description generated from analyzing ExecuteCommand()
        // <summary>
        // This command will impor the more recent input meshes to the FE Editor, depending on the context :
        // - If the Editor is not opened, we open one, import the inpu meshes, save the temporary database and close the editor
        // - If the Editor is already running, we discard the current model and import the new input meshes
        // - If the Editor is running but busy, we throw the ApplicationBusyException exception
        // </summary>
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            Output<bool> editorIsRunning = new Output<bool>();
            Output<bool> editorIsBusy = new Output<bool>();
            Melmedex.FEModeler.Core.Queries.EditorStatusInvoker.InvokeAndWait(context, this.Container, editorIsRunning, editorIsBusy, null);
            if (editorIsRunning.Get() && editorIsBusy.Get())
            {
                throw new Melmedex.Core.Commands.ApplicationBusyException(Melmedex.Core.Locale.Message.Format("The FEModeler editor is busy and cannot respond."));
            }
            if (!editorIsRunning.Get())
            {
                EditInvoker.InvokeAndWait(context, this.Container, this.Interactive);
                if (!LeaveEditorOpened)
                {
                    ExitInvoker.InvokeAndWait(context, this.Container, ExitCommand.ExitOptions.SaveAndExit);
                }
            }
            else 
            {
                CheckForEditorReadOnlyMode(context, this.Container, Melmedex.Core.Locale.Message.Format("The FE Modeler Editor could not be refreshed"));

                BringEditorToFrontInvoker.InvokeAndWait(context, this.Container);
                
                ImportCommand.InvokeAndWait(context, this.Container);
            }
            
        }


        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            string DatacontainerType = context.Project.GetContainerType(this.Container);
            if (!DatacontainerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }




    }


    /// <summary>
    /// Easy efficient server side command invocation
    /// </summary>

    /// For easy usage of the command:
    public partial class RefreshInputCommand   // command body
    {

        /// <summary>
        /// Command static invoke helpers
        /// </summary>

        // With explicit IProtectedContext
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);

            return context.InvokeAsync(cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);
			
			var config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;

            context.InvokeAsync(config, cmd).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);

            return context.InvokeAsync(progressMonitor, cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);
			
			var config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;

            context.InvokeAsync(config, cmd).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);

            return context.InvokeAsync(invokeConfiguration, cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);
			
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

        // With ICommandContext
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);

            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);
			
			var config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(config, cmd).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);
			
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

    }


    /// <summary>
    /// Easy fluent command execrption and creation
    /// </summary>

    /// For easy usage of the command:
    public partial class RefreshInputCommand   // command body
    {
        /// <summary>
        /// Command static creation helpers - will be used by Journal and replay
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshInputCommand Create()
        {
            return new RefreshInputCommand();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshInputCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            return cmd;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshInputCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool LeaveEditorOpened)
        {
            RefreshInputCommand cmd = new RefreshInputCommand();
            cmd.SetContainer(Container);
            cmd.SetInteractive(Interactive);
            cmd.SetLeaveEditorOpened(LeaveEditorOpened);
            return cmd;
        }

        /// <summary>
        /// Command execute options
        /// </summary> 

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshInputCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshInputCommand SetInteractive(bool new_Interactive)
        {
            Interactive = new_Interactive;
            _arguments_.Add("Interactive");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshInputCommand SetLeaveEditorOpened(bool new_LeaveEditorOpened)
        {
            LeaveEditorOpened = new_LeaveEditorOpened;
            _arguments_.Add("LeaveEditorOpened");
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
    }


    /// <summary>
    /// Used for journaling and serialization support
    /// </summary>

    public partial class RefreshInputCommand   // command body
    {
        /// <summary>
        /// Argument list utilization only for journaling, derived classes will have an implementation for their arguments
        /// </summary>
        /// <remarks>
        /// This should not in general be used, its only needed for special case journaling
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new System.Collections.Generic.List<string>(value); } }

        /// <summary>
        /// Parameter documentation for this command, used pimarily by journaling
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName == "") return @"<summary>
 This command will impor the more recent input meshes to the FE Editor, depending on the context :
 - If the Editor is not opened, we open one, import the inpu meshes, save the temporary database and close the editor
 - If the Editor is already running, we discard the current model and import the new input meshes
 - If the Editor is running but busy, we throw the ApplicationBusyException exception
 </summary>";
            else 
            if (paramName == "Container")
                return "Container where to refresh the new input data";
            else if (paramName == "Interactive")
                return "An optional boolean (True by default) which indicates if the Editor must be launched in Interactive mode \r\n (with a GUI so that the User can interact with it). If False, the Editor is run in Batch mode.";
            else if (paramName == "LeaveEditorOpened")
                return "Set this parameter to true if the Editor has to be left opened after the command execution";
            else
                return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ { get { if (_argumentsList_ == null) _argumentsList_ = new System.Collections.Generic.List<string>(); return _argumentsList_; } }

    }
}
