// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    [Command("DeleteParameter", Namespace = "Parameters")]
    public partial class DeleteParameterCommand : ICommand
    {
        [Parameter]
        public DataReference Parameter;

        public void Execute(IFullContext context)
        {
            ParameterEntity.Parameters(context.Project).Remove(context.Project.Bind<ParameterEntity>(Parameter));
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter)
        {
            context.InvokeAsync(new DeleteParameterCommand { Parameter = Parameter }).Wait();
        }
    }
}
