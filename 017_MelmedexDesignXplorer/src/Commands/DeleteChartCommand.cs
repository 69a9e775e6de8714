using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Deletes a list of Chart entities.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to delete existing charts.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     chart1 = model.GetChart(Name="TradeoffChart 1")
    ///     chart2 = model.GetChart(Name="SamplesChart 1")
    ///     model.DeleteCharts(Charts=[chart1, chart2])
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "DeleteCharts")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "DeleteCharts")]
    [Command("DeleteChart", Namespace = "Parameters", Exposure = default(ExposureLevel))]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "DeleteCharts")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "DeleteCharts")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "DeleteCharts")]

    public class DeleteChartCommand : DeletionCommand, ICommand, IUndoRedo
    {
        /// <param name="Model">
        /// The Model which owns the charts.
        /// </param>
        [Parameter]
        public DataReference Model;

        /// <param name="Charts">
        /// List of Chart entities to delete.
        /// </param>
        [Parameter]
        public IEnumerable<DataReference> Charts;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Boolean _IsArgListProcessed_;

        /// <inheritdoc />
        protected override IEnumerable<DataObject> DoExecute(IFullContext context)
        {
            var result = new List<DataObject>();

            if (!Charts.Any()) // if it is empty list, should do nothing.
            {
                return result;
            }

            foreach(var chartRef in Charts)
            {
                if (!chartRef.IsAlive)
                {
                    continue;
                }

                var chart = context.Project.TryBind<BaseChartDataObject>(chartRef);

                if (chart == null)
                {
                    continue;
                }

                context.EventManager.PublishAndWait(new DXChartChangedEvent(chartRef, "Cleared", false));

                result.AddRange(chart.Delete(context));
                result.Add(chart);

                using (context.ContainerWriteLock(chartRef.Container))
                {
                    var chartData = context.Project.GetContainerObject(chartRef.Container, "DesignXplorer_MagicKey");
                    if (chartData is EvaluationContainer evaluationContainer)
                    {
                        _ = evaluationContainer.ChartFeatures.Remove(chartRef);
                    }
                    else if (chartData is ModelContainer modelContainer)
                    {
                        _ = modelContainer.ChartFeatures.Remove(chartRef);
                    }
                }
            }

            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("DeleteChart"));

            return result;
        }

        /// <summary>
        /// Invokes a new instance of DeleteChartCommand.
        /// </summary>
        /// <param name="context">The context <see cref="IProtectedContext"/>.</param>
        /// <param name="Model">
        /// <para>
        /// The Model which owns the charts.
        /// </para></param>
        /// <param name="Charts">
        /// <para>
        /// List of Chart entities to delete.
        /// </para></param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            return context.InvokeAsync(command);
        }

        /// <inheritdoc cref="InvokeAsync(IProtectedContext, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            InvokeConfiguration conf = new InvokeConfiguration();
            conf.WillBeWaitedFor = true;
            context.InvokeAsync(conf, command).Wait();
        }

        /// <param name="context">
        /// The context <see cref="IProtectedContext"/>.
        /// </param>
        /// <param name="progressMonitor">
        /// A progress monitor for visualizing.
        /// </param>
        /// <inheritdoc cref="InvokeAsync(IProtectedContext, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <inheritdoc cref="InvokeAsync(IProtectedContext, Melmedex.Core.ProgressMonitoring.IProgressMonitor, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            InvokeConfiguration conf = new InvokeConfiguration();
            conf.WillBeWaitedFor = true;
            conf.ProgressMonitor = progressMonitor;
            context.InvokeAsync(conf, command).Wait();
        }

        /// <param name="context">
        /// The context <see cref="IProtectedContext"/>.
        /// </param>
        /// <param name="invokeConfiguration">
        /// The invocation configuration.
        /// </param>
        /// <inheritdoc cref="InvokeAsync(IProtectedContext, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <inheritdoc cref="InvokeAsync(IProtectedContext, InvokeConfiguration, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <inheritdoc cref="InvokeAsync(IProtectedContext, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <inheritdoc cref="InvokeAsync(DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            InvokeConfiguration conf = new InvokeConfiguration();
            conf.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(conf, command).Wait();
        }

        /// <inheritdoc cref="InvokeAsync(IProtectedContext, InvokeConfiguration, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <inheritdoc cref="InvokeAsync(IProtectedContext, InvokeConfiguration, DataReference, IEnumerable{DataReference})"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <returns>The new command instance.</returns>
        /// <summary>
        /// <para>
        /// Creates a new instance.
        /// </para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteChartCommand Create() 
        {
            return new DeleteChartCommand();
        }

        /// <inheritdoc cref="Create()"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteChartCommand Create(DataReference Model, IEnumerable<DataReference> Charts)
        {
            var command = new DeleteChartCommand();
            command.SetModel(Model);
            command.SetCharts(Charts);
            return command;
        }

        /// <param name="new_Model">The value to assign to the Model.</param>
        /// <returns> The command instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteChartCommand SetModel(DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        /// <param name="new_Charts">The value to assign to the Charts.</param>
        /// <inheritdoc cref="SetModel(DataReference)"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteChartCommand SetCharts(IEnumerable<DataReference> new_Charts)
        {
            Charts = new_Charts;
            _arguments_.Add("Charts");
            return this;
        }

        /// <param name="context"> The context <see cref="IProtectedContext"/>.</param>
        /// <inheritdoc />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        /// <param name="context"> The context <see cref="IProtectedContext"/>.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        /// <param name="context"> The context <see cref="IProtectedContext"/>.</param>
        /// <param name="progressMonitor"> A progress monitor for visualizing.</param>
        /// <inheritdoc />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        /// <param name="context"> The context <see cref="IProtectedContext"/>.</param>
        /// <inheritdoc cref="InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor, IProtectedContext)"/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
        }

        /// <summary>
        ///  Used to plug in execution logic for ICommand interface, useful when CommandBase class not used to inherit from.
        /// </summary>
        /// <param name="context"> The context <see cref="IFullContext"/>.</param>
        void ICommand.Execute(IFullContext context)
        {
            base.Execute(context);
        }

        /// <summary>
        ///  Used to plug in execution logic for IUndoRedo interface.
        /// </summary>
        /// <param name="context"> The context <see cref="IFullContext"/>.</param>
        void IUndoRedo.Undo(IFullContext context)
        {
            base.Undo(context);
        }

        /// <summary>
        ///  Used to plug in execution logic for IUndoRedo interface.
        /// </summary>
        /// <param name="context"> The context <see cref="IFullContext"/>.</param>
        void IUndoRedo.Redo(IFullContext context)
        {
            base.Redo(context);
        }

        /// <summary>
        ///  This field stores all arguments which were provided in a journal.
        /// </summary>
        /// <remarks>
        ///  If no journal was used only names of arguments with provided values.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<System.String> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<System.String>(value); }
        }

        /// <summary>
        ///  Returns the provided documentation for application.
        /// </summary>
        /// <param name="paramName"> The name of a parameter to request documentation. An empty string requests documentation for the command itself, its return value.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.String _GetDocumentation_(System.String paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 Deletes a list of Chart entities.
 </summary>
 <example>
 <para>
 The following example shows how to delete existing charts.
 </para>
 <code>
     container = system1.GetContainer(ComponentName=""Optimization"")
     model = container.GetModel()
     chart1 = model.GetChart(Name=""TradeoffChart 1"")
     chart2 = model.GetChart(Name=""SamplesChart 1"")
     model.DeleteCharts(Charts=[chart1, chart2])
 </code>
 </example>";
            }
            else if (paramName == @"Model")
            {
                return @"The Model which owns the charts.";
            }
            else if (paramName == @"Charts")
            {
                return @"List of Chart entities to delete.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<System.String>();
                }
                return this._argumentsList_;
            }
        }
    }

}
