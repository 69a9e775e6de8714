namespace Melmedex.DesignModeler.Core
{
	using Melviren.DesignModeler.RemoteItf;
	using Melviren.IPC.Remoting.Server;
	using System.IO;
    using System.Collections.Generic;

	using System;
	using Melviren.SpaceClaim.RemoteItf;
	/// <summary>
	/// This class is used to create a Guid Map in the main DModeler.
	/// </summary>
	public class GeometryApplicationConnectionObject 
	{
		public System.Guid Guid;

		public IServerToClientConnection ServerToClientConnection;
		
		public IDesignModelerHelper DesignModelerHelper;
		
		public ISpaceClaimHelper SpaceClaimHelper;

		/// <summary>
		/// Used to indicate that we are just waiting for completion of ExitCommand
		/// </summary>
        public bool IsGeometryAppBusy = false;

        /// <summary>
        /// To indicate that we are waiting for an exit command. 
        /// When this is set to true, we should listen to the OnProcessTerminated event or run through specific life-time apis.
        /// </summary>
        public bool IsExitCommandBeingExecuted = false;
		
		/// <summary>
		/// Variable to control process termination behaviour - true by default
		/// </summary>
		public bool AllowProcessTermination  = true;
		
		/// <summary>
		/// Variable to set temporary files to be deleted after process turns Undefined
		/// </summary>
		public List<string> FilesForPostStopDeletion = new List<string>();

		/// <summary>
		/// Clears all status flags first, so the connection looks idle even if deleting files
		/// fails.
		/// </summary>
		public void ResetGeometryEditorStatusData()
		{
            IsExitCommandBeingExecuted = false;
			AllowProcessTermination = true;
			IsGeometryAppBusy = false;

			foreach (string file in FilesForPostStopDeletion)
			{

                // Each file is tried on its own, so one locked file does not stop the others from
                // being deleted.
                try
                {
				File.Delete(file);
			}
                catch
                {
                    // Ignore this Error. 
                    // Having Write lock on the files returns these errors at times, and there is nothing we can do here.
                }
			}

			// The list is emptied even when some deletes failed, so files that could not be
			// removed are not tried again.
			FilesForPostStopDeletion.Clear();
		}
	}
}
