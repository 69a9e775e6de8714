/*
 * Builds a command that asks each listed chart to clean itself, along with static and instance
 * helpers that create the command and submit it to a command context. The two-argument Create sets
 * Model and Charts through the setters, which also record each argument name in a lazily created
 * list exposed as _SpecifiedArguments_. The invoke helpers either return the asynchronous result
 * or block on it with Wait, and they mark the configuration as waited-for wherever they build or
 * clone one. When run, Execute binds each chart reference to a chart feature and calls Clean on
 * every one that binds.
 */
namespace Melmedex.DesignXplorer.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using System.Collections.Generic;
    using Melmedex.DesignXplorer.DataModel;

    /// <summary>
    /// Internal command to clean charts of a Model.
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "CleanCharts")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "CleanCharts")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "CleanCharts")]
    [Command("CleanCharts", Namespace = "Parameters", Exposure = ExposureLevel.Xml)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "CleanCharts")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "CleanCharts")]
    public class CleanChartsCommand : ICommand
    {
        /// <summary>
        /// The Model which owns the charts.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Model;

        /// <summary>
        /// List of Chart entities to clean.
        /// </summary>
        [Parameter]
        public List<Melmedex.Core.DataModel.DataReference> Charts;

        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing store for the names of arguments that have been set; it stays null until a
        /// setter runs or _SpecifiedArguments_ is assigned.
        /// </summary>
        private List<string> _argumentsList_;

        public CleanChartsCommand()
        {
        }

        public void Execute(IFullContext context)
        {
            // Charts are cleaned in list order, and an empty list makes Execute do nothing.
            foreach (var chart in Charts)
            {
                // A reference that comes back null is skipped, so the loop moves on to the
                // remaining charts instead of stopping.
                var chartFeature = context.Project.TryBind<IChartFeature>(chart);
                if (chartFeature != null)
                    chartFeature.Clean(context);
            }
        }

        /// <summary>
        /// Creates the command and queues it on the given context with default settings, then
        /// returns without waiting.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            return context.InvokeAsync((ICommandBase)command);
        }

        /// <summary>
        /// The configuration is built here so WillBeWaitedFor can be set before submission; Wait
        /// then blocks the caller until the command completes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        /// <summary>
        /// Works like the plain wait overload, but the progress monitor travels inside the
        /// configuration rather than as a separate argument.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            // WillBeWaitedFor is set on the result of Clone, not on the configuration object the
            // caller passed in.
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        /// <summary>
        /// These overloads submit through CurrentContext.AsCommandContext instead of taking a
        /// context argument.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = Create(Model, Charts);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        /// <summary>
        /// Returns a bare command with no arguments recorded; Model and Charts stay null until
        /// their setters run.
        /// </summary>
        public static CleanChartsCommand Create()
        {
            return new CleanChartsCommand();
        }

        /// <summary>
        /// Assigning through the setters instead of setting the fields directly also records
        /// "Model" and "Charts" as specified arguments.
        /// </summary>
        public static CleanChartsCommand Create(Melmedex.Core.DataModel.DataReference Model, List<Melmedex.Core.DataModel.DataReference> Charts)
        {
            var command = new CleanChartsCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            return command;
        }

        public CleanChartsCommand SetModel(Melmedex.Core.DataModel.DataReference new_Model)
        {
            Model = new_Model;
            // The name is appended on every call, so calling SetModel twice records "Model" twice.
            _arguments_.Add("Model");
            return this;
        }

        public CleanChartsCommand SetCharts(List<Melmedex.Core.DataModel.DataReference> new_Charts)
        {
            Charts = new_Charts;
            _arguments_.Add("Charts");
            return this;
        }

        /// <summary>
        /// Instance helpers submit this command as it is already configured; unlike the static wait
        /// helpers, they pass no configuration with WillBeWaitedFor set.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
        }

        /// <summary>
        /// The getter returns the live backing list, which is null if nothing has been set; the
        /// setter replaces it with a new list copied from value.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Returns the summary text for an empty name, the field text for "Model" or "Charts", and
        /// null for any other name; for example, "charts" returns null because the comparisons are
        /// case-sensitive.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n Internal command to clean charts of a Model.\r\n </summary>";
            if (paramName == "Model")
                return "The Model which owns the charts.";
            if (paramName == "Charts")
                return "List of Chart entities to clean.";
            return null;
        }

        /// <summary>
        /// Creates the backing list on first access, so the setters can always add to it even after
        /// the parameterless constructor.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
