// Stand-in of the host tabular-data commands (see README): plain working replacement, written from the EngineeringData callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Commands
{
    /// <summary>
    /// Changes a qualifier (e.g. "Number of Terms") of an entity's table, or of one of its variables when
    /// VariableName is given. The sheet and its qualifiers name the table as the journal records it.
    /// </summary>
    [Command("SetTabularDataQualifier")]
    public partial class SetTabularDataQualifier : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter(IsOptional = true)] public string SheetName;
        [Parameter(IsOptional = true)] public Dictionary<string, string> SheetQualifiers;
        [Parameter(IsOptional = true)] public string VariableName;
        [Parameter(IsOptional = true)] public Dictionary<string, string> VariableQualifiers;
        [Parameter] public string QualifierName;
        [Parameter] public string Qualification;

        public void Execute(IFullContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(Entity);
            IDataVariable variable = VariableName == null ? null : table.GetVariableByType(VariableName);
            if (VariableName != null && variable == null) throw new System.ArgumentException("no variable " + VariableName, "VariableName");
            IQualifier qualifier = variable != null ? variable.GetQualifierByName(QualifierName) : table.GetQualifierByName(QualifierName);
            if (qualifier == null) throw new System.ArgumentException("no qualifier " + QualifierName, "QualifierName");
            qualifier.Qualification = Qualification;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference entity, string sheetName, Dictionary<string, string> sheetQualifiers,
            string variableName, Dictionary<string, string> variableQualifiers, string qualifierName, string qualification)
        {
            context.InvokeAsync(new SetTabularDataQualifier
            {
                Entity = entity, SheetName = sheetName, SheetQualifiers = sheetQualifiers, VariableName = variableName,
                VariableQualifiers = variableQualifiers, QualifierName = qualifierName, Qualification = qualification
            }).Wait();
        }
    }
}
