/*
 * Finds a simulation parameter by id and pushes a new value into it when a CAD-side change
 * arrives, but only for input parameters. The value is written only while the base design point is
 * active and only when it differs from the current value. Afterwards the parameter's modified flag
 * is cleared. If no parameter in its container was modified before this command ran, the container
 * is also marked as having no modified values. ParameterId, Value and SimulationConnection must
 * all be set before ExecuteCommand runs.
 */
using Melmedex.ParameterManager.Data;
using Melmedex.Simulation.Core.DataModel.Parameters;
using System;


using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands.Parameters
{
    #pragma warning disable
    [Command("SetCADParameter", Exposure=ExposureLevel.None, Namespace="Mechanical")]
    public partial class SetCADParameter : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// A null or empty id makes ExecuteCommand throw before any lookup is made.
        /// </summary>
        [Parameter]
        public string ParameterId;

        /// <summary>
        /// Cast to int, string or double according to the parameter's type, so its runtime type
        /// must match that type or the cast throws.
        /// </summary>
        [Parameter]
        public object Value;

        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter]
        public DataReference SimulationConnection;

        public override void ExecuteCommand(IFullContext context)
        {
            if (String.IsNullOrEmpty(ParameterId))
            {
                throw new InvalidOperationException(
                    Message.Format("Cannot change CAD parameter value in Mechanical addin because parameter id is null or empty."));
            }

            // An unknown id is only traced; the command then finishes without writing anything or
            // changing any flag.
            var paramObj = ParameterHelper.FindSimulationParameter(context, ParameterId, SimulationConnection);
            if (paramObj == null)
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Cannot find parameter for id: " + ParameterId + " in SetCADParameter command.");
            }
            else
            {
                // Set CAD parameter only for inputs
                var type = context.GetProperty<ParameterAccess>(paramObj.GetDataReference(), "Access");
                // Output and other non-input parameters are rejected with an exception before any
                // value is read.
                if (type != ParameterAccess.eSimulationParameterInput)
                {
                    throw new InvalidOperationException(
                    Message.Format("Error in SetCADParameter, Parameter for ParameterId is not an input parameter."));
                }

                var paraType = context.GetProperty<ParameterType>(paramObj.GetDataReference(), "Type");
                var currValue = context.GetProperty<object>(paramObj.GetDataReference(), "Value");

                // Read before any write, so the container check reflects the state before this
                // command's own change.
                var anyParameterModifiedInConatiner = ParameterHelper.AnyParameterValueModifiedInContainer(context,
                    paramObj.GetDataReference().Container);
                // Outside the base design point no value is written, but the flags below are still
                // cleared.
                if (context.Project.FileManager.IsBaseDesignPointActive())
                {
                    // Integers and strings are compared by value; for example, a current value of
                    // 3 and a Value of 3 skip the write.
                    if ((paraType == ParameterType.eSimulationParameterInteger && ((int)currValue != (int)Value)) ||
                        (paraType == ParameterType.eSimulationParameterString && ((string)currValue != (string)Value)))
                    {
                        SetParameterCommand.InvokeAndWait((IProtectedContext)context, paramObj.ParamDataRef,
                            Value.ToString());
                    }
                    else if ((paraType == ParameterType.eSimulationParameterDouble) && ((Melmedex.Core.Units.Quantity)currValue).Value != (double)Value)
                    {
                        // Doubles are compared on the quantity's magnitude only, ignoring its
                        // unit.
                        var dataRef = paramObj.GetDataReference();
                        var expressionType = context.GetProperty<ExpressionType>(paramObj.ParamDataRef, "ExpressionType");
                        // A double is pushed only when its expression is Simple; derived
                        // expressions are left untouched.
                        if (expressionType == ExpressionType.Simple)
                        {
                            var parameterValue = context.GetProperty<Melmedex.Core.Units.Quantity>(dataRef, "Value");
                            // The new quantity keeps the current unit; for example, a current
                            // value of 10 mm and a Value of 12.5 give 12.5 mm.
                            var paramValueQuantity = new Melmedex.Core.Units.Quantity((double)Value, parameterValue.Unit);
                            SetParameterCommand.InvokeAndWait((IProtectedContext)context, paramObj.ParamDataRef,
                                paramValueQuantity.ToString());
                        }
                    }
                }

                // Cleared even when no value was written.
                paramObj.IsParameterValueModified = false;
                if (!anyParameterModifiedInConatiner)
                {
                    ParameterHelper.SetNoParameterValuesModifiedInContainer(context,
                        paramObj.GetDataReference().Container);
                }
            }
        }

        /// <summary>
        /// Left empty, so all argument checks happen inside ExecuteCommand.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
#pragma warning restore
