using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	public partial class SaveToRepositoryCommand : ICommand
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string RepositoryFolderPath,
			bool IncludeResultFiles, bool IncludeExternalFiles, bool IncludeUserFiles, bool GetExclusiveControl, bool PlaceUnderVersionControl,
			bool CheckOut, string Description, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            var command = new SaveToRepositoryCommand
            {
                RepositoryFolderPath = RepositoryFolderPath, IncludeResultFiles = IncludeResultFiles, IncludeExternalFiles = IncludeExternalFiles,
                IncludeUserFiles = IncludeUserFiles, GetExclusiveControl = GetExclusiveControl, PlaceUnderVersionControl = PlaceUnderVersionControl,
                CheckOut = CheckOut, Description = Description, ModifyAlert = ModifyAlert, DownloadAlert = DownloadAlert,
                VersionControlAlert = VersionControlAlert, LifeCycleAlert = LifeCycleAlert
            };
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
        }
	}
}
