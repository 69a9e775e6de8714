/*
 * Describes a reflected method for completion. Each constructor can close an open generic method
 * over supplied type arguments, then exposes its parameters, its generic arguments and a prototype
 * string. The first constructor builds parameter descriptors from the method it is given. The
 * second reuses another descriptor's parameter list and generic flag, so a generic method can be
 * described open first and closed later. Methods sort against each other by a key built from names
 * and types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.ACT.ReflectionExtension;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public class MethodDescriptor : MemberDescriptor
    {
        private readonly List<ParameterDescriptor> _parameters;
        private readonly bool _containsGenericParameters;
        private readonly List<TypeDescriptor> _genericParameters;
        private readonly MethodInfo _methodInfo;

        /// <summary>
        /// The closing step runs twice in the base call, once for the member and once to read its
        /// return type, because a base initializer cannot keep a local.
        /// </summary>
        public MethodDescriptor(MethodInfo methodInfo, List<Type> genericArguments = null)
            : base(ConstructGenericMethodInfo(methodInfo, genericArguments), ConstructGenericMethodInfo(methodInfo, genericArguments).ReturnType)
        {
            _methodInfo = (MethodInfo)MemberInfo;

            _parameters = new List<ParameterDescriptor>();

            // Read from the method as passed in, so it describes that method rather than the one
            // closed over the generic arguments.
            _containsGenericParameters = methodInfo.ContainsGenericParameters;

            ParameterInfo[] parameterInfos = methodInfo.GetParameters();
            foreach (ParameterInfo parameterInfo in parameterInfos)
            {
                // IronPython's CodeContext parameters are left out, so they never appear among the
                // proposed parameters.
                if (parameterInfo.ParameterType != typeof(IronPython.Runtime.CodeContext))
                {
                    _parameters.Add(new ParameterDescriptor(parameterInfo));
                }
            }

            _genericParameters = ConstructGenericArguments();
        }

        public MethodDescriptor(MethodDescriptor methodDescriptor, List<Type> genericArguments)
            :base(ConstructGenericMethodInfo(methodDescriptor._methodInfo, genericArguments), ConstructGenericMethodInfo(methodDescriptor._methodInfo, genericArguments).ReturnType)    
        {
            _methodInfo = (MethodInfo)MemberInfo;

            // The same list instance is shared with the source descriptor, so changing one
            // descriptor's Parameters changes the other's.
            _parameters = methodDescriptor._parameters;

            _containsGenericParameters = methodDescriptor._containsGenericParameters;
            // Rebuilt from the new MethodInfo, so after closing it holds the concrete type
            // arguments instead of the open type parameters.
            _genericParameters = ConstructGenericArguments();
        }

        private List<TypeDescriptor> ConstructGenericArguments()
        {
            List<TypeDescriptor> genericParameters = new List<TypeDescriptor>();
            Type[] arguments = _methodInfo.GetGenericArguments();
            foreach (Type argument in arguments)
            {
                genericParameters.Add(new TypeDescriptor(argument));
            }
            return genericParameters;
        }

        public List<ParameterDescriptor> Parameters
        {
            get { return _parameters; }
        }

        public List<TypeDescriptor> GenericParameters
        {
            get { return _genericParameters; }
        }

        public override bool ContainsGenericParameters
        {
            get { return _containsGenericParameters; }
        }

        public override SymbolCategory Category
        {
            get { return SymbolCategory.Method; }
        }

        public override bool IsDeclaredInMelmedexNamespace
        {
            // Uses the base definition so an override declared outside Melmedex namespaces still
            // counts as Melmedex when the original declaration is there.
            get { string ns = _methodInfo.GetBaseDefinition().DeclaringType.Namespace; return ns != null && ns.StartsWith("Melmedex"); }
        }

        /// <summary>
        /// Returns the method unchanged when no arguments are given or it has no open generic
        /// parameters. Otherwise MakeGenericMethod closes it, which throws if the argument count or
        /// constraints don't match.
        /// </summary>
        private static MethodInfo ConstructGenericMethodInfo(MethodInfo methodInfo, List<Type> genericArguments)
        {
            MethodInfo constructedMethodInfo;
            if (genericArguments != null && methodInfo.ContainsGenericParameters)
            {
                constructedMethodInfo = methodInfo.MakeGenericMethod(genericArguments.ToArray());
            }
            else
            {
                constructedMethodInfo = methodInfo;
            }

            return constructedMethodInfo;
        }

        public override int CompareTo(SymbolDescriptor other)
        {
            MethodDescriptor otherAsMethodDescriptor = other as MethodDescriptor;

            // Non-method symbols fall back to the base ordering.
            if (otherAsMethodDescriptor == null)
            {
                return base.CompareTo(other);
            }

            string thisMethodIdentification = GetSortingIdentification(this);
            string methodIdentification = GetSortingIdentification(otherAsMethodDescriptor);
            // Underscores become ZZZZZ so underscore-prefixed names sort after letters: "_init"
            // against "Add" compares "ZZZZZinit" with "Add", and Z follows A when case is ignored.
            return string.Compare(thisMethodIdentification.Replace("_","ZZZZZ"), methodIdentification.Replace("_","ZZZZZ"), StringComparison.InvariantCultureIgnoreCase);
        }

        public override string GetPrototype(bool pythonSyntax)
        {
            return
                _methodInfo.GetReturnTypeSignature() + " " + 
                _methodInfo.GetNameSignature() + 
                _methodInfo.GetParametersSignature();
        }

        private string GetSortingIdentification(MethodDescriptor methodDescriptor)
        {
            // The key is the name, the return type name, then each parameter's type name and name,
            // so same-named overloads order by return type and then by parameter list.
            string identification = methodDescriptor.Name + methodDescriptor.Type.Name;

            foreach (ParameterDescriptor parameterDescriptor in methodDescriptor.Parameters)
            {
                identification = identification + parameterDescriptor.Type.Name + parameterDescriptor.Name;
            }
            return identification;
        }
    }
}
