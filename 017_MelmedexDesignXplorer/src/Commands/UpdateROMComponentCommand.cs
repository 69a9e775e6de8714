/*
 * Recomputes the outputs of a ROM component. Under a read lock it collects each input ROM
 * variable's value into a settings object keyed by variable ID, remembers the output variables and
 * binds the model. It then evaluates the model with an update evaluation outside any lock. Under a
 * write lock it reads each output's value back from that same settings object, stores it as the
 * variable's Value and signals that outputs were generated.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.DesignXplorer.Commands
{
    [Command(Name = "UpdateROMComponent",
           Namespace = "Parameters",
           Exposure = ExposureLevel.Protected)]
    public class UpdateROMComponentCommand : ICommand
    {
        #region Parameters

        [Parameter]
        public DataContainerReference Container;

        #endregion //Parameters
        #region Execute

        /// <summary>
        /// Updates the ROM Component with the recent changes to the input parameters.
        /// </summary>
        /// <param name="context">The IFullContext.</param>
        public void Execute(IFullContext context)
        {
            #region Variables

            // Holds the input values going into the evaluation and is read again afterwards for
            // the output values, by variable ID.
            IDXSettings parameterValues = new DXSettings();
            DataReference model = GetModelQuery.InvokeAndWait(context, Container);
            List<ROMVariableDataObject> outputs = new List<ROMVariableDataObject>();
            ModelDataObject romModel;
            ROMVariableDataObject romVariable;
            #endregion //Variables

            using (context.ContainerReadLock(Container))
            {
                //Set parameter values OR keep track of the outputs
                foreach (DataReference variable in context.Project.GetDataReferencesByType(Container, "ROMVariable"))
                {
                    romVariable = context.Project.Bind<ROMVariableDataObject>(variable);
                    if (romVariable.Input)
                    {
                        // Converts the stored quantity into the variable's data units, so the
                        // evaluator receives a plain number in those units.
                        Quantity defaultQuantity = romVariable.Value.ConvertUnit(romVariable.DataUnits, romVariable.QuantityName);
                        parameterValues.put_Setting(romVariable.ID, defaultQuantity.Value);
                    }
                    else
                    {
                        outputs.Add(romVariable);
                    }
                }
                romModel = context.Project.Bind<ModelDataObject>(model);
            }

            //Define the evaluation object
            IEvaluationObject evaluationObject = new EvaluationObject();
            evaluationObject.EvaluationType = enumEvaluatorAddlFlag.Update;
            // Only input variables were put into these settings; output values are looked up in
            // them after evaluation.
            evaluationObject.ParameterValues = parameterValues;

            // Evaluate the model
            romModel.Evaluate(evaluationObject);

            //Write updated output values
            using (context.ContainerWriteLock(Container))
            {
                foreach (ROMVariableDataObject romOutputVariable in outputs)
                {
                    // The setting is converted with the invariant culture, so a string value is
                    // parsed with a dot as the decimal separator; the number is taken to be in the
                    // output's data units.
                    Quantity result = new Quantity(Convert.ToDouble(parameterValues.get_Setting(romOutputVariable.ID),
                                                                    CultureInfo.InvariantCulture),
                                                   romOutputVariable.DataUnits);

                    romOutputVariable.SetProperty("Value", result);
                }

                //Signal that outputs are updated on the model
                context.Project.SignalOutputsGenerated(Container);
            }
        }
        #endregion //Execute
    }
}
