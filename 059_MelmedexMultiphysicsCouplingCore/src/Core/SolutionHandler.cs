namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;

    /// <summary>
    /// What a running coupled solution keeps while it runs: its progress, the convergence charts
    /// fed from the result file and the solution information fed from the log. Disposing it stops
    /// the monitors.
    /// </summary>
    internal sealed class SolutionHandler : IDisposable
    {
        public SolutionHandler(IFullContext context, DataObjectContainer container, FilesHandler filesHandler)
        {
            ProgressHandler = new ProgressHandler(context);
            if (Addin.ShowCharts(container.ContainerReference))
            {
                ChartsHandler = new ConvergenceChartsHandler(context, container.ContainerReference, filesHandler.ResultFile);
            }
            SolutionInformationHandler = new SolutionInformationHandler(context, container.ContainerReference, filesHandler);
        }

        public ProgressHandler ProgressHandler { get; private set; }

        public ConvergenceChartsHandler ChartsHandler { get; private set; }

        public SolutionInformationHandler SolutionInformationHandler { get; private set; }

        public void Dispose()
        {
            if (ChartsHandler != null)
            {
                ChartsHandler.Dispose();
                ChartsHandler = null;
            }
            if (SolutionInformationHandler != null)
            {
                SolutionInformationHandler.Dispose();
                SolutionInformationHandler = null;
            }
        }
    }
}
