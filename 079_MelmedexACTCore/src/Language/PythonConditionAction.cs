using Melmedex.ACT.Language.Core;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core.Language
{
    /// <summary>
    /// Python action definition
    /// </summary>
    public class PythonConditionAction : ActionInstance
    {
        /// <summary>
        /// This is cached for the whole process and rebuilt when a call passes a different scope.
        /// </summary>
        private static PythonActionDefinition _definition;

        /// <summary>
        /// Gets the definition of a custom python action that can be used in WorkflowPython.Main().
        /// </summary>
        /// <param name="scope">Python script scope in which the code must be run.</param>
        /// <returns>The action definition, can been registered in Language Repository.</returns>
        public static ActionDefinition GetCustomDefinition(ScriptScope scope)
        {
            if(_definition == null || _definition.Scope != scope)
            {
                // Create a new action definition
                var def = new PythonActionDefinition(Repository.GetOrCreate().FindCategory("Statements"), typeof(PythonConditionAction), "PythonCondition", "Python condition.");
                def.Inputs.Add(new InOutDefinition("Condition", "Condition value.", typeof(string), null));
                def.Scope = scope;
                _definition = def;
            }
            return _definition;
        }

        /// <summary>
        /// Gets the event sent when the expression is evaluated to true.
        /// </summary>
        [EventDefinitionAttribute("Then", Description = "Called if the condition is true.")]
        public EventDefinition Then { get; internal set; }

        /// <summary>
        /// Gets the event sent when the expression is evaluated to false.
        /// </summary>
        [EventDefinitionAttribute("Else", Description = "Called if the condition is false.")]
        public EventDefinition Else { get; internal set; }
        
        public PythonConditionAction(ActionDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        protected override void InternalExecute()
        {
            var expression = (string)GetInputValue("Condition");
            var scope = ((PythonActionDefinition) Definition).Scope;

            // The expression must evaluate to a .NET bool; any other result, None included, makes
            // this cast throw instead of counting as false.
            bool value = (bool)scope.Engine.Execute(expression, scope);
            if (value)
            {
                Then.Fire();
            }
            else
            {
                Else.Fire();
            }
        }
    }
}
