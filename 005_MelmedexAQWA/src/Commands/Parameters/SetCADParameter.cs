/*
 * Sets the value of an AQWA input parameter on request from the CAD side. The command finds the
 * parameter by id through the simulation connection, rejects any parameter that is not an input,
 * and sends a changed value through SetParameterCommand. Integers and strings are compared and
 * sent as text, while a double is wrapped in a Quantity that keeps the parameter's current unit.
 * The parameter's modified flag is then cleared, and if no parameter in its container was flagged
 * as modified beforehand, the whole container is reset to unmodified.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.AQWA.DataModel.Parameters;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ParameterManager.Commands;
using System;
using Melmedex.Core.Units;

namespace Melmedex.AQWA.Commands.Parameters
{
    [Command( "SetCADParameter", Namespace = "AQWA", Exposure = ExposureLevel.Hidden )]
    public class SetCADParameter : CommandHelper
    {
        [Parameter]
        public string ParameterId;

        [Parameter]
        public object Value;

        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter]
        public DataReference SimulationConnection;

        /// <summary>
        /// The function that actually executes the command behavior.
        /// </summary>
        public override void ExecuteCommand( IFullContext context )
        {
            if ( string.IsNullOrEmpty( ParameterId ) )
            {
                throw new InvalidOperationException( Message.Format( "Cannot change CAD parameter value in AQWA addin because parameter id is null or empty." ) );
            }

            // get parameter
            DynamicParameterObject param = ParameterHelper.FindAQWAParameter( context, ParameterId, SimulationConnection );

            // An id that matches no parameter ends the command quietly, without an error.
            if ( param == null )
            {
                return;
            }

            ParameterAccess access = DataModelHelper.GetProperty<ParameterAccess>( context, param.GetDataReference(), "Access" );
            if ( access != ParameterAccess.eAQWAParameterInput )
            {
                throw new InvalidOperationException( Message.Format( "Error in SetCADParameter, Parameter for ParameterId is not an input parameter." ) );
            }

            ParameterType type = DataModelHelper.GetProperty<ParameterType>( context, param.GetDataReference(), "Type" );
            object previousValue = DataModelHelper.GetProperty<object>( context, param.GetDataReference(), "Value" );

            // This is read before the value is set, because setting the value may flag the
            // container as modified; the earlier state decides the reset at the end.
            bool anyParameterValueModified = ParameterHelper.AnyParameterValueModifiedInContainer( context, param.GetDataReference().Container );

            // The casts need Value to be boxed as the type that matches the parameter type, or
            // they throw. An equal value sends no command.
            if ( ( type == ParameterType.eAQWAParameterInteger && ( int ) previousValue != ( int ) Value ) || ( type == ParameterType.eAQWAParameterString && ( string ) previousValue != ( string ) Value ) )
            {
                SetParameterCommand.InvokeAndWait( context, param.ParamDataRef, Value.ToString() );
            }
            else if ( type == ParameterType.eAQWAParameterDouble && ( ( Quantity ) previousValue ).Value != ( double ) Value )
            {
                // Only the number is compared. The unit comes from the current value, so a Value
                // of 2.5 on a parameter holding 1.0 in some unit is sent as 2.5 in that same unit.
                DataReference paramValueRef = param.GetDataReference();
                Quantity quantity = DataModelHelper.GetProperty<Quantity>( context, paramValueRef, "Value" );
                Quantity newQuantity = new Quantity( ( double ) Value, quantity.Unit );
                SetParameterCommand.InvokeAndWait( context, param.ParamDataRef, newQuantity.ToString() );
            }

            // This is cleared whether or not a new value was sent.
            param.IsParameterValueModified = false;

            // as it's set cad parameter value, set all should be false after set in container
            if ( !anyParameterValueModified )
            {
                ParameterHelper.SetNoParameterValuesModifiedInContainer( context, param.GetDataReference().Container );
            }
        }

        /// <summary>
        /// There are no checks here; ParameterId is checked when the command runs.
        /// </summary>
        public override void ValidateArguments( IFullContext context )
        {
        }
    }
}
