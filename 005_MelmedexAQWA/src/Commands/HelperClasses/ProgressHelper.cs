/*
 * Wraps one progress monitor for a single task: StartProgression begins the task and keeps the
 * monitor, UpdateProgression forwards status and percentage to it, and FinishProgression ends the
 * task and releases it. Before start or after finish, updates do nothing because no monitor is
 * held.
 */
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.AQWA.Commands.HelperClasses
{
    public class ProgressHelper
    {
        private double m_TotalProgress;

        public IProgressMonitor _progMon;

        public ProgressHelper()
        {
            m_TotalProgress = 0;
        }

        public void FinishProgression()
        {
            m_TotalProgress = 100;
            if (_progMon != null)
            {
                _progMon.EndTask(null);
                _progMon = null;
            }
        }

        public void UpdateProgression(double percentComplete, string TitleMain, string TitleSub)
        {
            if (_progMon != null)
            {
                // An empty main title keeps the previous status; the detail line is always
                // replaced.
                if (!TitleMain.Equals(""))
                {
                    _progMon.TaskStatus = TitleMain;
                }
                _progMon.TaskDetails = TitleSub;
                _progMon.UpdateTask(percentComplete, null);
                // Each reported percentage is added on, so updates of 30 and 50 give 80;
                // FinishProgression sets it to 100.
                m_TotalProgress += percentComplete;
            }
        }

        public void StartProgression(IProgressMonitor progressMonitor, string taskName, double TaskSize)
        {
            System.Console.WriteLine("progress started " + taskName);
            if (progressMonitor.CanAbort)
            {
                progressMonitor.CanAbort = true;
            }
            if (progressMonitor.CanInterrupt)
            {
                progressMonitor.CanInterrupt = false;
            }

            progressMonitor.BeginTask(taskName, TaskSize, null);
            _progMon = progressMonitor;
            _progMon.TaskStatus = taskName;
        }
    }
}
