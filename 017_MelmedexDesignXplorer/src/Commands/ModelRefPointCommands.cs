using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Sets a point as the reference to calculate the variation of the parameters in each of the candidate and custom candidate points of the container.
    /// The variation is calculated by the command and can be retrieved for each parameter of each point. 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to set a custom candidate point as the reference and how to retrieve the calculated variation on the parameters
    /// of a second candidate point.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     customCandidatePoint = model.GetCustomCandidatePoint(Name="CustomCandidatePoint")
    ///     model.SetVariationReferencePoint(Point=customCandidatePoint, Source="Simulation")
    ///     bestCandidate = model.GetCandidatePoint(Name="CandidatePoint")
    ///     variationOfOutputsAsDecimals = bestCandidate.GetOutputValues(Source="Simulation", ValueType="VariationToReference")
    /// </code>
    /// </example>
    [Command("SetVariationReferencePoint", Namespace = "Parameters", Exposure = ExposureLevel.Protected)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "SetVariationReferencePoint")]
    public partial class SetVariationReferencePointCommand : ICommand
    {
        /// <summary>
        /// Optimization model.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Point entity to set as the reference point.
        /// </summary>
        [Parameter]
        public DataReference Point;

        /// <summary>
        /// The source of the output values to set as the reference.
        /// </summary>
        [Parameter(IsOptional = true, Default = OutputSource.Simulation, DeprecatedAlias = "Nature")]
        public OutputSource Source;

        /// <summary>
        /// Command execution.
        /// </summary>
        /// <param name="context">Interoperability context.</param>
        public void Execute(IFullContext context)
        {
            EvaluationContainer container = Addin.GetEvaluationContainerObject(context, Model);
            if (container == null)
            {
               throw new System.ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");
            }

            // TryBind returns null when the reference does not resolve, and this is reported as a
            // missing argument.
            PointDataObject pointObject = context.Project.TryBind<PointDataObject>(Point);
            if(pointObject == null)
               throw new System.ArgumentNullException("Point");
            // The point must belong to the model's container, and this is checked against the
            // reference rather than the bound object.
            if (Point.Container != container.ContainerReference)
               throw new System.ArgumentException(Message.Format("Point {0} doesn't belong to the correct container.", Point.ToString()), "Point");

            container.SetVariationReferencePoint(context, pointObject, Source);
        }
    }
    /// <summary>
    /// Internal command to update the min max values on the output parameters of a Model.
    /// </summary>
    [Command("UpdateOutputBoundsFromMinMax", Namespace = "Parameters", Exposure = ExposureLevel.Hidden)]
    public partial class UpdateOutputBoundsFromMinMaxCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, bool ResumeMode)
        {
            UpdateOutputBoundsFromMinMaxInvoker.InvokeAndWait(context, Model, ResumeMode);
        }

        /// <summary>
        /// Model on which to update the current min max
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// true if the command is called when resuming a project
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool ResumeMode;

        public void Execute(IFullContext context)
        {
            ModelDataObject model = context.Project.TryBind<ModelDataObject>(Model);
            if (model == null)
            {
                throw new System.ArgumentNullException("Model");
            }

            //GatherMinMax
            IEvaluationObject evaluatorObject = new EvaluationObject();
            evaluatorObject.ParameterSet = model.AdaptedObject.ParameterSet;
            // Asks the model evaluation for the extrema of its parameter set as a matrix.
            evaluatorObject.EvaluationType = enumEvaluatorAddlFlag.Extrema;
            evaluatorObject.ReturnType = enumEvaluatorReturnType.Matrix;
            model.Evaluate(evaluatorObject);

            Melmedex.DesignXplorer.Utils.IDXMatrix2D minMaxMatrix = null;
            // Evaluate may leave a different return type. Only a matrix result is read, and any
            // other type leaves minMaxMatrix null so every output is flagged as not calculated.
            if (evaluatorObject.ReturnType == enumEvaluatorReturnType.Matrix)
            {
                try
                {
                    // Reading the matrix directly can fail with a cast error, so the catch below
                    // copies it into a new DXMatrix2D instead.
                    minMaxMatrix = evaluatorObject.MatrixObject;
                }
                catch (System.InvalidCastException e)
                {
                    // The cast failure is only traced and the values are still gathered, so the
                    // bounds are updated rather than flagged as not calculated.
                    Utilities.TraceWriter.WriteLine("UpdateMinMaxCommand: {0}", e.ToString());
                    minMaxMatrix = new Melmedex.DesignXplorer.Utils.DXMatrix2D();
                    evaluatorObject.GetMatrixObject(minMaxMatrix);
                }
            }

            // The NoLock helpers below rely on this write lock, which is held across both the read
            // of the outputs and the writes of their properties.
            using (context.ContainerWriteLock(Model.Container))
            {
                IEnumerable<DataReference> outputs;
                // On resume the outputs are read from the model's own parameters, and otherwise
                // from the container's outputs, so the two lists can differ.
                if (ResumeMode)
                {
                    // new parameters from previous state
                    outputs = Addin.ParametersFromContainerNoLock(context, Model, "OutputParameter");
                }
                else
                {
                    outputs = Addin.GetOutputsFromContainerNoLock(context, Model.Container);
                }

                if (minMaxMatrix != null)
                {
                    int rows = minMaxMatrix.get_UBound(1);
                    int cols = minMaxMatrix.get_UBound(2);
                    // The first column read is derived from the matrix upper bounds: with upper
                    // bounds of 4 rows and 4 columns, dim = 4 + 1 - 4 / 2 = 3. Integer division
                    // drops any odd remainder of the column bound.
                    int dim = rows + 1 - cols / 2;
                    int index = 1;

                    // Each output uses two consecutive rows, the lower bound at index and the
                    // upper at index + 1, and one column, so the order of outputs must match the
                    // row and column order of the matrix.
                    foreach (DataReference output in outputs)
                    {
                        double lowValue = minMaxMatrix.get_Value(index, dim);
                        double highValue = minMaxMatrix.get_Value(index + 1, dim);
                        Dictionary<string,object> props = new Dictionary<string,object>(3);
                        props.Add("LowerBound", lowValue);
                        props.Add("UpperBound", highValue);
                        // The flag is set together with the bounds in a single call, so an output
                        // never has new bounds without the flag.
                        props.Add("CalculatedExtremum", true);
                        context.Project.SetProperties(output, props);
                        index += 2;
                        ++dim;
                    }
                }
                else
                {
                    // Without a matrix the existing bounds are left as they are, and only the flag
                    // is cleared.
                    foreach (DataReference output in outputs)
                    {
                        context.Project.SetProperty(output, "CalculatedExtremum", false);
                    }
                }
            }
        }
    }
}
