using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("DuplicateResponsePoint", Namespace = "Parameters",
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "DuplicateResponsePoint")]
    public class DuplicateResponsePointCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, DataReference ResponsePoint, DataReference TargetModel, bool? DuplicateCharts, string DisplayText = null)
        {
            return DuplicateResponsePointInvoker.InvokeAndWait(context, Model, ResponsePoint, TargetModel, DuplicateCharts, DisplayText);
        }

        #region Command arguments
        /// <summary>
        /// The model on which the source response point exists.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// The source response point to duplicate.
        /// </summary>
        [Parameter]
        public DataReference ResponsePoint;

        /// <summary>
        /// The model on which the duplicated response point is created.
        /// If this parameter is not set, the model of the source response point is used.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        [Optional]
        public DataReference TargetModel;

        /// <summary>
        /// True if the charts of the response point have to be duplicated.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        [Optional]
        public bool? DuplicateCharts;

        /// <summary>
        /// DisplayText of the created entity. If not specified, a default name of the form "Response Point [#]" is used.
        /// </summary>
        [Parameter(IsOptional = true)]
        [Optional]
        public string DisplayText;

        /// <summary>
        /// The created entity.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "responsePoint")]
        public Output<DataReference> CreatedResponsePoint;
        #endregion

        public void Execute(IFullContext context)
        {
            // set the CreatedSenario in null befaure the command's execution to make sure it is no set by mistake.
            Output.SetIfNotNull(CreatedResponsePoint, null);

            // Make sure the source is a response point
            if (ResponsePoint.Type != "ResponsePoint")
                throw new ArgumentException("It's not a response point.", "ResponsePoint");

            // The evaluation container owned by the source model's container must be the one that
            // holds the response point.
            DataContainerReference myDpContainer = Addin.GetEvaluationContainerReference(context, Model.Container.Name);

            // ensure the response point's evaluation container is the same as the one owned by the response surface configuration
            if (myDpContainer != ResponsePoint.Container)
                throw new ArgumentException("The response point doesn't belong to the correct container.", "ResponsePoint");

            // use model by default
            if (TargetModel == null)
            {
                TargetModel = Model;
            }
            else
            {
                // Parameters are matched by name later on, so the target must be a model of the
                // same type.
                if (TargetModel.Type != Model.Type)
                    throw new ArgumentException("The target model must be of the same type than the source model.", "TargetModel");
            }

            Dictionary<DataReference, object> sourceExpressions;
            string note;
            using (context.ContainerReadLock(ResponsePoint.Container))
            {
                // Both values are read under the source container's read lock; the creation
                // commands below run after the lock is released.
                sourceExpressions = (Dictionary<DataReference, object>)context.Project.GetProperty(ResponsePoint, "Expressions");
                note = (string)context.Project.GetProperty(ResponsePoint, "Note");
            }

            Dictionary<DataReference, string> rpExpressions = DuplicateExpressions(context, sourceExpressions, Model, TargetModel);

            DataReference createdDesignPoint = CreateResponsePointCommand.InvokeAndWait(context, TargetModel, DisplayText, rpExpressions);

            // The note is set in a separate command and only when it is non-empty, so an empty
            // note leaves the new point's default unchanged.
            if (!string.IsNullOrEmpty(note))
                SetEntityPropertyCommand.InvokeAndWait(context, createdDesignPoint, "Note", note);

            // The output is set before charts are duplicated, so the caller still receives the
            // point if chart duplication throws.
            Output.SetIfNotNull(CreatedResponsePoint, createdDesignPoint);

            // duplicate response point depending charts
            bool duplicateCharts = DuplicateCharts.GetValueOrDefault(false);
            if (duplicateCharts)
            {
                    Dictionary<DataReference, string> chartFeatures = new Dictionary<DataReference, string>();

                using (context.ContainerReadLock(ResponsePoint.Container))
                {
                        // Chart features are collected under the read lock and duplicated
                        // afterwards, so the duplicate commands do not run while the lock is held.
                        EvaluationContainer dpContainer = context.Project.GetContainerObject(ResponsePoint.Container, "DesignXplorer_MagicKey") as EvaluationContainer;
                        foreach (DataReference chartFeature in dpContainer.ChartFeatures)
                        {
                            // Deleted chart features can remain in the list, so they are skipped
                            // before binding.
                            if (chartFeature.IsAlive)
                            {
                                BaseChartDataObject chart = context.Project.TryBind<BaseChartDataObject>(chartFeature);
                                // Only charts tied to this exact source response point are copied;
                                // TryBind returns null for features that are not charts.
                                if (chart != null && chart.IsResponsePointDependent && chart.ResponsePoint == ResponsePoint)
                            {
                                chartFeatures.Add(chartFeature, chart.DisplayText);
                            }
                        }
                    }
                }

                foreach (var item in chartFeatures)
                    DuplicateChartCommand.InvokeAndWait(context, Model, item.Key, null, createdDesignPoint, item.Value);
            }
        }

        /// <summary>
        /// Converts a point's expressions to strings keyed by the target model's parameters; an
        /// empty source gives an empty result.
        /// </summary>
        internal static Dictionary<DataReference, string> DuplicateExpressions(IProtectedContext context,
            Dictionary<DataReference, object> sourceExpressions, DataReference sourceModel, DataReference targetModel)
        {
            Dictionary<DataReference, string> rpExpressions = new Dictionary<DataReference, string>(sourceExpressions.Count);
            // When the target is another model, source parameter references are not valid there,
            // so each one is matched by name instead.
            if (targetModel != sourceModel)
            {
                // find the matching parameters for the 
                // target model
                foreach (KeyValuePair<DataReference, object> var in sourceExpressions)
                {
                    DataReference param = null;
                    try
                    {
                        // A lookup that throws is treated like a missing parameter: that value is
                        // left out and the response point is still created.
                        param = GetDXParameterQuery.InvokeAndWait(context, targetModel, var.Key.Name);
                    }
                    catch
                    {}

                    if (param != null)
                        rpExpressions[param] = Convert.ToString(var.Value, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                foreach (KeyValuePair<DataReference, object> var in sourceExpressions)
                    rpExpressions[var.Key] = Convert.ToString(var.Value, CultureInfo.InvariantCulture);
            }
            return rpExpressions;
        }
    }
}
