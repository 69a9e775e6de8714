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
    [Command("AddMeshCustomizationFile", Namespace = "ICEngine", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	public class AddMeshCustomizationFileCommand : Melmedex.Core.Commands.ICommand
	{
		[Parameter]
		public string MeshCustomizationFilePath;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            DataContainerReference containerReference =
            context.Project.GetContainersByType(Addin.ContainerName).FirstOrDefault();
            bool status = File.Exists(MeshCustomizationFilePath);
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
                        context.Project.SetProperty(dataReference, "MeshJScriptFilePath", MeshCustomizationFilePath);
                    }
                }
            }
        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string MeshCustomizationFilePath)
		{


			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			return (context.InvokeAsync(command));
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, string MeshCustomizationFilePath)
		{

			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string MeshCustomizationFilePath)
		{

			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			return (context.InvokeAsync(progressMonitor, command));
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string MeshCustomizationFilePath)
		{

			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;

			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string MeshCustomizationFilePath)
		{

			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			return(context.InvokeAsync(invokeConfiguration, command));
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string MeshCustomizationFilePath)
		{

			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;

			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(string MeshCustomizationFilePath)
		{

			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(string MeshCustomizationFilePath)
		{

			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string MeshCustomizationFilePath)
		{
			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string MeshCustomizationFilePath)
		{
			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;

			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddMeshCustomizationFileCommand Create()
		{
			return new AddMeshCustomizationFileCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddMeshCustomizationFileCommand Create(string MeshCustomizationFilePath)
		{
			var command = new AddMeshCustomizationFileCommand();
			command.SetMeshCustomizationFilePath(MeshCustomizationFilePath);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AddMeshCustomizationFileCommand SetMeshCustomizationFilePath(string new_MeshCustomizationFilePath)
		{
			MeshCustomizationFilePath = new_MeshCustomizationFilePath;
			_arguments_.Add("MeshCustomizationFilePath");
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
