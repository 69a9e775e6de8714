// Stand-in of the host framework (see README): plain working replacement, written from its callers (a journal line
// that sets an entity's property, as the host's journal sets one: 017's optimization criteria).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>The command that sets a property of an entity, as a journal invokes it by name.</summary>
    [Command("SetEntityProperty")]
    public partial class SetEntityPropertyCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string PropertyName;

        [Parameter]
        public object Value;

        public void Execute(IFullContext context)
        {
            InvokeAndWait(context, Entity, PropertyName, Value);
        }
    }
}
