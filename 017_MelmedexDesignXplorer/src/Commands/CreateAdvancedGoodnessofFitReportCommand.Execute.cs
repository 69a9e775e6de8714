/*
 * Produces the Advanced Goodness of Fit report text for one output parameter. It rejects
 * parameters that are missing or derived, then reads the parameter's ID and the meta-model's ID,
 * each under a read lock on its own container. Under a read lock on the design point's container,
 * it asks that context's evaluation manager for the response-surface evaluator and requests the
 * report. The resulting text goes into the Report output.
 */
using System;

using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
    public partial class CreateAdvancedGoodnessofFitReportCommand : ICommand
    {
        /// <summary>
        /// <para>Execute the command.</para>
        /// </summary>
        public void Execute(IFullContext context)
        {
            // TryBind gives null when Parameter does not bind as an output parameter, so the null
            // check below also covers wrong kinds of reference.
            OutputParameterDataObject outputParameter = context.Project.TryBind<OutputParameterDataObject>(Parameter);
            if (outputParameter == null || outputParameter.IsDerived)
            {
                throw new System.ArgumentException(
                    Message.Format("The Advanced Goodness of Fit report can be generated only for direct output parameters.")
                );
            }

            string parameterID;
            using (context.ContainerReadLock(Parameter.Container))
            {
                parameterID = (string)context.Project.GetProperty(Parameter, "ID");
            }

            DataReference metaModel = Addin.GetMetaModelFromContainer(context, Parameter.Container);

            string metaModelID;
            using (context.ContainerReadLock(metaModel.Container))
            {
                metaModelID = (string)context.Project.GetProperty(metaModel, "ID");
            }

            string html;
            GoodnessOfFitDataObject GoodnessOfFitObject = context.Project.TryBind<GoodnessOfFitDataObject>(GoodnessOfFit);

            // The design point is the "ParametricContext" source entity of the parameter's
            // container. Its bound context supplies the evaluation manager, parameter set and data
            // repository used below.
            DataReference designPoint = Addin.GetSourceEntity(context, Parameter.Container, "ParametricContext");

            using (context.ContainerReadLock(designPoint.Container))
            {
                IDXContext idxCtx = context.Project.Bind<IDXContext>(designPoint);
                IDXEvaluationMgr evalMgr = idxCtx.EvaluationManager;
                IParameterSetItf pset = idxCtx.ParameterSet;
                ISimulationDataRepository evalSvr = idxCtx.SimulationDataRepository;

                IEvaluationObject def = new EvaluationObject();
                def.ParameterSet = pset;
                // The goodness-of-fit object's discrete expressions become the parameter values
                // the evaluator works with.
                def.ParameterValues = GoodnessOfFitObject.GetDiscreteExpressionsAsDXSettings(context);

                // The evaluator key joins "ResponseSurface" with the meta-model ID. For example,
                // ID "2" gives "ResponseSurface2".
                IDXEvaluator eval = evalMgr.get_Evaluator("ResponseSurface" + metaModelID, evalSvr.ID, enumEvalCreateOptions.EvalCreate_NoSaveOption);

                //format
                int gofFormat = PlainTextFormat ? 0 : 1;

                // The format code is 1 (HTML) by default, or 0 when PlainTextFormat is set.
                IDXGOF gof = eval.get_GOF(0, gofFormat, parameterID, def);
                // When no GOF object comes back, the report is a "Not Implemented" message instead
                // of an error.
                html = (gof != null) ? gof.Text : Message.Format("Not Implemented");
            }

            // The output is written only after the read lock has been released.
            Output.SetIfNotNull(Report, html);
        }
    }
}
