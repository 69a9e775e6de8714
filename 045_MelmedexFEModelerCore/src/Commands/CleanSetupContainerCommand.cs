using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.FEModeler.Core.DataModel;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// This callback cleans the FE Modeler container which reference is passed in parameter.
    /// </summary>
    [Command("CleanSetupContainer", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Clean")]
    public class CleanSetupContainerCommand : FEMCommand
    {
        /// <summary>
        /// The container to be cleaned.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;



        public override void ExecuteCommand(IFullContext context)
        {		
			CheckForEditorBusyness(context, Container);
            
			//Backup files before Clean
			Addin.BackupFiles(context, Container);

			System.Collections.Generic.IEnumerable<Melmedex.Core.DataModel.DataReference> listFEMDataObjects = Addin.GetFEMDataObjects(context, Container);
            IFEMDataObject femDataObject = null;
            foreach (Melmedex.Core.DataModel.DataReference femDataObjectdRef in listFEMDataObjects)
            {
                femDataObject = null;
                //Read lock on container
                using (context.ContainerReadLock(Container))
                {
                    femDataObject = context.Project.TryBind<IFEMDataObject>(femDataObjectdRef);
                }
                if (femDataObject != null)
                {
                    femDataObject.Clean(context);
                }
            }

            //Write lock on container
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }

        }
		
        public override void ValidateArguments(IFullContext context)
        {
			string containerType = context.Project.GetContainerType(Container);
			if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
			{
				throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type.", new object[0]));
			}
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            return context.InvokeAsync(cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            return context.InvokeAsync(progressMonitor, cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
            var wfInvokeConfiguration = invokeConfiguration.Clone();
            wfInvokeConfiguration.WillBeWaitedFor = true;
                    cmd.SetContainer(Container); 
            context.InvokeAsync(wfInvokeConfiguration, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
                    cmd.SetContainer(Container); 
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new CleanSetupContainerCommand();
            var wfInvokeConfiguration = invokeConfiguration.Clone();
            wfInvokeConfiguration.WillBeWaitedFor = true;
                    cmd.SetContainer(Container); 
            CurrentContext.AsCommandContext.InvokeAsync(wfInvokeConfiguration, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanSetupContainerCommand Create ()
        {
            return new CleanSetupContainerCommand();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanSetupContainerCommand Create (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
			var com = new CleanSetupContainerCommand();
            com.SetContainer(Container);
			return com;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CleanSetupContainerCommand SetContainer (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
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
                return "<summary>\r\n This callback cleans the FE Modeler container which reference is passed in parameter.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The container to be cleaned.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new System.Collections.Generic.List<string>(); } return _argumentsList_; } }
    }
}
