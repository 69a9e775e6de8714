using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.Meshing.Core.Commands.Parameters
{
    /// <summary>
    /// Sets the value of a simulation input parameter from a new design value, then clears the
    /// parameter's modified flags.
    /// </summary>
    [Command("SetCADParameter", Namespace = "Meshing", Exposure = ExposureLevel.Device)]
    public partial class SetCADParameter : CommandHelper
    {
        [Parameter]
        public String ParameterId;

        [Parameter]
        public object Value;

        [Parameter]
        public DataReference SimulationConnection = null;

        /// <summary>
        /// Changes the value of a CAD Parameter depending upon change in the value of a Simulation parameter.
        /// </summary>
        /// <param name="context"> Command context in which to operate </param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Parameter id can't be null or empty.
            if (string.IsNullOrEmpty(ParameterId))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot change CAD parameter value in Mechanical addin because parameter id is null or empty."));
            }

            // Find the simulation parameter in the current model.
            DynamicParameterObject paramObject = ParameterHelper.FindSimulationParameter(context, ParameterId,
                                                                                          SimulationConnection);

            // Simulation Parameter not found in the current model. Do nothing.
            if (paramObject == null)
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                         "Cannot find parameter for id: " + ParameterId +
                                         " in SetCADParameter command.");
                // A parameter missing from the model is not an error. The command leaves all
                // modified flags untouched in that case.
                return;
            }

            // Get the parameter access and make sure it's an input parameter.
            ParameterAccess paramAccess = DataModelHelper.GetProperty<ParameterAccess>(context,
                                                                                        paramObject.GetDataReference(),
                                                                                        "Access");

            // If the parameter is a simulation output parameter, the value cannot be set.
            if (paramAccess != ParameterAccess.eSimulationParameterInput)
            {
                // Only simulation input parameters can be set. Any other access kind stops the
                // command before anything is read or written.
                throw new InvalidOperationException(
                    Melmedex.Core.Locale.Message.Format("Error in SetCADParameter, Parameter for ParameterId is not an input parameter."));
            }

            // The CAD parameter will be set only if the value has been changed in the simulation parameter.
            ParameterType paramType = DataModelHelper.GetProperty<ParameterType>(context,
                                                                                 paramObject.GetDataReference(), "Type");

            // Get the simulation parameter's value.
            object paramValue = DataModelHelper.GetProperty<object>(context, paramObject.GetDataReference(), "Value");

            // Captured before any write, so the container check below reflects the state before
            // this command's own update.
            bool anyParameterValueModifiedInContainer = ParameterHelper.AnyParameterValueModifiedInContainer(context,
                                                                    paramObject.GetDataReference().Container);
            
            // Make sure simulation parameter value is different from user provided value.
            // If they are same, then there's no need to update the parameter in the schematic.
            // We don't want to do that because it can trigger unnecessary cache invalidations.
            if (context.Project.FileManager.IsBaseDesignPointActive())
            {
                // Writes happen only for the base design point, and only when the value differs,
                // so that identical values cause no cache invalidation.
                if (paramType == ParameterType.eSimulationParameterInteger &&
                    ((int)paramValue != (int)Value) ||
                    paramType == ParameterType.eSimulationParameterString &&
                    ((string)paramValue != (string)Value))
                {
                    // The value is handed over as text, so Value's ToString form is what gets
                    // stored.
                    SetParameterCommand.InvokeAndWait(context, paramObject.ParamDataRef, Value.ToString());
                }
                else if ((paramType == ParameterType.eSimulationParameterQuantity) && ((Quantity)paramValue).Value != (double)Value)
                {
                    // The current value is read again here to get its unit.
                    var paramRef = paramObject.GetDataReference();
                    Quantity currentValue = DataModelHelper.GetProperty<Quantity>(context, paramRef, "Value");
                    // Only the number comes from the caller and the unit stays as stored. For
                    // example, a current value of 5 mm with Value 7.0 is written as 7 mm.
                    var quantityToSet = new Quantity((double)Value, currentValue.Unit);
                    SetParameterCommand.InvokeAndWait(context, paramObject.ParamDataRef, quantityToSet.ToString());
                }
            }

            // Cleared whether or not a write happened, including when the base design point is not
            // active.
            paramObject.IsParameterValueModified = false;

            // The container's flags are reset only if no parameter in it was modified before this
            // command ran. Otherwise other pending modifications stay marked.
            if (!anyParameterValueModifiedInContainer)
            {
                ParameterHelper.SetNoParameterValuesModifiedInContainer(context,
                                                                        paramObject.GetDataReference().Container);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
