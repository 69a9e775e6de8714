/*
 * Creates a parameter statistics entity, together with a statistics chart, inside a model's
 * evaluation container, and returns a reference to it. Execute checks each input and the container
 * first. It reads the parameter's display text under a read lock, then builds and links both new
 * objects under the container's write lock. After the lock is released, it sets up tables, creates
 * the chart, registers it and runs an update.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Locale = Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("CreateParameterStatistics", Namespace = "Parameters", Exposure = ExposureLevel.Public)]
    public class CreateParameterStatisticsCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, DataReference Parameter, string Name)
        {
            return CreateParameterStatisticsInvoker.InvokeAndWait(context, Model, Parameter, Name);
        }

        [Parameter]
        public DataReference Model;

        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public string Name;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> CreatedParametricTable;

        public void Execute(IFullContext context)
        {
            // Clears the return value first, so it stays unset if any check below throws.
            CreatedParametricTable.SetIfNotNull(null);
            if (Model == null)
            {
                throw new System.ArgumentNullException("Model");
            }
            // TryBind gives null when the reference does not resolve to this type, which is
            // reported separately from a null argument.
            var model = context.Project.TryBind<DataModel.ModelDataObject>(Model);
            if (model == null)
            {
                throw new System.ArgumentException("Invalid data reference", "Model");
            }
            if (Parameter == null)
            {
                throw new System.ArgumentNullException("Parameter");
            }
            var param = context.Project.TryBind<DataModel.DXParameterDataObject>(Parameter);
            if (param == null)
            {
                throw new System.ArgumentException("Invalid data reference", "Parameter");
            }
            if (Name == null)
            {
                throw new System.ArgumentNullException("Name");
            }
            var container = Addin.GetEvaluationContainerObject(context, Model);
            if (container == null)
            {
                throw new System.ArgumentException(Locale.Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");
            }
            // A Name already used for statistics in this container is rejected before anything is
            // created.
            if (container.HasDataEntity(new TypeNamePair("ParameterStatistics", Name)))
            {
                throw new System.Exception(
                    Locale.Message.Format("{0} ParameterStatistics entity already exists in the container '{1}'",
                        Name, container.Name));
            }
            // Built from the parameter's own name rather than Name; for example, a parameter named
            // P1 gives "StatisticsP1".
            string statisticsChartName = "Statistics" + param.Name;
            string displayText;
            // The display text is read under a read lock on the parameter's container, before the
            // evaluation container's write lock is taken.
            using (((IReadLockContainer)context).ContainerReadLock(Parameter.Container))
            {
                displayText = (string)context.Project.GetProperty(Parameter, "DisplayText");
            }
            DataModel.ParameterStatisticsDataObject parameterStatistics;
            DataModel.StatisticsChartDataObject statisticsChart;
            using (container.LockForWrites(context))
            {
                parameterStatistics = new DataModel.ParameterStatisticsDataObject(Name, container);
                parameterStatistics.Model = Model;
                parameterStatistics.Parameter = Parameter;
                parameterStatistics.DisplayText = Locale.Message.Format("Statistics for {0}", displayText);
                // Marked not up to date so the results are treated as not yet computed until
                // Update runs below.
                parameterStatistics.IsUpToDate = false;
                statisticsChart = new DataModel.StatisticsChartDataObject(statisticsChartName, container);
                parameterStatistics.StatisticsChart = statisticsChart.GetDataReference();
            }
            // Tables, chart content and the chart registration are set up after the write lock is
            // released, and Update runs last.
            parameterStatistics.SetupTables(context, Name);
            statisticsChart.Create(context, Model);
            container.ChartFeatures.Add(statisticsChart.GetDataReference());

            parameterStatistics.Update(context);
            // The reference is returned only after Update has finished without throwing.
            CreatedParametricTable.SetIfNotNull(parameterStatistics.GetDataReference());
        }
    }
}
