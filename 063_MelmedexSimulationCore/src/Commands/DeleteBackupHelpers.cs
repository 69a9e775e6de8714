/*
 * Provides two backup helpers, one for a result container and one for a solution container. Each
 * keeps the context and container reference passed to its constructor. Both report the backup as
 * handled and name themselves with a fixed operation string. Both build their list of files to
 * delete on each read of FilesThatAreGoingToBeDeleted, by delegating to a provider helper for
 * their container kind.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
    #region Backup helpers

    /// <summary>
    /// Helper class that is notified to delete any files that need to be deleted. 
    /// </summary>
    internal class DeleteBackupHelperForResult : Melmedex.Addins.Infrastructure.Backup.BackupHelperBase
    {
        /// <summary>
        /// These fields are set once in the constructor and are read only by
        /// FilesThatAreGoingToBeDeleted.
        /// </summary>
        private Melmedex.Core.Commands.IProtectedContext context;
        private DataContainerReference dataContainerReferenceResult;

        public DeleteBackupHelperForResult(IProtectedContext context, DataContainerReference dataContainerReferenceResult)
        {
            this.context = context;
            this.dataContainerReferenceResult = dataContainerReferenceResult;
        }
        /// <summary>
        /// Returns true regardless of the stored context or container.
        /// </summary>
        public override bool HandledBackup()
        {
            return true;
        }

        public override string OperationName
        {
            get { return "DeleteBackupHelperForResult"; }
        }

        /// <summary>
        /// The list is not cached: every read calls the provider helper again with the stored
        /// context and result container, so each read recomputes it.
        /// </summary>
        public override IEnumerable<string> FilesThatAreGoingToBeDeleted
        {
            get
            {
                return ExternalModelOutputProviderHelper.ReturnFilesThatAreGoingToBeDeleted(context, dataContainerReferenceResult);
            }
        }
    }

    /// <summary>
    /// Helper class that is notified to delete any files that need to be deleted.
    /// </summary>
    internal class DeleteBackupHelperForSolution : Melmedex.Addins.Infrastructure.Backup.BackupHelperBase
    {
        private readonly IProtectedContext context;
        private readonly DataContainerReference dataContainerReferenceSolution;

        public DeleteBackupHelperForSolution(IProtectedContext context, DataContainerReference dataContainerReferenceSolution)
        {
            this.context = context;
            this.dataContainerReferenceSolution = dataContainerReferenceSolution;
        }

        /// <summary>
        /// Like the result helper, this reports true without looking at the solution container.
        /// </summary>
        public override bool HandledBackup()
        {
            return true;
        }

        /// <summary>
        /// This fixed label tells this helper apart from the result helper, whose label differs
        /// only in its last word.
        /// </summary>
        public override string OperationName
        {
            get { return "DeleteBackupHelperForSolution"; }
        }

        public override IEnumerable<string> FilesThatAreGoingToBeDeleted
        {
            // This uses the same per-read delegation as the result helper, but through the
            // solution output provider and the stored solution reference.
            get { return SimulationSolutionOutputProviderHelper.ReturnFilesThatAreGoingToBeDeleted(context, dataContainerReferenceSolution); }
        }
    }
    #endregion
}
