/*
 * Links a converter's progress monitor to the command context. On cancellation, the converter is
 * stopped and the command is marked Cancelled. On interruption, the command is only marked
 * Stopped, and Stop is not called on the converter.
 */
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ExternalLoad.Core.Commands.Standard
{
    internal class ProgressCancelInterruptHandler
    {
        #region Private Fields

        private readonly ECADFileConverter converter;
        #endregion

        #region Constructor

        public ProgressCancelInterruptHandler(ECADFileConverter converter)
        {
            this.converter = converter;

            // Handlers are attached at construction, so these reactions take effect only for
            // cancellations or interruptions raised after the instance exists.
            this.converter.Progress.ProgressCancelled += Progress_ProgressCancelled;
            this.converter.Progress.ProgressInterrupted += Progress_ProgressInterrupted;
        }
        #endregion

        #region Public Parameters

        /// <summary>
        /// Each flag reads the monitor's current status on every access instead of recording the
        /// events, so it reflects the status at the time of the check.
        /// </summary>
        public bool IsCancelled => converter.Progress.ProgressStatus == ProgressStatus.Cancelled;
        public bool IsInterrupted => converter.Progress.ProgressStatus == ProgressStatus.Interrupted;
        public bool IsCancelledOrInterrupted => IsCancelled || IsInterrupted;
        #endregion

        #region Private Methods

        private void Progress_ProgressInterrupted(IProgressMonitor progressmonitor)
        {
            converter.Progress.CommandContext.SetCommandCancellationStatus(Melmedex.Core.Commands.CommandCancellationStatus.Stopped);
        }

        private void Progress_ProgressCancelled(IProgressMonitor progressmonitor)
        {
            converter.Stop();
            converter.Progress.CommandContext.SetCommandCancellationStatus(Melmedex.Core.Commands.CommandCancellationStatus.Cancelled);
        }
        #endregion
    }
}
