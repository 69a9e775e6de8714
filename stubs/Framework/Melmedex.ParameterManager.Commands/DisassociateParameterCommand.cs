// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Detaches a parameter from the entity property it stood for.</summary>
    [Command("DisassociateParameter", Namespace = "Parameters")]
    public partial class DisassociateParameterCommand : ICommand
    {
        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string Property;

        public void Execute(IFullContext context)
        {
            ParameterEntity parameter = context.Project.Bind<ParameterEntity>(Parameter);
            if (Equals(parameter.Entity, Entity) && parameter.Property == Property)
                parameter.Entity = null;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, DataReference Entity, string Property)
        {
            context.InvokeAsync(new DisassociateParameterCommand { Parameter = Parameter, Entity = Entity, Property = Property }).Wait();
        }
    }
}
