namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.ProgressMonitoring;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using Melmedex.Utilities;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;

    /// <summary>
    /// Resets the specified Container. This command is called when the Reset GUI operation is issued by the User, for instance.
    /// </summary>
    [DataContainerMethodForJournalingAttribute("Melmedex.FEModeler.Core.Addin:FEMSetup", "Reset")]
    [Command("ResetSetupContainer", Namespace="FEModeler", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class ResetSetupContainerCommand : Melmedex.FEModeler.Core.Commands.FEMCommand
    {
        #region [ -------------------- Parameters -------------------- ]

        /// <summary>
        /// The container to be resetted.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The container to be resetted.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetSetupContainerCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add(nameof(Container));
            return this;
        }

        #endregion


        #region [ ---------------------- Members ---------------------- ]

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        #endregion


        #region [ ------------- Constructors / Destructors ------------ ]

        #endregion


        #region [ ----------------- Public Operations ----------------- ]

        // Overriding the abstract class executability
        /// <inheritdoc cref="ICommandBase.ExecuteCommand(IFullContext)" />
        public override void ExecuteCommand(IFullContext context)
        {
            // Execute the command to remove the setups under the container we want to reset
            CleanSetupContainerCommand.InvokeAndWait((IProtectedContext)context, Container);
            
            // Exit the setup without saving
            ExitInvoker.InvokeAndWait((IProtectedContext)context, Container, Melmedex.FEModeler.Core.Commands.ExitCommand.ExitOptions.ExitWithoutSaving);
            
            // Get all data references in the Container
            List<DataReference> datareferences = new List<DataReference>(Melmedex.FEModeler.Core.Addin.GetFEMDataObjects(context, this.Container));
            
            // Reset all data objects
            foreach (DataReference fEMDataObjectReference in datareferences)
            {
                Melmedex.FEModeler.Core.DataModel.IFEMDataObject femDataObject = null;
                using (context.ContainerReadLock(this.Container))
                {
                    femDataObject = context.Project.TryBind<Melmedex.FEModeler.Core.DataModel.IFEMDataObject>(fEMDataObjectReference);
                }
                if (femDataObject != null)
                {
                    femDataObject.Reset(context);
                }
            }
            
            // Clear transferrables objects
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer objectContainer = context.Project.GetContainerObject(Container, Internal.szMagicKey) as Melmedex.Core.DataModel.DataObjects.DataObjectContainer;
            using (context.ContainerWriteLock(this.Container))
            {
                objectContainer.DeleteDataObjectsByType("FEMUserInputMesh");
            }
            
             // Flag Outputs
            using(context.ContainerWriteLock(this.Container))
            {
                context.Project.SignalOutputsReset(this.Container);
            }
            
        }

        // Overriding the abstract class executability
        /// <inheritdoc cref="ICommandBase.ValidateArguments(IFullContext)" />
        public override void ValidateArguments(IFullContext context)
        {
            IProject project = context.Project;

            string containerType = project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion


        #region Static methods to invoke the command

        #region Command.InvokeAsync(IProtectedContext, DataContainerReference)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #region Command.InvokeAsync(IProtectedContext, IProgressMonitor, DataContainerReference)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #region Command.InvokeAsync(IProtectedContext, InvokeConfiguration, DataContainerReference)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        #endregion

        #region Command.InvokeAsync(DataContainerReference)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #region Command.InvokeAsync(InvokeConfiguration, DataContainerReference)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #endregion

        #region Static method to create the command

        #region Command.Create()

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetSetupContainerCommand Create()
        {
            return new ResetSetupContainerCommand();
        }
        #endregion

        #region Command.Create( DataContainerReference Container )

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetSetupContainerCommand Create(DataContainerReference Container)
        {
            ResetSetupContainerCommand command = new ResetSetupContainerCommand();
            
            command.SetContainer( Container );
            
            return command;
        }
        #endregion

        #endregion

        #region Command methods wrapper

        #region Command.InvokeAndWait(IProtectedContext)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        #endregion

        #region Command.InvokeAsync(IProtectedContext)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        #endregion

        #region Command.InvokeAndWait(IProgressMonitor, IProtectedContext)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        #endregion

        #region Command.InvokeAsync(IProgressMonitor, IProtectedContext)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion

        #endregion

        #region Stores arguments

        
        /// <summary>
        /// Return/set the list of arguments passed to this object. Note that it doesn't include parameters that are arguments which handle in the backend.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        #endregion

        #region Documentation
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Resets the specified Container. This command is called when the Reset GUI operation is issued by the User, for instance.\r\n </summary>";
            }
            else if (paramName == "Container")
            {
                return "The container to be resetted.";
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
