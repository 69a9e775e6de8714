/*
 * Holds the runtime state of one action in a workflow: input slots seeded from the definition's
 * default values, output slots starting at null, and one EventDefinition per event-marked
 * property. An input may hold a plain value or an IExpressionArgument, which is evaluated on each
 * read. SetInputValue keeps one Changed subscription per input, so a change in an expression
 * reaches OnPropertyChanged. Execute calls InternalExecute only when IsInputsValid holds;
 * subclasses put the work in InternalExecute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// An action of a workflow: its inputs hold values or expressions (operators, outputs of other
    /// actions), executing it sets its outputs and fires its events, which execute the actions
    /// attached to them.
    /// </summary>
    public class ActionInstance
    {
        public int Id { get; private set; }
        public string WorkflowName { get; private set; }
        public ActionDefinition Definition { get; private set; }
        public Dictionary<string, EventDefinition> Events { get; private set; }

        protected IDictionary<string, object> Inputs = new Dictionary<string, object>();
        protected IDictionary<string, object> Outputs = new Dictionary<string, object>();
        /// <summary>
        /// For each input, the handler subscribed to its current expression's Changed. It is kept
        /// so the next SetInputValue can unsubscribe exactly that delegate.
        /// </summary>
        private readonly Dictionary<string, EventHandler> inputHandlers = new Dictionary<string, EventHandler>();

        public ActionInstance(ActionDefinition definition, int id, string workflowName)
        {
            Definition = definition;
            Id = id;
            WorkflowName = workflowName;
            Events = new Dictionary<string, EventDefinition>();
            foreach (var item in Definition.Inputs)
            {
                // Dictionary.Add throws on a duplicate key, so input names in a definition must be
                // unique, and the same holds for outputs below.
                Inputs.Add(item.Name, item.DefaultValue);
            }
            foreach (var item in Definition.Outputs)
            {
                Outputs.Add(item.Name, null);
            }

            // Each property marked with EventDefinitionAttribute gets this instance's own event.
            foreach (var prop in GetType().GetProperties())
            {
                var attribute = prop.GetCustomAttribute<EventDefinitionAttribute>();
                if (attribute == null)
                    continue;
                var ev = new EventDefinition(definition.Category, attribute.Name, attribute.Description);
                // GetSetMethod(true) also returns a non-public setter, so an event property can be
                // read-only to callers and still be filled here.
                prop.GetSetMethod(true).Invoke(this, new object[] { ev });
                Events.Add(attribute.Name, ev);
            }
        }

        public virtual object GetInputExpression(string inputName)
        {
            object result = null;
            Inputs.TryGetValue(inputName, out result);
            return result;
        }

        public virtual object GetInputValue(string inputName)
        {
            object result = GetInputExpression(inputName);
            // An expression is evaluated at every read; for example, an ActionInstanceArgument
            // returns the other action's output as it is now.
            if (result is IExpressionArgument)
                result = (result as IExpressionArgument).GetValue();
            return result;
        }

        /// <summary>
        /// Values come in the order of Definition.Inputs and are computed lazily, when the sequence
        /// is enumerated rather than when this method is called.
        /// </summary>
        public IEnumerable<object> GetInputValues()
        {
            foreach (var item in Definition.Inputs)
            {
                yield return GetInputValue(item.Name);
            }
        }

        public virtual void SetInputValue(string inputName, object value)
        {
            // A name the definition does not list is ignored without error.
            if (!Inputs.ContainsKey(inputName))
                return;

            EventHandler oldHandler;
            // The previous expression is unsubscribed before it is overwritten; otherwise its
            // changes would keep raising OnPropertyChanged for this input.
            if (inputHandlers.TryGetValue(inputName, out oldHandler))
            {
                var oldArgument = Inputs[inputName] as IExpressionArgument;
                if (oldArgument != null)
                    oldArgument.Changed -= oldHandler;
                inputHandlers.Remove(inputName);
            }

            Inputs[inputName] = value;
            OnPropertyChanged(inputName);

            if (value is IExpressionArgument)
            {
                // The lambda captures inputName, so each subscription reports the input it belongs
                // to.
                EventHandler handler = (sender, arg) => { OnPropertyChanged(inputName); };
                (value as IExpressionArgument).Changed += handler;
                inputHandlers[inputName] = handler;
            }
        }

        public virtual object GetOutputValue(string outputName)
        {
            object result = null;
            Outputs.TryGetValue(outputName, out result);
            return result;
        }

        public virtual void SetOutputValue(string outputName, object value)
        {
            // Unlike SetInputValue, the indexer also adds names that the definition does not list.
            Outputs[outputName] = value;
        }

        public virtual void OnPropertyChanged(string name)
        {
        }

        public virtual bool IsInputsValid()
        {
            // Checks the stored expression, not its evaluated value, so an argument whose current
            // value is null still counts as set. An input whose default value is null stays
            // missing until it is set.
            return Definition.Inputs.All(i => GetInputExpression(i.Name) != null);
        }

        /// <summary>
        /// Runs the action; nothing is done while an input is missing.
        /// </summary>
        public virtual void Execute()
        {
            if (!IsInputsValid())
                return;

            InternalExecute();
        }

        protected virtual void InternalExecute()
        {
        }

        public virtual void AttachActionToEvent(string eventName, ActionInstance action)
        {
            // Throws KeyNotFoundException for an event name this instance lacks. Attaching the
            // same action twice makes it execute twice each time the event fires.
            Events[eventName].Instances.Add(new EventInstance(action));
        }

        public virtual IEnumerable<ActionInstance> GetActionsForEvent(string eventName)
        {
            return Events[eventName].Instances.Select(i => i.ActionInstance);
        }

        public virtual ActionInstance CreateRemoteInstance()
        {
            return new RemoteActionInstance(this);
        }
    }
}
