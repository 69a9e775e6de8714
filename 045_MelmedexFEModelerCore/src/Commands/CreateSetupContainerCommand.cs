using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.FEModeler.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.FEModeler.Core.Commands
{	
	/// <summary>
    /// This commands creates a FE Model container and adds all necessary entities in it.
    /// </summary>
    [Command("CreateSetupContainer", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class CreateSetupContainerCommand : FEMCommand
    {  
		/// <summary>
        /// The name of the container to be created
        /// </summary>
        [Parameter]
        public string Name;

		/// <summary>
        /// The reference of the container that has been created
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

		
        public override void ExecuteCommand(IFullContext context)
        {   

			DataObjectContainer dataObjContainer = Addin.CreateDataContainer("Melmedex.FEModeler.Core.Addin:FEMSetup");
			//Add Internalmodel data object
			new InternalModelObject("InternalModel", dataObjContainer);
			// Add MODEL DO 
			new ModelObject("Model", dataObjContainer);
			// Add Setup DO 
			new SetupObject("FEMSetupDataObject", dataObjContainer);
			// Add Mesh DO  
			new MeshObject("FEMMeshDataObject", dataObjContainer);
			// Add Geometry DO 
			new GeometryObject("FEMGeometryDataObject", dataObjContainer);
			//Add Upstream Connections DO
			new UpstreamConnectionsObject("UpstreamConnections", dataObjContainer); 
			//Add Downstream Connections DO
			new DownstreamConnectionsObject("DownstreamConnections", dataObjContainer);
			//Add Parameters DO
			new ParameterHandlerObject("Paremeters", dataObjContainer);

			//Add the container in the project
			DataContainerReference container = context.Project.AddContainer(dataObjContainer, Name, Internal.szMagicKey);
			//Assign the output
			Output.SetIfNotNull<DataContainerReference>(CreatedContainer, container);
        }

        public override void ValidateArguments(IFullContext context)
        {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            return context.InvokeAsync(cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            return context.InvokeAsync(progressMonitor, cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
            var wfInvokeConfiguration = invokeConfiguration.Clone();
            wfInvokeConfiguration.WillBeWaitedFor = true;
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            context.InvokeAsync(wfInvokeConfiguration, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var cmd = new CreateSetupContainerCommand();
            var wfInvokeConfiguration = invokeConfiguration.Clone();
            wfInvokeConfiguration.WillBeWaitedFor = true;
                    cmd.SetName(Name); 
                    cmd.SetCreatedContainer(CreatedContainer); 
            CurrentContext.AsCommandContext.InvokeAsync(wfInvokeConfiguration, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateSetupContainerCommand Create ()
        {
            return new CreateSetupContainerCommand();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateSetupContainerCommand Create (string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
			var com = new CreateSetupContainerCommand();
            com.SetName(Name);
                    com.SetCreatedContainer(CreatedContainer); 
			return com;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateSetupContainerCommand SetName (string new_Name)
        {
            this.Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateSetupContainerCommand SetCreatedContainer (Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> new_CreatedContainer)
        {
            this.CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait (Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait (Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }  } 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_ (string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This commands creates a FE Model container and adds all necessary entities in it.\r\n </summary>";
            }
            if (paramName == "Name")
            {
                return "The name of the container to be created";
            }
            if (paramName == "CreatedContainer")
            {
                return "The reference of the container that has been created";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new System.Collections.Generic.List<string>(); } return _argumentsList_; } }
    }
}
