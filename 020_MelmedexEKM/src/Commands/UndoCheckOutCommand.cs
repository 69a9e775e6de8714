using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Command to undo a checkout request.
    /// </summary>
    [Command("UndoCheckOut", Exposure=ExposureLevel.RPC)]
    public partial class UndoCheckOutCommand
    {
        /// <summary>
        /// The repository path whose check out is undone.<br/>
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
		/// Mirrors CheckOutCommand.Execute but releases the check-out instead of taking it.
		/// </summary>
		public void Execute(IFullContext context)
        {
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
			
			string fullRepoPath = EKM.Models.Repository.GetActualPath(RepositoryPath);
			// Refreshes the lookup so the ownership and permission checks use current server
			// state.
			com.melmedex.ingress.connector.model.ModelObject mobject = ThrowIfInvalid(fullRepoPath, true);

            EKM.Models.RepositoryModel.Instance.Repository.UndoCheckout(mobject);
        }
		
		/// <summary>
		/// Only the user holding the check-out may undo it, and it must not be extracting. The
		/// extraction check uses the path, not the object, so it runs last, after the object is
		/// known to exist.
		/// </summary>
		public static com.melmedex.ingress.connector.model.ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            com.melmedex.ingress.connector.model.ModelObject mobject = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfVersioned(mobject, false);
            CommandHelper.ThrowIfNotCheckedOutByUser(mobject);
            CommandHelper.ThrowIfNoPermission(mobject);
            CommandHelper.ThrowIfExtracting(path);
            return mobject;
        }
    }
}
