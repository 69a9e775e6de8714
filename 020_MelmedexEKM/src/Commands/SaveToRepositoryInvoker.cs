using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class SaveToRepositoryInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string RepositoryFolderPath, bool IncludeResultFiles, bool IncludeExternalFiles, bool IncludeUserFiles, bool GetExclusiveControl, bool PlaceUnderVersionControl, bool CheckOut, string Description, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
		{
			var invoker = new Melmedex.EKM.Commands.SaveToRepositoryInvoker();
			invoker.SetRepositoryFolderPath(RepositoryFolderPath);
			invoker.SetIncludeResultFiles(IncludeResultFiles);
			invoker.SetIncludeExternalFiles(IncludeExternalFiles);
			invoker.SetIncludeUserFiles(IncludeUserFiles);
			invoker.SetGetExclusiveControl(GetExclusiveControl);
			invoker.SetPlaceUnderVersionControl(PlaceUnderVersionControl);
			invoker.SetCheckOut(CheckOut);
			invoker.SetDescription(Description);
			invoker.SetModifyAlert(ModifyAlert);
			invoker.SetDownloadAlert(DownloadAlert);
			invoker.SetVersionControlAlert(VersionControlAlert);
			invoker.SetLifeCycleAlert(LifeCycleAlert);
			return context.InvokeAsync(Melmedex.EKM.Commands.SaveToRepositoryInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string RepositoryFolderPath, bool IncludeResultFiles, bool IncludeExternalFiles, bool IncludeUserFiles, bool GetExclusiveControl, bool PlaceUnderVersionControl, bool CheckOut, string Description, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
		{
			var invoker = new Melmedex.EKM.Commands.SaveToRepositoryInvoker();
			invoker.SetRepositoryFolderPath(RepositoryFolderPath);
			invoker.SetIncludeResultFiles(IncludeResultFiles);
			invoker.SetIncludeExternalFiles(IncludeExternalFiles);
			invoker.SetIncludeUserFiles(IncludeUserFiles);
			invoker.SetGetExclusiveControl(GetExclusiveControl);
			invoker.SetPlaceUnderVersionControl(PlaceUnderVersionControl);
			invoker.SetCheckOut(CheckOut);
			invoker.SetDescription(Description);
			invoker.SetModifyAlert(ModifyAlert);
			invoker.SetDownloadAlert(DownloadAlert);
			invoker.SetVersionControlAlert(VersionControlAlert);
			invoker.SetLifeCycleAlert(LifeCycleAlert);
			context.InvokeAsync(Melmedex.EKM.Commands.SaveToRepositoryInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.SaveToRepositoryInvoker Create()
		{
			return new Melmedex.EKM.Commands.SaveToRepositoryInvoker();
		}
		public SaveToRepositoryInvoker SetRepositoryFolderPath(string RepositoryFolderPath)
		{
			_args["RepositoryFolderPath"] = RepositoryFolderPath;
			return this;
		}
		public SaveToRepositoryInvoker SetIncludeResultFiles(bool IncludeResultFiles)
		{
			_args["IncludeResultFiles"] = IncludeResultFiles;
			return this;
		}
		public SaveToRepositoryInvoker SetIncludeExternalFiles(bool IncludeExternalFiles)
		{
			_args["IncludeExternalFiles"] = IncludeExternalFiles;
			return this;
		}
		public SaveToRepositoryInvoker SetIncludeUserFiles(bool IncludeUserFiles)
		{
			_args["IncludeUserFiles"] = IncludeUserFiles;
			return this;
		}
		public SaveToRepositoryInvoker SetGetExclusiveControl(bool GetExclusiveControl)
		{
			_args["GetExclusiveControl"] = GetExclusiveControl;
			return this;
		}
		public SaveToRepositoryInvoker SetPlaceUnderVersionControl(bool PlaceUnderVersionControl)
		{
			_args["PlaceUnderVersionControl"] = PlaceUnderVersionControl;
			return this;
		}
		public SaveToRepositoryInvoker SetCheckOut(bool CheckOut)
		{
			_args["CheckOut"] = CheckOut;
			return this;
		}
		public SaveToRepositoryInvoker SetDescription(string Description)
		{
			_args["Description"] = Description;
			return this;
		}
		public SaveToRepositoryInvoker SetModifyAlert(bool ModifyAlert)
		{
			_args["ModifyAlert"] = ModifyAlert;
			return this;
		}
		public SaveToRepositoryInvoker SetDownloadAlert(bool DownloadAlert)
		{
			_args["DownloadAlert"] = DownloadAlert;
			return this;
		}
		public SaveToRepositoryInvoker SetVersionControlAlert(bool VersionControlAlert)
		{
			_args["VersionControlAlert"] = VersionControlAlert;
			return this;
		}
		public SaveToRepositoryInvoker SetLifeCycleAlert(bool LifeCycleAlert)
		{
			_args["LifeCycleAlert"] = LifeCycleAlert;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.SaveToRepositoryInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.SaveToRepositoryInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "SaveToRepository";
	}
}
