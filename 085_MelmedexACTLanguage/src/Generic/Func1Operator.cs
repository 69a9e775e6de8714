/*
 * Operator in the "Generic" category that applies a function passed as one input to a second input
 * and returns the result. Its definition is built on the first GetDefinition call and cached in a
 * static field, with the category looked up from the repository singleton.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Generic
{
    public class Func1Operator : OperatorInstance
    {
        #region Definition
        static private OperatorDefinition _definition;
        static public OperatorDefinition GetDefinition()
        {
            if (_definition == null)
            {
                _definition = new OperatorDefinition(Repository.GetOrCreate().FindCategory("Generic"), typeof(Func1Operator), "Func1",
                    "Function with one argument.", typeof(object));
                
                // The names "Function" and "Arg1" must match the names InternalGetValue reads.
                _definition.Inputs.Add(new InOutDefinition("Function", "Function.", typeof(Func<object, object>)));
                _definition.Inputs.Add(new InOutDefinition("Arg1", "First argument.", typeof(object)));
            }
            return _definition;
        }
        #endregion

        public Func1Operator(OperatorDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName) { }
        
        #region Process
        public override object InternalGetValue()
        {
            // A value that is not a Func<object, object> becomes null here, and calling it then
            // throws NullReferenceException.
            Func<object, object> func = GetInputValue("Function") as Func<object, object>;
            object arg1 = GetInputValue("Arg1");
            return func(arg1);
        }
        #endregion // Process
    }
}
