/*
 * Represents one configured use of an operator. It is built from an OperatorDefinition and seeds
 * one input slot per declared input with that input's default value. Inputs may hold plain values
 * or other IExpressionArgument objects, so operators nest into expression trees. GetValue returns
 * null unless every stored input is non-null; otherwise it defers to InternalGetValue, which
 * subclasses override. SetInputValue keeps one Changed subscription per input, so a change lower
 * in the tree is raised again as this instance's own Changed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.ACT.Language.Core
{
    public class OperatorInstance : IExpressionArgument
    {
        public int Id { get; private set; }
        public string WorkflowName { get; private set; }
        public OperatorDefinition Definition { get; private set; }
        public Dictionary<string, EventDefinition> Events { get; private set; }

        /// <summary>
        /// The keys are fixed at construction from Definition.Inputs, and SetInputValue ignores any
        /// other name, so an instance never gains inputs its definition lacks.
        /// </summary>
        protected IDictionary<string,object> Inputs = new Dictionary<string,object>();
        protected IDictionary<string, object> Outputs = new Dictionary<string, object>();
        /// <summary>
        /// Holds the lambda currently subscribed to each input's argument, so the subscription can
        /// be removed when that input is replaced.
        /// </summary>
        private readonly Dictionary<string, EventHandler> inputHandlers = new Dictionary<string, EventHandler>();

        public OperatorInstance(OperatorDefinition definition, int id,string workflowName)
        {
            Definition = definition;
            Id = id;
            WorkflowName = workflowName;
            // Dictionary.Add throws on a repeated key, so input names must be unique within a
            // definition.
            foreach (var item in Definition.Inputs)
            {
                Inputs.Add(item.Name, item.DefaultValue);
            }
        }

        /// <summary>
        /// Returns the stored object unevaluated; an unknown name and an input whose stored value
        /// is null both give null.
        /// </summary>
        public virtual object GetInputExpression(string inputName)
        {
            object result = null;
            if (!Inputs.TryGetValue(inputName, out result))
                return null;

            return result;
        }

        public IEnumerable<object> GetInputExpressions()
        {
            foreach (var item in Definition.Inputs)
            {
                yield return GetInputExpression(item.Name);
            }
        }



        /// <summary>
        /// Evaluates one level only: a stored IExpressionArgument is replaced by its GetValue
        /// result, and a plain value is returned as stored.
        /// </summary>
        public virtual object GetInputValue(string inputName)
        {
            object result = null;
            if (!Inputs.TryGetValue(inputName, out result))
                return null;


            if (result is IExpressionArgument)
                result = (result as IExpressionArgument).GetValue();

            return result;

        }

        public IEnumerable<object> GetInputValues()
        {
            foreach (var item in Definition.Inputs)
            {
                yield return GetInputValue(item.Name);
                
            }
        }

        /// <summary>
        /// The old handler is detached first; otherwise the replaced argument would keep raising
        /// Changed on this instance.
        /// </summary>
        public virtual void SetInputValue(string inputName, object value)
        {
            if (!Inputs.ContainsKey(inputName))
                return;

            EventHandler oldHandler;
            if (inputHandlers.TryGetValue(inputName, out oldHandler))
            {
                var oldArgument = Inputs[inputName] as IExpressionArgument;
                if (oldArgument != null)
                    oldArgument.Changed -= oldHandler;
                inputHandlers.Remove(inputName);
            }

            Inputs[inputName] = value;
            OnPropertyChanged(inputName);

            

            if(value is IExpressionArgument)
            {
                // The lambda captures inputName, so each input gets its own handler and a nested
                // change is reported for that input.
                EventHandler handler = (sender, arg) => { OnPropertyChanged(inputName); };
                (value as IExpressionArgument).Changed += handler;
                inputHandlers[inputName] = handler;
            }
        }

        #region IPropertyExpressionValue

        public event EventHandler Changed;
        /// <summary>
        /// The name is not forwarded: every input change raises the same Changed event with empty
        /// EventArgs.
        /// </summary>
        public virtual void OnPropertyChanged(string name)
        {

            Changed?.Invoke(this, new EventArgs());
        }

        #endregion

        /// <summary>
        /// Checks stored expressions, not their values, so an input holding an operator that
        /// evaluates to null still passes.
        /// </summary>
        public virtual bool IsInputsValid()
        {
            foreach (var item in GetInputExpressions())
            {
                if (item == null)
                    return false;
            }

            return true;
        }

        public virtual object InternalGetValue()
        {
            return null;
        }

        /// <summary>
        /// For example, with inputs A=5 and B=null, IsInputsValid fails on B and null is returned
        /// without calling InternalGetValue.
        /// </summary>
        public virtual object GetValue()
        {
            if (!IsInputsValid())
                return null;

            return InternalGetValue();
        }

        public virtual OperatorInstance CreateRemoteInstance()
        {
            return new RemoteOperatorInstance(this);
        }

    }
}
