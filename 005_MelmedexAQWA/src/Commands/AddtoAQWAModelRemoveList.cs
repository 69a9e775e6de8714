using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.AQWA.DataModel;
using Melmedex.Utilities;

namespace Melmedex.AQWA.Commands
{
	[Command("AddtoAQWAModelRemoveList", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
	public class AddtoAQWAModelRemoveList : ICommand
	{
		[Parameter()]
		public DataContainerReference ModelContainer;

		[Parameter()]
		public string Hash;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IFullContext context)
		{
			if (Hash == null)
			{
				return;
			}

			var helper = new DataSourceHelper(context);

			DataReference des = helper.GetEntity(ModelContainer, "AqwaModel");
			string id = DataModelHelper.GetProperty<string>(context, des, "ModelHash");

			DataObjectContainer container = null;
			using (((IReadLockContainer)context).ContainerReadLock(ModelContainer))
			{
				container = (DataObjectContainer)context.Project.GetContainerObject(ModelContainer, AQWACommandsStringConstants.MagicKey);
			}
			ModelDataObject containerData = container.GetDataObjectsByType<ModelDataObject>().GetSingleItem();

			if (!containerData.RemoveList.Contains(Hash))
				containerData.RemoveList.Add(Hash);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			var config = invokeConfiguration.Clone();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, string Hash)
		{
			var command = Create(ModelContainer, Hash);
			var config = invokeConfiguration.Clone();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddtoAQWAModelRemoveList Create()
		{
			return new AddtoAQWAModelRemoveList();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddtoAQWAModelRemoveList Create(DataContainerReference ModelContainer, string Hash)
		{
			return new AddtoAQWAModelRemoveList().SetModelContainer(ModelContainer).SetHash(Hash);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AddtoAQWAModelRemoveList SetModelContainer(DataContainerReference new_ModelContainer)
		{
			ModelContainer = new_ModelContainer;
			_arguments_.Add("ModelContainer");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AddtoAQWAModelRemoveList SetHash(string new_Hash)
		{
			Hash = new_Hash;
			_arguments_.Add("Hash");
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
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return "<summary>\r\n Add hashes to the list of analysis to be removed from a resumed file due to delete/disconenct of a WB2 system.\r\n </summary>";
			if (paramName == "ModelContainer")
				return "ModelContainer to use for removelist";
			if (paramName == "Hash")
				return "hash to add to removelist";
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
