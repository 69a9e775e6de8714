/*
 * Creates a response point in a response surface model. It checks the model and the keys of the
 * supplied values, inserts a design set under the model's parametric context, and wraps that
 * design set in a new ResponsePointDataObject. Each enabled input then gets a value: a supplied
 * one if present, otherwise the parameter's current value. Every output starts as NaN. If the
 * design set falls outside the parameter set, the point is deleted and the command fails.
 * Otherwise the point is updated, a tree-change event is published and the new reference is
 * returned through CreatedResponsePoint.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Core;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("CreateResponsePoint", Exposure = ExposureLevel.Default, Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "CreateResponsePoint")]
    public class CreateResponsePointCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, string DisplayText = null, object ParameterValues = null)
        {
            return CreateResponsePointInvoker.InvokeAndWait(context, Model, DisplayText, ParameterValues);
        }

        /// <summary>
        /// Runs the command under the caller's progress monitor (018's "Insert as Response Point"). With no values, a
        /// response point to base the new one on is duplicated into the model instead.
        /// </summary>
        public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference model,
            DataReference basedOnResponsePoint = null, System.Collections.Generic.IDictionary<DataReference, string> parameterValues = null)
        {
            // The duplicate path is taken only when a source point is given and no values are; if
            // both are supplied, basedOnResponsePoint is ignored and a fresh point is built from
            // the values.
            if (basedOnResponsePoint != null && parameterValues == null)
                return DuplicateResponsePointCommand.InvokeAndWait(context, model, basedOnResponsePoint, model, false);
            // The Output is created here so that Execute has somewhere to write the new reference;
            // it is read only after Wait returns.
            var command = new CreateResponsePointCommand { Model = model, ParameterValues = parameterValues, CreatedResponsePoint = new Output<DataReference>() };
            context.InvokeAsync(progressMonitor, command).Wait();
            return command.CreatedResponsePoint.Get();
        }

        [Parameter]
        public DataReference Model;
        [Parameter(IsOptional = true)]
        public string DisplayText;
        /// <summary>
        /// Keys must be parameters in Model's container, or Execute rejects the whole call. Keys
        /// that match no input are never looked up and so have no effect.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public System.Collections.Generic.IDictionary<DataReference, string/*quantity or double*/> ParameterValues;
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "responsePoint")]
        public Output<DataReference> CreatedResponsePoint;

        public void Execute(IFullContext context)
        {
            // Clearing the output first means any validation failure below leaves the caller with
            // null rather than a stale reference.
            Output.SetIfNotNull(CreatedResponsePoint, null);

            if (Model == null)
                throw new ArgumentNullException("Model");

            using (context.ContainerReadLock(Model.Container))
            {
                // Model Container should contain this interface
                if (!context.Project.Implements<ModelDataObject>(Model))
                    throw new ArgumentException("Invalid data reference", "Model");
            }

            if (ParameterValues != null)
            {
                foreach (var item in ParameterValues)
                {
                    // Every key is checked before anything is created, so a single foreign
                    // parameter aborts the command without side effects.
                    if (item.Key.Container != Model.Container)
                        throw new ArgumentException(Message.Format("Parameter {0} doesn't belong to the correct container.", item.Key.ToString()), "ParameterValues");
                }
            }

            // The evaluation container is needed both to construct the data object and for the
            // write lock taken around that construction.
            EvaluationContainer evaluationContainer = Addin.GetEvaluationContainerObject(context, Model);   //Container
            if (evaluationContainer == null)
                throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");

            IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);

            // Find the parametric context container. This is where the design sets are created.
            DataReference parametricContext = Addin.GetSourceEntity(context, Model.Container, "ParametricContext");
            IDXContext dxContext = context.Project.Bind<IDXContext>(parametricContext);

            IParameterSetItf parameterSet;
            IDesignSet designSet;

            // CommandExecutionLock
            lock (Addin.Locker)
            {
                parameterSet = dxContext.ParameterSet;
                // The insertion happens under Addin.Locker, so it is serialized with any other
                // code that locks the same object; the parameter set read here is also the one
                // used for the range check later.
                designSet = dxContext.DesignSetManager.InsertDesignSet(parameterSet, enumDesignGroupType.eResponeSurface, metaModel, false);
            }

            // Initialize the value of all inputs according to the parameters
            ResponsePointDataObject newResponsePoint;
            // use write lock for evaluator
            using (context.ContainerWriteLock(evaluationContainer.ContainerReference))
            {
                // The write lock is held only while the object is built; the display text and
                // caption are set afterwards without it.
                newResponsePoint = new ResponsePointDataObject(designSet, "ResponsePoint", dxContext.ID, evaluationContainer);
            }

            //initialize displaytext
            newResponsePoint.BuildDisplayText(DisplayText);

            // Set the display caption
            designSet.Caption = newResponsePoint.DisplayText;

            // This read lock covers both parameter loops; the NoLock enumeration helpers depend on
            // it being held.
            using (context.ContainerReadLock(Model.Container))
            {
                // Initialize expressions on the container
                foreach (var inputReference in Addin.GetInputsFromContainerNoLock(context, Model.Container))
                {
                    InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(inputReference);

                    // Disabled inputs get neither an expression nor a design-set value.
                    if (inputParameter.Enabled)
                    {
                        object initialValue;

                        String userValueString;
                        if ((ParameterValues != null) && ParameterValues.TryGetValue(inputReference, out userValueString))
                        {
                            // Value has been provided in the command arguments
                            if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                            {
                                // For plain discrete parameters the string is converted to an int,
                                // so "3" gives 3, while "3.5" throws a FormatException. Other
                                // discrete types keep the string. The expression always stores the
                                // raw string.
                                initialValue = inputParameter.DiscreteType == InputParameterDataObject.enumDiscreteType.eDiscreteTypeDiscrete
                                             ? (object)Convert.ToInt32(userValueString)
                                             : (object)userValueString;
                                newResponsePoint.Expressions.Add(inputReference, userValueString);
                            }
                            else
                            {
                                Quantity quantity;
                                // A quantity with no unit keeps its value as is. Otherwise the
                                // value is converted from its own unit into the parameter's
                                // DataUnits, using the parameter's quantity name.
                                if (Quantity.TryParse(userValueString, out quantity) && (quantity != null))
                                {
                                    // userValueString was a Quantity
                                    double dataValue = string.IsNullOrEmpty(quantity.Unit) ? quantity.Value :
                                        UnitsManager.ConvertUnit(quantity.Value, quantity.Unit, inputParameter.DataUnits, inputParameter.QuantityName);

                                    // Convert.ToInt32 on a double rounds half to even, so 2.5
                                    // gives 2 and 3.5 gives 4. The expression below still records
                                    // the unrounded double.
                                    initialValue = inputParameter.IsDiscrete
                                                 ? (object)Convert.ToInt32(dataValue)
                                                 : (object)dataValue;
                                    
                                    newResponsePoint.Expressions.Add(inputReference, dataValue);
                                }
                                else
                                {
                                    // Let's assume the unit is appropriate.
                                    initialValue = Addin.ConvertUserValueToDataValue(context, inputReference, userValueString);
                                    // When the string isn't a parsable quantity, the conversion
                                    // helper interprets it in the parameter's own terms and its
                                    // result is used both as the expression and as the initial
                                    // value.
                                    newResponsePoint.Expressions.Add(inputReference, initialValue);
                                }
                            }
                        }
                        else
                        {
                            // Use point's current values as defaults
                            object currentValue = context.Project.GetProperty(inputReference, "CurrentValue");
                            // With no supplied value, the discrete branch mirrors the one above,
                            // but the expression stores the converted value rather than a string.
                            if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                            {
                                initialValue = inputParameter.DiscreteType == InputParameterDataObject.enumDiscreteType.eDiscreteTypeDiscrete
                                             ? (object)Convert.ToInt32(currentValue)
                                             : currentValue;
                                newResponsePoint.Expressions.Add(inputReference, initialValue);
                            }
                            else
                            {
                                initialValue = Addin.ConvertUserValueToDataValue(context, inputReference, currentValue);
                                newResponsePoint.Expressions.Add(inputReference, initialValue);
                            }
                        }

                        // Inputs are written to the design set itself, keyed by the adapted
                        // parameter's ID. The containment test below reads these values.
                        designSet.SetParameterValue(inputParameter.AdaptedObject.ID, initialValue);
                    }
                }

                // initialize output parameters
                foreach (var outputReference in Addin.GetOutputsFromContainerNoLock(context, Model.Container))
                {
                    OutputParameterDataObject outputParameter = context.Project.TryBind<OutputParameterDataObject>(outputReference);
                    // Outputs stay NaN until Update evaluates the point.
                    newResponsePoint.Expressions.Add(outputReference, double.NaN);
                    newResponsePoint.AdaptedObject.SetParameterValue(outputParameter.AdaptedObject.ID, double.NaN);
                }
            }

            // Check if range violation occurs only when all the inputs and outputs are initialized.
            if (!designSet.IsContained(parameterSet))
            {
                // The half-built point is deleted before throwing, so a rejected point does not
                // remain in the model.
                DeleteResponsePointCommand.InvokeAndWait(context, Model, new DataReference[] { newResponsePoint.GetDataReference() });
                string errorString = Message.Format("The parameter values contain one or more values outside of the parameter's range, or not matching the defined manufacturable values. "
                    + "The Response Point is not created.");
                throw new UserReadableFailureException(errorString);
            }

            try
            {
                // Synchronous update: Post the request to the evaluation container
                newResponsePoint.Update(context);
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with its original stack; the finally block
                // still runs.
                TraceWriter.WriteLine(ex.ToString());
                throw;
            }
            finally
            {
                //
                // Notification that the data model has changed
                //
                context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("CreateResponsePoint"));

                // Because this runs in finally, the reference is set and the tree-change event is
                // published whether Update succeeds or throws.
                Output.SetIfNotNull(CreatedResponsePoint, newResponsePoint.GetDataReference());
            }
        }
    }
}
