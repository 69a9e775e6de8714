/*
 * Creates the default charts for a model. It reads the model's Nature property under a read lock
 * and picks a list of chart types for that nature. It then runs one chart-creation command per
 * type and waits for each to finish. Only the ViaResponsePoint nature sends its charts to the
 * response-point command; every other nature creates charts on the model itself.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Utility class used to build charts.
    /// </summary>
    internal class ChartBuilder
    {
        /// <summary>
        /// The model reference is kept for the whole lifetime of the builder. It is used both to
        /// read the nature and as the target of charts that are not response-point charts.
        /// </summary>
        public ChartBuilder(DataReference model)
        {
            _model = model;
        }

        // method: CreateCharts
        public void CreateCharts(IFullContext context, DataReference responsePoint)
        {
            enumMetaModelNature modelNature;
            // The Nature property is read while a read lock is held on the model's container. The
            // lock is released before any chart command runs.
            using (((IReadLockContainer)context).ContainerReadLock(_model.Container))
                modelNature = (enumMetaModelNature)context.Project.GetProperty(_model, "Nature");

            var chartTypes = new List<enumChartType>();
            bool createCharts = false;
            // NeuralNetwork and KrigingUpdate add nothing, and neither does any nature without a
            // case, so for these the list stays empty and no chart is created.
            switch (modelNature)
            {
                // chart types per model nature
                case enumMetaModelNature.DirectOptimization:
                    chartTypes.Add(enumChartType.Converge);
                    chartTypes.Add(enumChartType.ConvertionCriteria);
                    break;
                case enumMetaModelNature.ViaResponsePoint:
                    // With a null response point this nature also yields an empty list.
                    // createCharts is set only here, and it routes every chart of this nature to
                    // the response-point command.
                    if (responsePoint != null)
                    {
                        chartTypes.Add(enumChartType.ResponsePoint);
                        chartTypes.Add(enumChartType.ResponseComparison);
                        chartTypes.Add(enumChartType.ResponseRanked);
                        chartTypes.Add(enumChartType.ResponsePredictionOrError);
                        createCharts = true;
                    }
                    break;
                case enumMetaModelNature.KrigingV3:
                case enumMetaModelNature.KrigingV2:
                    chartTypes.Add(enumChartType.Spider);
                    chartTypes.Add(enumChartType.Correlation);
                    chartTypes.Add(enumChartType.ResponseSurface);
                    chartTypes.Add(enumChartType.KrigingOutputPredictionOrError);
                    break;
                case enumMetaModelNature.NonParamRegression:
                    chartTypes.Add(enumChartType.NonParSensitivity);
                    chartTypes.Add(enumChartType.ResponseSurface);
                    chartTypes.Add(enumChartType.ConfidenceOnResponse);
                    chartTypes.Add(enumChartType.Difficulty);
                    chartTypes.Add(enumChartType.Overquality);
                    break;
                case enumMetaModelNature.StandardRsm:
                    chartTypes.Add(enumChartType.ResponseSurface);
                    break;
                case enumMetaModelNature.NeuralNetwork:
                    break;
                case enumMetaModelNature.KrigingUpdate:
                    break;
            }

            foreach (enumChartType type in chartTypes)
            {
                try
                {
                    if (createCharts)
                    {
                        CreateResponsePointChartCommand.InvokeAndWait(context, responsePoint, null, type);
                    }
                    else
                    {
                        // Every nature except ViaResponsePoint builds its charts on the model,
                        // with the remaining optional arguments left null.
                        CreateChartCommand.InvokeAndWait(context, _model, null, type, null);
                    }
                }
                catch (CommandFailedException e)
                {
                    TraceWriter.WriteLine("ChartBuilder.CreateCharts: {0}", e.ToString());
                }
            }
        }

        readonly DataReference _model;
    }
}
