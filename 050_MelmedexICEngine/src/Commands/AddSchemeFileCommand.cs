using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ICEngine;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using Melmedex.Core.ProgressMonitoring;
namespace Melmedex.ICEngine.Commands
{
    [Command("AddSchemeFile", Namespace = "ICEngine", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	public class AddSchemeFileCommand : Melmedex.Core.Commands.ICommand
	{
		[Parameter]
		public string SchemeFilePath;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            DataContainerReference containerReference =
            context.Project.GetContainersByType(Addin.ContainerName).FirstOrDefault();
            bool status = File.Exists(SchemeFilePath);
            if ((status == true) && (containerReference != null))
            {
                DataReference dataReference;
                using (var containerLock = context.ContainerReadLock(containerReference))
                {
                    dataReference = context.Project.GetDataReferencesByType(containerReference, "ICEData").FirstOrDefault();
                }
                if (dataReference != null)
                {
                    using (var containerLock = context.ContainerWriteLock(containerReference))
                    {
                        context.Project.SetProperty(dataReference, "SchemeFilePath", SchemeFilePath);
                    }
                }
            }
        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SchemeFilePath)
		{


			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			return (context.InvokeAsync(command));
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, string SchemeFilePath)
		{

			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string SchemeFilePath)
		{

			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			return (context.InvokeAsync(progressMonitor, command));
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string SchemeFilePath)
		{

			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;

			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string SchemeFilePath)
		{

			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			return(context.InvokeAsync(invokeConfiguration, command));
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string SchemeFilePath)
		{

			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;

			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(string SchemeFilePath)
		{

			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(string SchemeFilePath)
		{

			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string SchemeFilePath)
		{
			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string SchemeFilePath)
		{
			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;

			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddSchemeFileCommand Create()
		{
			return new AddSchemeFileCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddSchemeFileCommand Create(string SchemeFilePath)
		{
			var command = new AddSchemeFileCommand();
			command.SetSchemeFilePath(SchemeFilePath);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AddSchemeFileCommand SetSchemeFilePath(string new_SchemeFilePath)
		{
			SchemeFilePath = new_SchemeFilePath;
			_arguments_.Add("SchemeFilePath");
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
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}

			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			return null;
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
	}
}
