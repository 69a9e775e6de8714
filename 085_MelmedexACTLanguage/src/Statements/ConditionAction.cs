/*
 * Branching action in the "Statements" category: it reads a boolean input and fires exactly one of
 * two events, Then when true and Else when false. Its definition is created on the first
 * GetDefinition call and cached in a static field.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Statements
{
    public class ConditionAction : ActionInstance
    {
        #region Definition
        static private ActionDefinition _definition;
        static public ActionDefinition GetDefinition()
        {
            if (_definition == null)
            {
                _definition = new ActionDefinition(Repository.GetOrCreate().FindCategory("Statements"), typeof(ConditionAction), "Condition", 
                    "Condition.");
                _definition.Inputs.Add(new InOutDefinition("Condition", "Condition value.", typeof(Boolean)));
            }
            return _definition;
        }
        #endregion

        /// <summary>
        /// Then and Else are the two branches fired from InternalExecute; their setters are
        /// internal.
        /// </summary>
        [EventDefinition("Then", Description = "Called if the condition is true.")]
        public EventDefinition Then { get; internal set; }
        [EventDefinition("Else", Description = "Called if the condition is false.")]
        public EventDefinition Else { get; internal set; }

        public ConditionAction(ActionDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName) { }

        #region Process
        protected override void InternalExecute()
        {
            // Unboxing cast: a null input throws NullReferenceException and a non-bool value
            // throws InvalidCastException, so neither branch fires.
            bool condition = (bool)GetInputValue("Condition");
            if (condition)
            {
                Then.Fire();
            }
            else
            {
                Else.Fire();
            }
        }
        #endregion // Process
    }
}
