using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    ///  Duplicates a GoodnessOfFit. 
    ///  
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to duplicate a GoodnessOfFit from an existing ResponseSurface model. The code retrieves the parameters
    /// P1 and P2 and then creates the response point by assigning a value to each of these parameters.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     responseSurfaceModel1 = container.GetModel()
    ///     gof = responseSurfaceModel1.GetGoodnessOfFit(Name="GoodnessOfFit")
    ///     goodnessOfFit2 = model.DuplicateGoodnessOfFit(GoodnessOfFit=gof, DisplayText="GOF2")
    ///     goodnessOfFit2.Update()
    /// </code>
    /// </example>
    [Command("DuplicateGoodnessOfFit", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "DuplicateGoodnessOfFit")]
    public class DuplicateGoodnessOfFitCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference GoodnessOfFit, Melmedex.Core.DataModel.DataReference TargetModel, string DisplayText = null)
        {
            return DuplicateGoodnessOfFitInvoker.InvokeAndWait(context, Model, GoodnessOfFit, TargetModel, DisplayText);
        }

        /// <summary>
        /// The ResponseSurface model on which the goodness of fit is created.
        /// </summary>
        [Parameter]
        public DataReference Model;
        /// <summary>
        /// DataReference of the GoodnessOfFit.
        /// </summary>
        [Parameter]
        public DataReference GoodnessOfFit;
        /// <summary>
        /// The ResponseSurface model on which the goodness of fit is created.
        /// If this parameter is not set, the model of the source goodness of fit is used.
        /// </summary>
        [Parameter(IsOptional=true, Default=null), Optional]
        public DataReference TargetModel;
        /// <summary>
        /// DisplayText of the created entity. If not specified, a default name of the form "Goodness Of Fit [#]" is used.
        /// </summary>
        [Parameter(IsOptional=true), Optional]
        public String DisplayText;
        /// <summary>
        /// The created entity.
        /// </summary>
        [Parameter(IsReturnValue=true,ReturnValueVariableName="goodnessOfFit")]
        public Output<DataReference> CreatedGoodnessOfFit;

        /// <summary>
        /// Performs the operation for this command in the specified context.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The output is cleared first so that a caller never sees a stale entity when any of
            // the checks below throws.
            Melmedex.Core.Commands.Output.SetIfNotNull(CreatedGoodnessOfFit, (DataReference)null);

            if (GoodnessOfFit.Type != "GoodnessOfFit")
            {
                throw new ArgumentException("It's not a goodness of fit.", "GoodnessOfFit");
            }

            // model always belongs to a container
            var modelContainerReference = Addin.GetEvaluationContainerReference(context, Model.Container.Name);

            // The goodness of fit must live in the evaluation container of Model's container,
            // otherwise its expressions could not be remapped from Model.
            if (modelContainerReference != GoodnessOfFit.Container)
            {
                throw new ArgumentException("The goodness of fit doesn't belong to the correct container.", "GoodnessOfFit");
            }

            if (TargetModel != null)
            {
                // Only the type is compared; a target of the same type in a different container is
                // accepted.
                if (TargetModel.Type != Model.Type)
                {
                    throw new ArgumentException("The target model must be of the same type than the source model.", "TargetModel");
                }
            }
            else
            {
                // Without a target the copy is created on the source model itself, so the
                // remapping below maps each expression onto the same model.
                TargetModel = Model;
            }

            //Get the sources expression to duplicate
            Dictionary<DataReference, object> sourceExpressions;
            DataReference scatterChartReference;
            // Both properties are read under one read lock so the expressions and the chart
            // reference come from the same state of the source.
            using (context.ContainerReadLock(GoodnessOfFit.Container))
            {
                sourceExpressions = (Dictionary<DataReference, object>)context.Project.GetProperty(GoodnessOfFit, "DiscreteExpressions");
                scatterChartReference = (DataReference)context.Project.GetProperty(GoodnessOfFit, "ScatterChart");
            }

            //Duplicate expression
            Dictionary<DataReference, string> copiedExpressions = null;
            // Expressions are copied only when the source has any; with none, null is passed to
            // the create command rather than an empty dictionary.
            if (sourceExpressions.Count > 0)
            {
                // Expressions refer to the source model's parameters, so they are remapped from
                // Model onto TargetModel; when no target was given both are the same model.
                copiedExpressions = DuplicateResponsePointCommand.DuplicateExpressions(context, sourceExpressions, Model, TargetModel);
            }

            //Create target GoodnessOfFit with copied expressions
            var targetGoodnessOfFit = CreateGoodnessOfFitCommand.InvokeAndWait((IProtectedContext)(context),TargetModel, DisplayText, copiedExpressions);

            //Duplicate properties of the source chart if any
            if (scatterChartReference != null)
            {
                DataReference targetScatterChartReference;
                PredictedvsObservedScatterChartDataObject targetChart;
                // The target chart exists only after the create command returns, so it is looked
                // up from the new entity rather than derived from the source.
                using (context.ContainerReadLock(targetGoodnessOfFit.Container))
                {
                    targetScatterChartReference = (DataReference)context.Project.GetProperty(targetGoodnessOfFit, "ScatterChart");
                    targetChart = context.Project.Bind<PredictedvsObservedScatterChartDataObject>(targetScatterChartReference);
                }

                // Chart settings are copied after the lock is released; the read lock above only
                // covers finding the target chart.
                targetChart.DuplicateProperties(context, scatterChartReference);
            }

            // The output is set only after creation and chart copying both succeed.
            Melmedex.Core.Commands.Output.SetIfNotNull(CreatedGoodnessOfFit, targetGoodnessOfFit);
        }
    }
}
