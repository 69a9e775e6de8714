// Stand-in of the host tabular-data commands (see README): plain working replacement, written from the EngineeringData callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Commands
{
    /// <summary>Changes a qualifier of an entity's table (e.g. a property's "Number of Terms").</summary>
    [Command("SetTabularDataQualifier")]
    public partial class SetTabularDataQualifier : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string QualifierName;
        [Parameter] public string Qualification;

        public void Execute(IFullContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(Entity);
            IQualifier qualifier = table.GetQualifierByName(QualifierName);
            if (qualifier == null) throw new System.ArgumentException("no qualifier " + QualifierName, "QualifierName");
            qualifier.Qualification = Qualification;
        }
    }
}
