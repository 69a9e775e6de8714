// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Sets an input parameter's value in a design point (the stand-in has only the current one).</summary>
    [Command("SetParameterInDesignPoint", Namespace = "Parameters")]
    public partial class SetParameterInDesignPointCommand : ICommand
    {
        [Parameter]
        public DataReference DesignPoint;

        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public string Expression;

        public void Execute(IFullContext context)
        {
            if (!DesignPoint.Equals(DesignPointEntity.Active(context.Project).GetDataReference()))
                throw new ArgumentException(DesignPoint + " is not the current design point.");
            ParameterValues.Set(context.Project, context.Project.Bind<ParameterEntity>(Parameter), Expression);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference DesignPoint, DataReference Parameter, string Expression)
        {
            context.InvokeAsync(new SetParameterInDesignPointCommand { DesignPoint = DesignPoint, Parameter = Parameter, Expression = Expression }).Wait();
        }
    }
}
