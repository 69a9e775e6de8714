/*
 * Runs a Python function held by its definition as a workflow action, passing the action's input
 * values in their listed order as positional arguments through the scope's engine and discarding
 * any return value.
 */
using System.Linq;
using Melmedex.ACT.Language.Core;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core.Language
{
    public class PythonFunctionAsActionInstance : ActionInstance
    {
        public PythonFunctionAsActionInstance(ActionDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }
        
        protected override void InternalExecute()
        {
            var def = Definition as PythonFunctionAsActionDefinition;
            def.Scope.Engine.Operations.Invoke(def.Function, GetInputValues().ToArray());
        }
    }
}
