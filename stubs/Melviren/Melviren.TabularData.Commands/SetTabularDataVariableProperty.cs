// Stand-in of the host tabular-data commands (see README): plain working replacement, written from the EngineeringData callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Commands
{
    /// <summary>Sets a property (Unit, Dependent, ParameterValue, ...) of one variable of an entity's table.</summary>
    [Command("SetTabularDataVariableProperty")]
    public partial class SetTabularDataVariableProperty : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string VariableName;
        [Parameter] public string PropertyName;
        [Parameter] public object Value;

        public void Execute(IFullContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(Entity);
            IDataVariable variable = table.GetVariableByType(VariableName);
            System.Reflection.PropertyInfo property = typeof(IDataVariable).GetProperty(PropertyName);
            if (variable == null || property == null) throw new System.ArgumentException("no " + VariableName + "." + PropertyName);
            property.SetValue(variable, System.Convert.ChangeType(Value, property.PropertyType), null);
        }
    }
}
