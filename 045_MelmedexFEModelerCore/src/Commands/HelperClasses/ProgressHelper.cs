using System.Collections.Generic;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.FEModeler.Core.Commands.HelperClasses
{
    /// <summary>
    /// Progress of the command running on a FEM model: a stack of nested blocks, each a share of
    /// its parent's work, over the command's progress monitor.
    /// </summary>
    public class ProgressHelper
    {
        private readonly Stack<IProgressMonitor> m_Blocks = new Stack<IProgressMonitor>();

        public void StartProgression(IProgressMonitor progressMonitor, string taskName)
        {
            m_Blocks.Clear();
            if (progressMonitor == null)
                return;
            progressMonitor.BeginTask(taskName, 100, taskName);
            m_Blocks.Push(progressMonitor);
        }

        public void CreateNewBlock(double percentageFromParent, string taskName, bool canAbort)
        {
            if (m_Blocks.Count == 0)
                return;
            IProgressMonitor block = m_Blocks.Peek().CreateSubProgressMonitor(percentageFromParent);
            block.CanAbort = canAbort;
            block.BeginTask(taskName, 100, taskName);
            m_Blocks.Push(block);
        }

        public void EndCurrentBlock()
        {
            // The outermost block is ended by FinishProgression.
            if (m_Blocks.Count > 1)
                m_Blocks.Pop().EndTask(string.Empty);
        }

        public void FinishProgression()
        {
            while (m_Blocks.Count > 0)
                m_Blocks.Pop().EndTask(string.Empty);
        }

        public void AbortProgression()
        {
            // Blocks left open by an aborted command are closed without finishing their work.
            m_Blocks.Clear();
        }
    }
}
