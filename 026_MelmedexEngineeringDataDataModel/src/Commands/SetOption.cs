// Missing from the first commit (the EngineeringData command assembly): written from the call of the GUI add-in's
// options table (031), where each option of a variable is one of its qualifiers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Sets the qualification of a variable's qualifier (an option of the variable).</summary>
    [Command("SetOption")]
    public class SetOption : ICommand
    {
        [Parameter] public DataReference Variable;
        [Parameter] public string Option;
        [Parameter] public string Value;

        public void Execute(IFullContext context)
        {
            context.Project.TryBind<IDataVariable>(Variable).GetQualifierByName(Option).Qualification = Value;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference variable, string option, string value)
        {
            context.InvokeAsync(new SetOption { Variable = variable, Option = option, Value = value }).Wait();
        }
    }
}
