/*
 * Builds an operator definition from a reflected method, with FunctionOperatorInstance passed as
 * its instance type. Each method parameter becomes an input carrying the parameter's name and
 * type. The method's return type becomes the operator's result type. The method and the object
 * passed with it are kept for read-only access.
 */
using System;
using System.Reflection;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Generic
{
    [Serializable]
    public class FunctionOperatorDefinition : OperatorDefinition
    {
        private readonly MethodInfo _method;
        private readonly object _object;

        public FunctionOperatorDefinition(Core.Category category, string name, string description, object obj, MethodInfo method) 
            : base(category, typeof(FunctionOperatorInstance), name, description, method.ReturnType)
        {
            // Inputs follow the method's declared parameter order, each with an empty description
            // and null as its last argument.
            foreach (var x in method.GetParameters())
            {
                Inputs.Add(new InOutDefinition(x.Name, "", x.ParameterType, null));
            }

            _method = method;
            _object = obj;
        }

        protected FunctionOperatorDefinition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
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
