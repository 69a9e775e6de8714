using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Coupling Template command for updating solution from the background.
    /// </summary>
    [CommandAttribute("UpdateSolution", Namespace= "MultiphysicsCoupling", Exposure= ExposureLevel.System)]
    public class UpdateSolution : CommandHelper
    {
        /// <summary>
        /// The container the command will operate on.
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference Container;
        
        [ParameterAttribute(IsOptional = true, Default=null)]
        public UpdateOptions UpdateOptions;
        
        [ParameterAttribute(IsOptional = true, IsReturnValue = true)]
        public Output<UpdateState> UpdateState;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Boolean _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_;
        
        public override void ExecuteCommand(IFullContext context)
        {
            var component = (Melmedex.MultiphysicsCoupling.Core.Core.CouplingSolutionComponent)Melmedex.MultiphysicsCoupling.Core.Core.CouplingComponentsFactory.Instance.GetComponent(this.Container);
            // check to see if environment variable has been set to 1
            string backgroundExportEnvVar = Environment.GetEnvironmentVariable("WB_SYSTEMCOUPLING_BACKGROUND_SOLVE", EnvironmentVariableTarget.User);
            if (!String.IsNullOrEmpty(backgroundExportEnvVar) && int.Parse(backgroundExportEnvVar, System.Globalization.CultureInfo.InvariantCulture) == 1)
            {
                IFullContext callbackContext = context.CreateCallbackContext();
                using( ((IProtectedContext)callbackContext).DisableRecording())
                {
                    //fire and forget
                    component.CommandResult = UpdateSolutionAsync.InvokeAsync(callbackContext, ((IQueryContext)context).ProgressMonitor, this.Container, this.UpdateOptions);
                }

                var backgroundTask = Melmedex.Utilities.ListOperations.First(Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, "SolutionConnectionsDataObject"));
                UpdateState updateState = new UpdateState{State=Melmedex.ProjectSchematic.UpdateState.StateCode.RunningInBackground, BackgroundTask = backgroundTask};
                Output.SetIfNotNull(this.UpdateState, updateState);
            }
            else
            {
                UpdateSolutionAsync.InvokeAndWait(context, ((IQueryContext)context).ProgressMonitor, Container, UpdateOptions);
                Output.SetIfNotNull(this.UpdateState, new UpdateState{State=Melmedex.ProjectSchematic.UpdateState.StateCode.Succeeded});
            }
        }
        
        public override void ValidateArguments(IFullContext context)
        {
            if( this.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
        }

        #region Generated Functions
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<UpdateState> InvokeAsync( IProtectedContext context, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            context.InvokeAsync(command);
            return UpdateState;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateState InvokeAndWait( IProtectedContext context, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return UpdateState.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<UpdateState> InvokeAsync( IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            context.InvokeAsync(progressMonitor, command);
            return UpdateState;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateState InvokeAndWait( IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return UpdateState.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<UpdateState> InvokeAsync( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            context.InvokeAsync(invokeConfiguration, command);
            return UpdateState;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateState InvokeAndWait( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return UpdateState.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<UpdateState> InvokeAsync( DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return UpdateState;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateState InvokeAndWait( DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return UpdateState.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<UpdateState> InvokeAsync( InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return UpdateState;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateState InvokeAndWait( InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return UpdateState.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSolution Create()
        {
            return new UpdateSolution();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSolution Create( DataContainerReference Container)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSolution Create( DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            var command = new UpdateSolution();
            command.SetContainer(Container);
            command.SetUpdateOptions(UpdateOptions);
            var UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(UpdateState);
            return command;
        } 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateSolution SetContainer( DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateSolution SetUpdateOptions( UpdateOptions new_UpdateOptions)
        {
            this.UpdateOptions = new_UpdateOptions;
            this._arguments_.Add("UpdateOptions");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateSolution SetUpdateState( Output<UpdateState> new_UpdateState)
        {
            this.UpdateState = new_UpdateState;
            this._arguments_.Add("UpdateState");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateState InvokeAndWait( IProtectedContext context)
        {
            if (this.UpdateState == null)
            {
                SetUpdateState(new Output<UpdateState>());
            }
            context.InvokeAsync(this).Wait();
            return this.UpdateState.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<UpdateState> InvokeAsync( IProtectedContext context)
        {
            if (this.UpdateState == null)
            {
                SetUpdateState(new Output<UpdateState>());
            }
            context.InvokeAsync(this);
            return this.UpdateState;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateState InvokeAndWait( IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.UpdateState == null)
            {
                SetUpdateState(new Output<UpdateState>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.UpdateState.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<UpdateState> InvokeAsync( IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.UpdateState == null)
            {
                SetUpdateState(new Output<UpdateState>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.UpdateState;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }
        #endregion
        
        /// <summary>
        /// Method returns documentation for given parameter
        /// If method returns null, then there is no documentation
        /// and the default description will be used.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }

            if (paramName == "Container")
            {
                return @"The container the command will operate on";
            }

            if (paramName == "UpdateOptions")
            {
                return @"";
            }

            if (paramName == "UpdateState")
            {
                return @"";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
