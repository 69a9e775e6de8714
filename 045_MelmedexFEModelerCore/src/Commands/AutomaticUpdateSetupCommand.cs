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
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    /// <summary>
    /// Automatically try to update the state of the container passed in parameter so that it displays an "up-to-date" state.
    /// </summary>
    [Command("AutomaticUpdateSetup", Namespace="FEModeler", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class AutomaticUpdateSetupCommand : Melmedex.FEModeler.Core.Commands.FEMCommand
    {
        #region [ -------------------- Parameters -------------------- ]

        /// <summary>
        /// The containe rwhich state must be updated.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Returns true if the container could be flagged with the "up-to-date" state, false otheriwse.
        /// </summary>
        [Parameter( IsOptional=true )]
        public Output<bool> OutputsGenerated;

        /// <summary>
        /// The containe rwhich state must be updated.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AutomaticUpdateSetupCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add(nameof(Container));
            return this;
        }

        /// <summary>
        /// Returns true if the container could be flagged with the "up-to-date" state, false otheriwse.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AutomaticUpdateSetupCommand SetOutputsGenerated(Output<bool> new_OutputsGenerated)
        {
            OutputsGenerated = new_OutputsGenerated;
            _arguments_.Add(nameof(OutputsGenerated));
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
            IProject project = context.Project;
            
            // Get the internal model
            DataReference internalModelRef = Melmedex.FEModeler.Core.Addin.GetFEMInternalModel(context, this.Container);
            // Get the parameters status
            bool hasChangedMaster = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<bool>(context, internalModelRef, "NeedsUpdate");
            Melmedex.FEModeler.Core.DataModel.ParameterHandlerObject handler = Melmedex.FEModeler.Core.Addin.GetFEMParameterHandlerObj(context, this.Container);
            bool hasSameValues = handler.AreParameterValuesSynchronized(context, this.Container);

            // Get the downstream connections
            Melmedex.FEModeler.Core.DataModel.DownstreamConnectionsObject downstreamConnectionObj = Melmedex.FEModeler.Core.Addin.GetDownstreamConnections(context, this.Container);
            List<string> connectionTypes = downstreamConnectionObj.GetTypes();

            // Analysis Check
            if (connectionTypes.Count == 0 && !hasChangedMaster)
            {
                 if(hasSameValues)
                 {
                      // Flag Outputs (the model is up-to-date and valid, there are no further change to the setup)
                        using (context.ContainerWriteLock(Container))
                        {
                            project.SignalOutputsGenerated(Container);
                        }
                        Output.SetIfNotNull(OutputsGenerated, true);
                       return;
                 }
            }
            Output.SetIfNotNull(OutputsGenerated, false);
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

        #region Command.InvokeAsync(IProtectedContext, DataContainerReference, Output<bool>)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, Output<bool> OutputsGenerated = null)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #region Command.InvokeAsync(IProtectedContext, IProgressMonitor, DataContainerReference, Output<bool>)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #region Command.InvokeAsync(IProtectedContext, InvokeConfiguration, DataContainerReference, Output<bool>)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        #endregion

        #region Command.InvokeAsync(DataContainerReference, Output<bool>)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #region Command.InvokeAsync(InvokeConfiguration, DataContainerReference, Output<bool>)

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }
        #endregion

        #endregion

        #region Static method to create the command

        #region Command.Create()

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AutomaticUpdateSetupCommand Create()
        {
            return new AutomaticUpdateSetupCommand();
        }
        #endregion

        #region Command.Create( DataContainerReference Container )

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AutomaticUpdateSetupCommand Create(DataContainerReference Container)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            
            return command;
        }
        #endregion

        #region Command.Create( DataContainerReference Container, Output<bool> OutputsGenerated )

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AutomaticUpdateSetupCommand Create(DataContainerReference Container, Output<bool> OutputsGenerated)
        {
            AutomaticUpdateSetupCommand command = new AutomaticUpdateSetupCommand();
            
            command.SetContainer( Container );
            command.SetOutputsGenerated( OutputsGenerated );
            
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
                return "<summary>\r\n Automatically try to update the state of the container passed in parameter so that it displays an \"up-to-date\" state.\r\n </summary>";
            }
            else if (paramName == "Container")
            {
                return "The containe rwhich state must be updated.";
            }
            else if (paramName == "OutputsGenerated")
            {
                return "Returns true if the container could be flagged with the \"up-to-date\" state, false otheriwse.";
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
