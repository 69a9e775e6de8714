/*
 * Looping action in the "Statements" category that walks an enumerable input. For each item it
 * first writes the item to the "IteratorValue" output and then fires Iterator, so whatever the
 * event triggers reads the current item. For example, with [1, 2, 3] the output is set to 1 and
 * the event fires, then 2, then 3, and the output keeps 3 afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Statements
{
    public class LoopAction : ActionInstance
    {
        #region Definition
        static private ActionDefinition _definition;
        static public ActionDefinition GetDefinition()
        {
            if (_definition == null)
            {
                _definition = new ActionDefinition(Repository.GetOrCreate().FindCategory("Statements"), typeof(LoopAction), "Loop",
                    "Loop.");
                // Non-generic IEnumerable accepts any collection; a string is iterated character
                // by character.
                _definition.Inputs.Add(new InOutDefinition("Enumerable", "Enumerable on which to iterate.", typeof(IEnumerable)));
                _definition.Outputs.Add(new InOutDefinition("IteratorValue", "Current value.", typeof(Object)));
            }
            return _definition;
        }
        #endregion

        [EventDefinition("Iterator", Description = "Called for each item of the loop.")]
        public EventDefinition Iterator { get; internal set; }

        public LoopAction(ActionDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName) { }

        #region Process
        protected override void InternalExecute()
        {
            // An input that is null or not enumerable becomes null, and the foreach throws
            // NullReferenceException.
            IEnumerable enumerable = GetInputValue("Enumerable") as IEnumerable;

            // An empty enumerable never fires Iterator and leaves the output unchanged.
            foreach (var value in enumerable)
            {
                SetOutputValue("IteratorValue", value);
                Iterator.Fire();
            }
        }
        #endregion // Process
    }
}
