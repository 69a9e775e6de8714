// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Makes a parameter stand for an entity property.</summary>
    [Command("AssociateParameter", Namespace = "Parameters")]
    public partial class AssociateParameterCommand : ICommand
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
            parameter.Entity = Entity;
            parameter.Property = Property;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, DataReference Entity, string Property)
        {
            context.InvokeAsync(new AssociateParameterCommand { Parameter = Parameter, Entity = Entity, Property = Property }).Wait();
        }
    }
}
