// Missing from the first commit: the parameter switch of the detail view's Parameter cells, written from the detail
// model's call; the parameters are the framework's.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.EngineeringData.Gui
{
	public abstract partial class Util
	{
		/// <summary>Exposes a property ("ParameterValue", "Scale", "Offset") of the table's variable of that type as an
		/// input parameter, or takes the parameters off it.</summary>
		internal static void ParameterizeVariable(IProtectedContext context, string variableType, string propertyName, DataReference propertyData, bool parameterize)
		{
			IVariableTable table = context.Project.TryBind<IVariableTable>(propertyData);
			DataReference variable = DataModel.Addin.GetVariableDataReference(table.GetVariableByType(variableType));
			if (!parameterize)
			{
				foreach (DataReference parameter in GetParametersForEntityPropertyQuery.InvokeAndWait(context, variable, propertyName).ToList())
					DisassociateParameterCommand.InvokeAndWait(context, parameter, variable, propertyName);
			}
			else if (!IsEntityPropertyParameterizedQuery.InvokeAndWait(context, variable, propertyName))
				CreateInputParameterCommand.InvokeAndWait(context, variableType, variable, propertyName);
		}
	}
}
