using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System;

namespace Melmedex.ExternalModel.Core.Commands
{

    /// <summary>
    /// This command is used to modify the file data property's ApplicationSource.
    /// </summary>
    [Command("SetApplicationSource", Namespace = "ExternalModel", Exposure = ExposureLevel.Hidden)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileDataProperty", "SetApplicationSource")]
    public class SetApplicationSourceCommand : CommandHelper
    {
		[Parameter]
		public DataReference FileDataProperty;

		[Parameter]
		public string ApplicationSource;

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
            if(FileDataProperty == null)
            {
                throw new ArgumentException(@"FileDataProperty is null");
            }

            if (!string.IsNullOrEmpty(ApplicationSource) && FEParserHelper.ParserNodes.ContainsKey(ApplicationSource))
            {
                DataModelHelper.SetProperty(context, FileDataProperty, nameof(ApplicationSource), ApplicationSource);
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

        }

		///////////////////////////////////////////////////////////////
		///  Auto generated code for Invoke around this command  /////
        ///  Do not make any changes to this section  ////////////////
        ///////////////////////////////////////////////////////////////

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			return context.InvokeAsync(command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			var options = new InvokeConfiguration();
			options.WillBeWaitedFor = true;
			context.InvokeAsync(options, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			return context.InvokeAsync(progressMonitor, (ICommandBase)command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			var options = new InvokeConfiguration();
			options.WillBeWaitedFor = true;
			options.ProgressMonitor = progressMonitor;
			context.InvokeAsync(options, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			var options = new InvokeConfiguration();
			options.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(options, command).Wait();
		}
				

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetApplicationSourceCommand Create()
		{
			return new SetApplicationSourceCommand();
		}
				
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetApplicationSourceCommand Create(DataReference FileDataProperty, string ApplicationSource)
		{
			var command = new SetApplicationSourceCommand();
			command.SetFileDataProperty(FileDataProperty);
			command.SetApplicationSource(ApplicationSource);
			return command;
		}
				
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetApplicationSourceCommand SetFileDataProperty(DataReference new_FileDataProperty)
		{
			FileDataProperty = new_FileDataProperty;
			_arguments_.Add("FileDataProperty");
			return this;
		}
				
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetApplicationSourceCommand SetApplicationSource(string new_ApplicationSource)
		{
			ApplicationSource = new_ApplicationSource;
			_arguments_.Add("ApplicationSource");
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
			if(paramName == "FileDataProperty")
				return @"FileDataProperty that needs to be modified";
			else if(paramName == "ApplicationSource")
				return @"ApplicationSource for the FileDataProperty";
	
			return null;
		}
		
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if(_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }
    }
}
