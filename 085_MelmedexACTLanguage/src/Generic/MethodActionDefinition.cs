/*
 * Builds an action definition from a reflected method, with MethodActionInstance passed as its
 * instance type. Parameters become inputs in declared order. A single output named "Return"
 * carries the method's return type. The method and its accompanying object are stored and exposed
 * read-only.
 */
using System;
using System.Reflection;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Generic
{
    [Serializable]
    public class MethodActionDefinition : ActionDefinition
    {
        private readonly MethodInfo _method;
        private readonly object _object;

        public MethodActionDefinition(Core.Category category, string name, string description, object obj, MethodInfo method) 
            : base(category, typeof(MethodActionInstance), name, description)
        {
            foreach (var x in method.GetParameters())
            {
                Inputs.Add(new InOutDefinition(x.Name, "", x.ParameterType, null));
            }

            // This output is added even for a void method, whose ReturnType is System.Void, so
            // every action built here has exactly one output.
            Outputs.Add(new InOutDefinition("Return", "Return value.", method.ReturnType, null));

            _method = method;
            _object = obj;
        }

        protected MethodActionDefinition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public MethodInfo MethodInfo
        {
            get { return _method; }
        }

        public object Object
        {
            get { return _object; }
        }
    }
}
