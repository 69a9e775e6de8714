using System;
using System.Linq;
using System.Collections.Generic;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Creates a GoodnessOfFit.
    /// The ParameterValues dictionary can be used to specify a value for some or all of the discrete input 
    /// parameters.
    /// 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to create a GoodnessOfFit from an existing ResponseSurface model. The code retrieves the parameters
    /// P1 and P2 and then creates the response point by assigning a value to each of these parameters.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     inputParameter1 = model.GetParameter(Name="P1")
    ///     inputParameter2 = model.GetParameter(Name="P2")
    ///     goodnessOfFit = model.CreateGoodnessOfFit( DisplayText="GOF1", 
    ///                       ParameterValues={inputParameter1: "2", inputParameter2: "15"})
    /// </code>
    /// </example>
    [Command(
        "CreateGoodnessOfFit",
        Namespace = "Parameters",
        Exposure = ExposureLevel.Hidden), ]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "CreateGoodnessOfFit")]
    public class CreateGoodnessOfFitCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, string DisplayText = null, Dictionary<DataReference, string> ParameterValues = null)
        {
            return CreateGoodnessOfFitInvoker.InvokeAndWait(context, Model, DisplayText, ParameterValues);
        }

        /// <summary>
        /// The ResponseSurface model on which the goodness of fit is created.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// DisplayText of the created entity. If not specified, a default name of the form "Goodness Of Fit [#]" is used.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string DisplayText;

        /// <summary>
        /// The values for each discrete input parameter. If not specified, each parameter is initialized to the current level.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<DataReference, string> ParameterValues;

        /// <summary>
        /// The created entity.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "goodnessOfFit")]
        public Output<DataReference> CreatedGoodnessOfFit = null;

        /// <summary>
        /// Runs the checks and creation in order: model reference, model type, parameter
        /// containers, goodness-of-fit availability, evaluation container. Any failed check throws
        /// before an entity is created.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Clears the output first, so a caller sees no stale reference when a later check
            // throws.
            CreatedGoodnessOfFit.SetIfNotNull(null);

            // Check if the model reference is null
            if (this.Model == null)
                throw new ArgumentNullException("Model");

            // Check if the reference belongs to the correct type 
            using (context.ContainerReadLock(Model.Container))
            {
                if (!context.Project.Implements<ModelDataObject>(Model))
                {
                    throw new ArgumentException("Invalid data reference", "Model");
                }
            }

            if (this.ParameterValues != null)
            {
                foreach (var parameterValue in this.ParameterValues)
                {
                    // Only the container is compared, not whether the key is a discrete input of
                    // this model.
                    if (parameterValue.Key.Container != this.Model.Container)
                    {
                        throw new ArgumentException(Message.Format("Parameter {0} doesn't belong to the correct container.", parameterValue.Key.ToString()), "ParameterValues");
                    }
                }
            }

            var model = this.Model;
            // The availability check runs only when a ParametricContext source exists; without
            // one, creation goes ahead unchecked.
            var doe = Addin.GetSourceEntity(context, model.Container, "ParametricContext");
            if (doe != null)
            {
                ParametricContextDataObject doeObject = context.Project.Bind<ParametricContextDataObject>(doe);
                if (!doeObject.IsGoodnessOfFitAvailable)
                    throw new ArgumentException("No Continuous or Uncertainty parameter");
            }

            var rsContainer = Addin.GetEvaluationContainerObject(context, model);
            if (rsContainer == null)
            {
                throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", Model.ToString()), "Model");
            }

            GoodnessOfFitDataObject goodnessOfFit;
            // The entity is created and its Model and IsUpToDate are set under a write lock on the
            // evaluation container, which may differ from the model's container.
            using (context.ContainerWriteLock(rsContainer.ContainerReference))
            {
                goodnessOfFit = new GoodnessOfFitDataObject("GoodnessOfFit", rsContainer);
                goodnessOfFit.Model = model;
                goodnessOfFit.IsUpToDate = false;
            }

            // Tables are set up after the write lock is released and before the discrete
            // expressions are added.
            goodnessOfFit.SetupTables(context);

            // A null DisplayText gives the default "Goodness Of Fit [#]" form.
            goodnessOfFit.BuildDisplayText(DisplayText);

            // Set each discrete expression of the GoodnessOfFit to the given value or to the current level
            var parameters = Melmedex.DesignXplorer.Queries.GetDXParametersQuery.InvokeAndWait(context, model, true);
            // The read lock is on the model container, where the parameters and their CurrentValue
            // live. DiscreteExpressions are filled while this lock is held.
            using (context.ContainerReadLock(model.Container))
            {
                foreach (var refParameter in parameters)
                {
                    var parameter = context.Project.TryBind<InputParameterDataObject>(refParameter);
                    // TryBind is used, but the result is dereferenced without a check, so every
                    // reference returned by the query must bind to an input parameter.
                    if (parameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                    {
                        string value;
                        // A discrete parameter missing from ParameterValues, or a null dictionary,
                        // falls through to the current level. Keys that are not discrete inputs of
                        // this model are never read here.
                        if (ParameterValues != null && ParameterValues.TryGetValue(refParameter, out value))
                        {
                            if (parameter.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
                            {
                                int integerValue;
                                // An integer value that does not parse is skipped without an
                                // error, so that parameter gets no discrete expression at all, not
                                // even the current level.
                                if (int.TryParse(value, out integerValue))
                                    goodnessOfFit.DiscreteExpressions.Add(refParameter, integerValue);
                            }
                            else
                                goodnessOfFit.DiscreteExpressions.Add(refParameter, value);
                        }
                        else
                        {
                            var expression = context.Project.GetProperty(refParameter, "CurrentValue");
                            goodnessOfFit.DiscreteExpressions.Add(refParameter, expression);
                        }
                    }
                }
            }

            // The update runs only after all discrete expressions are set, so it sees the full set
            // of inputs.
            goodnessOfFit.Update(context);

            // Listeners are notified and the call waits for them before the reference is returned.
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("CreateGoodnessOfFit"));

            CreatedGoodnessOfFit.SetIfNotNull(goodnessOfFit.GetDataReference());
        }
    }
}
