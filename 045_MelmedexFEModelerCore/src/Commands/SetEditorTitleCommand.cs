using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Melmedex.FEModeler.Core.Commands
{
    /// -------------------------------------------------------------------------
    /// -------------------------------------------------------------------------
    /// <summary>
    /// This commande will set a new title for the opened Editor (if it is opened)
    /// </summary>
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.FEModeler.Core.Addin:FEMSetup" ,"SetEditorTitle")] 
    [SessionCommand("SetEditorTitle", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class SetEditorTitleCommand : Melmedex.FEModeler.Core.Commands.FEMCommand
    {
        [ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [ParameterAttribute()]
        public string Title;

        [ParameterAttribute()]
        public string Coordinate;


        /// <summary>
        /// This command will set a new title for the Editor's window based on the current location and name in the Project Schematic.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            CheckForEditorBusyness(context, this.Container);
 
            bool editorIsRunning = false;
            var connection = Addin.GetFEMEditorConnection(context, this.Container);
            if (connection != null)
            {
                editorIsRunning = connection.IsRunning;
            }


            if (!editorIsRunning)
                return;
            
            connection.CallEditorMember("EditorTitle", new object[] { this.Title });
            connection.CallEditorMember("CellCoordinate", new object[] { this.Coordinate });

        }
        
        public override void ValidateArguments (IFullContext context)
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
    public partial class SetEditorTitleCommand   // command body
    {
        /// <summary>
        /// Command static invoke helpers
        /// </summary>

        // With explicit IProtectedContext
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);

            return context.InvokeAsync(cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);
			
			var config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;

            context.InvokeAsync(config, cmd).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);

            return context.InvokeAsync(progressMonitor, cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);
			
			var config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;

            context.InvokeAsync(config, cmd).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);

            return context.InvokeAsync(invokeConfiguration, cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);
			
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

        // With ICommandContext
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);

            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);
			
			var config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(config, cmd).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);
			
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }

    }

    /// <summary>
    /// Easy fluent command execrption and creation
    /// </summary> 
    public partial class SetEditorTitleCommand   // command body
    {

        /// <summary>
        /// Command static creation helpers - will be used by Journal and replay
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetEditorTitleCommand Create()
        {
            return new SetEditorTitleCommand();
        }

        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetEditorTitleCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleCommand cmd = new SetEditorTitleCommand();
            cmd.SetContainer(Container);
            cmd.SetTitle(Title);
            cmd.SetCoordinate(Coordinate);
            return cmd;
        }


        /// <summary>
        /// Command execute options
        /// </summary> 

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public SetEditorTitleCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container; 
            _arguments_.Add("Container"); return this; 
        }


        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public SetEditorTitleCommand SetTitle(string new_Title)
        {
            Title = new_Title; 
            _arguments_.Add("Title"); return this; 
        }


        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public SetEditorTitleCommand SetCoordinate(string new_Coordinate)
        {
            Coordinate = new_Coordinate; 
            _arguments_.Add("Coordinate"); return this; 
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
    // Command description generated from analyzing ExecuteCommand()
    // <summary>
    // This command will set a new title for the Editor's window based on the current location and name in the Project Schematic.
    // </summary>
    public partial class SetEditorTitleCommand   // command body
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
 This command will set a new title for the Editor's window based on the current location and name in the Project Schematic.
 </summary>";
            else 
            if (paramName == "Container")
                return "The system's container object of the item that is being saved";
            else if (paramName == "Title")
                return "The new title for the Editor";
            else if (paramName == "Coordinate")
                return "The new coordinate of the Component on which the Editor refers to";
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
