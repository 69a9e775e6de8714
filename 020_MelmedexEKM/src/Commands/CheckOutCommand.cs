using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Command to check out a file.
    /// </summary>
    [Command("CheckOut", Exposure=ExposureLevel.RPC)]
    public partial class CheckOutCommand
    {
        /// <summary>
        /// The repository path to check out.<br/>
        /// This path can be in one of these formats:<br/>
        /// EKM:[ConnectionName]/[RepositoryPath] - (Example: EKM:MyConnection/Mechanical/Projects/Impact_Details/Example1.wbpj)<br/>
        /// DB:[RepositoryPath] - (Example: DB:Mechanical/Projects/Impact_Details/Example1.wbpj)<br/>
        /// UUID:[DocumentUUID] - (Example: UUID:d97cb8e8-2ccf-4c20-8008-01bd82bc3fa6)<br/>
        /// OID:[ModelObjectID] - (Example: OID:3/0/317/3)<br/>
        /// OS:[OSProjectPath] - (Example: OS:C:/MyFolder/Examples/EKMSamples/KMCharacterization.wbpj)<br/>
        /// OS:[Archive File Name] - Same as OS: [OSProjectPath], but points to an external archive file (Example: OS:C:/Temp/MyArchive.wbpj.wbpz)
        /// </summary>
        [Parameter(SpecType=typeof(FilePathSpec))]
        public string RepositoryPath;
		
		/// <summary>
		/// Runs on the command thread after the framework has filled RepositoryPath; any failed
		/// check throws before the repository is changed.
		/// </summary>
		public void Execute(IFullContext context)
        {
            // Normalizes backslashes first so the same path resolves whether it was typed with
            // Windows or forward separators.
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
			
			string fullRepoPath = EKM.Models.Repository.GetActualPath(RepositoryPath);
			// Passing true refreshes the lookup, so the checks see the current server state rather
			// than a cached object.
			com.melmedex.ingress.connector.model.ModelObject mobject = ThrowIfInvalid(fullRepoPath, true);

            EKM.Models.RepositoryModel.Instance.Repository.Checkout(mobject);
        }
		
		/// <summary>
		/// Checks run in a fixed order: connection, existence, version, current check-out state,
		/// then the right to check out. The first failure throws, so the object is found before any
		/// check that needs it.
		/// </summary>
		public static com.melmedex.ingress.connector.model.ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            com.melmedex.ingress.connector.model.ModelObject mobject = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfVersioned(mobject, false);
            CommandHelper.ThrowIfCheckedOut(mobject);
            CommandHelper.ThrowIfCannotCheckOut(mobject);
            return mobject;
        }
    }
}
