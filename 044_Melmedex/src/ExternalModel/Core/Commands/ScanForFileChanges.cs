using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ExternalModel.Core.DataModel;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// This command is useful, when you modify an External Data system's 
    /// data file outside of the Workbench and you need to cause the Workbench to re-read the data file.
    /// </summary>
    [Command("ScanForFileChanges", Namespace = "ExternalModel", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ScanForFileChanges")]
    public class ScanForFileChanges : CommandHelper
    {
		/// <summary>
		/// The container the command will operate on
		/// </summary>
		[Parameter]
		public DataContainerReference Container;
		
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

        /// <summary>
        /// Execute Command.
        /// This method is called after the UI command is executed and the values are bound to the command.
        /// </summary>
        /// <param name="context">An Melmedex.Core.Commands.CommandExecutionContext object
        /// which stores all commands in scope. That is, references to all objects such as CurrentUser,
        /// ActiveUnitSystem, and Application can be fetched from inside the command.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            //Get the ExternalModelData reference
            DataReference container = Melmedex.ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData", context, Container);

            //Find External Model Data 
            if (container != null && container.IsAlive)
            {
                var externalModelData = context.Project.TryBind<ExternalModelData>(container);

                if (externalModelData != null && externalModelData.FilesData != null)
                {
                    ExternalModelFileData externalModelFileData;
                    ExternalModelFileDataProperty fileDataProperty;

                    foreach (DataReference externalModelFileDataRef in externalModelData.FilesData)
                    {
                        if (externalModelFileDataRef != null && externalModelFileDataRef.IsAlive)
                        {
                            externalModelFileData = context.Project.TryBind<ExternalModelFileData>(externalModelFileDataRef);

                            if (externalModelFileData != null && 
                                externalModelFileData.FileDataProperty != null && 
                                externalModelFileData.FileDataProperty.IsAlive)
                            {
                                fileDataProperty = context.Project.TryBind<ExternalModelFileDataProperty>(externalModelFileData.FileDataProperty);

                                if (fileDataProperty != null)
                                {
                                    //Update and Assign New Id
                                    fileDataProperty.GenerateAndAssignNewId();
                                }
                            }
                        }
                    }
                }
            }

            //Mark Project as Modified
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }
        }

        /// <summary>
        /// Perform validation before the command is executed. Generally, the checks performed here
        /// are the checks which have to be performed on the command argument values entered by the end user.
        /// If there are any issues with the argument values, then we will throw an exception with a message.
        /// Only newly entered values (which are not already assigned values) are considered for validation.
        /// This method gets called on the server side, after command arguments are sent to the server.
        /// Note that validation may be used even for non GUI driven commands. Any external script can also
        /// invoke a command and pass the arguments, and this method will be used to validate the command arguments.
        /// </summary>
        /// <param name="context">An Melmedex.Core.Commands.CommandExecutionContext object
        /// which stores all commands in scope. That is, references to all objects such as CurrentUser,
        /// ActiveUnitSystem, and Application can be fetched from inside the command.</param>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new System.ArgumentException("Container cannot be null.");
            }

			string type = context.Project.GetContainerType(Container);
			if(!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));

        }
		
		
		///////////////////////////////////////////////////////////////
		///  Auto generated code for Invoke around this command  /////
        ///  Do not make any changes to this section  ////////////////
        ///////////////////////////////////////////////////////////////
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			return context.InvokeAsync(command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			var options = new InvokeConfiguration();
			options.WillBeWaitedFor = true;
			context.InvokeAsync(options, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			return context.InvokeAsync(progressMonitor, (ICommandBase)command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			var options = new InvokeConfiguration();
			options.WillBeWaitedFor = true;
			options.ProgressMonitor = progressMonitor;
			context.InvokeAsync(options, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			var options = new InvokeConfiguration();
			options.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(options, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ScanForFileChanges Create()
		{
			return new ScanForFileChanges();
		}
				
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ScanForFileChanges Create(DataContainerReference Container)
		{
			var command = new ScanForFileChanges();
			command.SetContainer(Container);
			return command;
		}
				
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ScanForFileChanges SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
			
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n This command is useful, when you modify an External Data system's data file outside of the Workbench and you need to cause the Workbench to re-read the data file.\r\n </summary>";
			}
			else if(paramName == "Container")
				return @"The container the command will operate on";
	
			return null;
		}
		
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if(_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }
    }
}
