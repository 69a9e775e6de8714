/*
 * Defines the Meshing "UnregisterFile" command. It releases the geometry and mesh file references
 * held by a simulation model container. Callers build the command through the static Create,
 * InvokeAsync or InvokeAndWait overloads. Each of these calls SetContainer, which stores the
 * container and records "Container" as a specified argument. The command is then handed to a
 * context's InvokeAsync. ValidateArguments rejects any container whose type is not the Meshing
 * SimulationModel type. ExecuteCommand then unregisters each file that is still referenced and
 * clears the matching property. The remaining members only track arguments and supply parameter
 * documentation.
 */
#pragma warning disable 1591
namespace Melmedex.Meshing.Core.Commands
{
    #region UnregisterFile
    ///  Releases the reference from the Meshing Applet to the generated data files
    [global::Melmedex.Core.Commands.Command("UnregisterFile",
                                         Namespace = "Meshing",
                                         Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "UnregisterFile")]
    public class UnregisterFile : global::Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// The system's container object
        [Melmedex.Core.Commands.Parameter]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        #region Argument handling helpers
        /// <summary>
        /// Public flag that nothing in this class reads or writes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        /// <summary>
        /// Stays null until _arguments_ or the _SpecifiedArguments_ setter first touches it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _argumentsList_;
        /// Gets or sets the arguments that was specified (i.e. did not just use the default) during create.
        /// The arguments that was specified.
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            // Returns null if no argument has been recorded and the setter was never used.
            get
            {
                return this._argumentsList_;
            }
            // Copies the given sequence into a new List. A null value throws ArgumentNullException
            // from the List constructor.
            set
            {
                this._argumentsList_ = new global::System.Collections.Generic.List<string>(value);
            }
        }
        /// Provides parameter documentation.
        /// Name of the parameter.
        /// Requested documentation
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // An empty name returns the command summary. "Container" returns that parameter's
            // text, and any other name returns null. A null paramName throws
            // NullReferenceException when its Length is read.
            if ((paramName.Length == 0))
            {
                return "<summary>\r\n Releases the reference from the Meshing Applet to the generated data files\r\n </summary>";
            }
            if ((paramName == "Container"))
            {
                return "The system\'s container object";
            }
            return null;
        }
        /// Gets the arguments list, creating it if necessary.
        /// The arguments list.
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            // Creates the list lazily. SetContainer can then add to it even when
            // _SpecifiedArguments_ was never set.
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new global::System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
        #endregion
        /// Releases the reference from the Meshing Applet to the generated data files
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            // The container is resolved to its "MechanicalModel" entity, and both file properties
            // are read from that entity.
            var helper = new global::Melmedex.Meshing.Core.Commands.DataSourceHelper(context);
            var simulationModelContainer = helper.GetEntity(this.Container, "MechanicalModel");
            var geometry = global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<global::Melmedex.Core.DataModel.DataReference>(context, simulationModelContainer, "File");
            // Unregistering comes before the property is cleared, so the command still receives
            // the live reference. A null property is skipped. Running the command again on an
            // already released model therefore does nothing for that file.
            if (geometry != null)
            {
                // The call blocks until the unregister finishes, so the mesh step below starts
                // only after the geometry step completes.
                global::Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, geometry, true, true);
                global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<global::Melmedex.Core.DataModel.DataReference>(context, simulationModelContainer, "File", null);
            }
            var mesh = global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<global::Melmedex.Core.DataModel.DataReference>(context, simulationModelContainer, "MeshFile");
            // The mesh is handled independently of the geometry. A model with only a mesh, or only
            // a geometry, releases just that one file.
            if (mesh != null)
            {
                global::Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, mesh, true, true);
                global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<global::Melmedex.Core.DataModel.DataReference>(context, simulationModelContainer, "MeshFile", null);
            }
        }
        /// <summary>
        /// Compares the container's type string exactly. For example, a container of type
        /// "Melmedex.Simulation.Core.Addin:SimulationModel" fails this check and raises
        /// InvalidOperationException.
        /// </summary>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            var projectSchematicContainerType = context.Project.GetContainerType(this.Container);
            if (!projectSchematicContainerType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                throw new global::System.InvalidOperationException((global::Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type.")));
            }
        }
        // Factory methods
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // Returns the async result without waiting, so the caller decides when to block.
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            return context.InvokeAsync(commandObj);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            // A fresh configuration with WillBeWaitedFor set tells the invoker the caller will
            // block. Wait() then holds this thread until the command completes.
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, commandObj).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, commandObj);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // Same as the plain wait, with the caller's progress monitor attached to the
            // configuration.
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, commandObj).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, commandObj);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            // WillBeWaitedFor is set on the object returned by Clone, not on the
            // invokeConfiguration argument passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, commandObj).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            // The overloads without a context argument run against
            // CurrentContext.AsCommandContext.
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(commandObj);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, commandObj).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandObj);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var commandObj = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            commandObj.SetContainer(Container);
            // This is the same clone-then-flag step as the overload that takes a context, here run
            // on the current context.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandObj).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Meshing.Core.Commands.UnregisterFile Create()
        {
            return new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Meshing.Core.Commands.UnregisterFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var retVal = new global::Melmedex.Meshing.Core.Commands.UnregisterFile();
            retVal.SetContainer(Container);
            return retVal;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Meshing.Core.Commands.UnregisterFile SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            // Each call appends "Container" again. Calling this twice records the name twice in
            // _SpecifiedArguments_.
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
    }
    #endregion
}
#pragma warning restore 1591
