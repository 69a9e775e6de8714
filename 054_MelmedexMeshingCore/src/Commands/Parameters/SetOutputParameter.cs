using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.DataModel.Parameters;

namespace Melmedex.Meshing.Core.Commands.Parameters
{
	[Command("SetOutputParameter", Namespace = "Meshing", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.eExpert)]
	public partial class SetOutputParameter : CommandHelper
	{
		/// <summary>
		/// The unique parameter identifier (camId).  This identifier should be in the simulation_parameters
		/// collection of the addin collections manager for a design point.
		/// </summary>
		[Parameter]
		public string ParameterId;

		/// <summary>
		/// The value to set.
		/// </summary>
		[Parameter]
		public object Value;

		/// <summary>
		/// The units to set (if you wish to modify units).
		/// </summary>
		[Parameter]
		public string Units;

		/// <summary>
		/// A reference to the addin collections manager object for the model
		/// </summary>
		[Parameter]
		public DataReference SimulationConnection;

		/// <inheritdoc/>
		public override void ExecuteCommand(IFullContext context)
		{
			// A null or empty id is rejected here, before any lookup is attempted.
			if ((ParameterId?.Length ?? 0) == 0)
			{
				throw new InvalidOperationException(
					Message.Format(
						"Cannot change output parameter value in Meshing addin because parameter id is null or empty."));
			}
			DynamicParameterObject parameter = ParameterHelper.FindSimulationParameter(context, ParameterId, SimulationConnection);
			// The cast forces a reference null check. A missing parameter is only traced as a
			// warning, and the command then does nothing.
			if ((object)parameter == null)
			{
				AddinTracing.WriteLineIf(
					AddinTracing.MessageTracing.Warning,
					"Cannot find parameter for id: " + ParameterId + " in SetOutputParameter command.");
				return;
			}
			ParameterAccess access = DataModelHelper.GetProperty<ParameterAccess>(context, parameter.GetDataReference(), "Access");
			// Only parameters with output access may be written by this command.
			if (access != ParameterAccess.eSimulationParameterOutput)
			{
				throw new CommandArgumentException(Message.Format("Error in SetOutputParameter, Parameter for ParameterId is not an Output parameter."));
			}
			ParameterType type = DataModelHelper.GetProperty<ParameterType>(context, parameter.GetDataReference(), "Type");
			object currentValue = DataModelHelper.GetProperty<object>(context, parameter.GetDataReference(), "Value");
			// Integer and string values are written only when they differ from the stored one.
			// Value must hold the same type as the parameter or the cast throws.
			if (type == ParameterType.eSimulationParameterInteger && (int)currentValue != (int)Value
				|| type == ParameterType.eSimulationParameterString && (string)currentValue != (string)Value)
			{
				DataModelHelper.SetProperty<object>(context, parameter.GetDataReference(), "Value", Value);
				return;
			}
			else if (type == ParameterType.eSimulationParameterDouble)
			{
				var dataRef = parameter.GetDataReference();
				var currentQuantity = DataModelHelper.GetProperty<Melmedex.Core.Units.Quantity>(context, dataRef, "Value");
				var newQuantity = new Melmedex.Core.Units.Quantity((double)Value, Units);
				// The stored unit is kept. For example, 2.5 given in "m" against a stored "mm"
				// value is written as 2500 mm.
				newQuantity = newQuantity.ConvertUnit(currentQuantity.Unit);
				// The converted value is compared, with a relative tolerance, so tiny
				// floating-point differences do not cause a rewrite.
				if (Melmedex.Math.Compare.EqualRelative(currentQuantity.Value, newQuantity.Value))
				{
					return;
				}
				DataModelHelper.SetProperty<Melmedex.Core.Units.Quantity>(context, dataRef, "Value", newQuantity);
			}
		}

		/// <inheritdoc/>
		public override void ValidateArguments(IFullContext context)
		{
		}
	}
}
