/*
 * Produces documentation IDs in the form the C# compiler writes to XML documentation files, links
 * members to the declarations they override or implement, reads attribute state, and formats type
 * and method signatures in Python or C# style. An ID is built in two stages: GetDefinition first
 * swaps a member of a constructed generic type or method for its definition, and then the
 * type-name helpers format the declaring type and the parameters. Property lookups work through
 * the property's accessor methods, because reflection links overrides and interface mappings by
 * method. The signature helpers call themselves on element types and generic arguments. The only
 * shared state is the binding-flag constant.
 */
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.ReflectionExtension
{
    /// <summary>
    /// Reflection helpers used by the documentation extractor and the console intellisense:
    /// compiler documentation IDs, base and interface declarations of members, published state
    /// and the signatures shown beside completions.
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// DeclaredOnly leaves out members inherited from base types, so searches see only what the
        /// type itself declares; NonPublic and Static are included so that every declared member
        /// can be matched.
        /// </summary>
        private const BindingFlags DeclaredMembers = BindingFlags.Public | BindingFlags.NonPublic |
            BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        #region Documentation IDs

        /// <summary>
        /// Returns the compiler's documentation ID of the member, e.g. "M:Ns.Type.Method(System.Int32)".
        /// Members of constructed generic types and constructed generic methods use their definitions.
        /// </summary>
        public static string GetXMLDocumentationSignature(this MemberInfo member)
        {
            // Normalizing first makes List<int>.Add produce the same ID as the documented
            // List`1.Add, so its parameter prints as "`0".
            member = GetDefinition(member);
            switch (member)
            {
                case Type type:
                    return "T:" + GetDocTypeDefinitionName(type);
                case FieldInfo field:
                    return "F:" + GetDocTypeDefinitionName(field.DeclaringType) + "." + field.Name;
                case EventInfo eventInfo:
                    return "E:" + GetDocTypeDefinitionName(eventInfo.DeclaringType) + "." + eventInfo.Name;
                case PropertyInfo property:
                    // Only indexers have index parameters, e.g. "P:Ns.Type.Item(System.Int32)";
                    // for an ordinary property the helper adds nothing.
                    return "P:" + GetDocTypeDefinitionName(property.DeclaringType) + "." + property.Name +
                           GetDocParameters(property.GetIndexParameters());
                case MethodBase method:
                    // Static constructors are named "#cctor" and instance constructors "#ctor", as
                    // in compiler IDs.
                    string name = method.IsConstructor ? (method.IsStatic ? "#cctor" : "#ctor") : method.Name;
                    if (method.IsGenericMethod)
                    {
                        // A generic method carries its arity after a double backtick, e.g.
                        // "Cast``1".
                        name += "``" + method.GetGenericArguments().Length;
                    }
                    string signature = "M:" + GetDocTypeDefinitionName(method.DeclaringType) + "." + name +
                                       GetDocParameters(method.GetParameters());
                    // Conversion operators can differ only by return type, so it is appended after
                    // "~" to keep their IDs distinct.
                    if (method.Name == "op_Implicit" || method.Name == "op_Explicit")
                    {
                        signature += "~" + GetDocTypeName(((MethodInfo)method).ReturnType);
                    }
                    return signature;
                default:
                    return member.Name;
            }
        }

        /// <summary>
        /// The generic method definition is taken first, so the token compared below is the token
        /// of the declaration on the open type.
        /// </summary>
        private static MemberInfo GetDefinition(MemberInfo member)
        {
            if (member is MethodInfo method && method.IsGenericMethod && !method.IsGenericMethodDefinition)
            {
                member = method.GetGenericMethodDefinition();
            }

            Type declaringType = member.DeclaringType;
            // Types are left unchanged. For a member of a constructed type, the member on the
            // generic type definition with the same metadata token and module is picked. When none
            // matches, the member is kept as it is.
            if (!(member is Type) && declaringType != null && declaringType.IsGenericType && !declaringType.IsGenericTypeDefinition)
            {
                MemberInfo definition = declaringType.GetGenericTypeDefinition().GetMembers(DeclaredMembers)
                    .FirstOrDefault(m => m.MetadataToken == member.MetadataToken && m.Module == member.Module);
                member = definition ?? member;
            }
            return member;
        }

        private static string GetDocTypeDefinitionName(Type type)
        {
            // A type Outer+Inner in namespace Ns gives "Ns.Outer.Inner"; Type.Name keeps the arity
            // suffix, e.g. "List`1", which is how definitions appear in IDs.
            return (type.Namespace == null ? "" : type.Namespace + ".") + GetNestedName(type);
        }

        private static string GetNestedName(Type type)
        {
            // Generic parameters are not expanded through a declaring type; they are formatted by
            // position in GetDocTypeName.
            return type.IsNested && !type.IsGenericParameter ? GetNestedName(type.DeclaringType) + "." + type.Name : type.Name;
        }

        private static string GetDocParameters(ParameterInfo[] parameters)
        {
            // Without parameters there are no parentheses at all, so the ID is "M:Ns.T.Run" and
            // not "M:Ns.T.Run()".
            if (parameters.Length == 0)
            {
                return "";
            }
            return "(" + string.Join(",", parameters.Select(p => GetDocTypeName(p.ParameterType))) + ")";
        }

        private static string GetDocTypeName(Type type)
        {
            if (type.IsGenericParameter)
            {
                // A type parameter of a method becomes "``0", "``1" and so on, and one of a type
                // becomes "`0", by its position.
                return (type.DeclaringMethod != null ? "``" : "`") + type.GenericParameterPosition;
            }
            if (type.IsByRef)
            {
                // ref and out parameters get "@", so Int32& prints as "System.Int32@".
                return GetDocTypeName(type.GetElementType()) + "@";
            }
            if (type.IsPointer)
            {
                return GetDocTypeName(type.GetElementType()) + "*";
            }
            if (type.IsArray)
            {
                int rank = type.GetArrayRank();
                // Rank 1 gives "[]"; rank 2 repeats "0:" twice and joins the copies with a comma,
                // giving "[0:,0:]".
                string dimensions = rank == 1 ? "[]" : "[" + string.Join(",", Enumerable.Repeat("0:", rank)) + "]";
                return GetDocTypeName(type.GetElementType()) + dimensions;
            }
            if (type.IsGenericType)
            {
                string name = GetDocTypeDefinitionName(type.GetGenericTypeDefinition());
                // The arity suffix is cut at the last backtick and the arguments are listed in
                // braces, e.g. Dictionary<string,int> gives
                // "System.Collections.Generic.Dictionary{System.String,System.Int32}".
                int tick = name.LastIndexOf('`');
                name = tick < 0 ? name : name.Substring(0, tick);
                return name + "{" + string.Join(",", type.GetGenericArguments().Select(GetDocTypeName)) + "}";
            }
            return GetDocTypeDefinitionName(type);
        }

        #endregion

        #region Base and interface declarations

        public static bool IsOverride(this MethodInfo method)
        {
            // GetBaseDefinition returns the method as first declared up the class chain; a
            // different declaring type means this method overrides it.
            return method.GetBaseDefinition().DeclaringType != method.DeclaringType;
        }

        public static bool IsOverride(this PropertyInfo property)
        {
            // This calls the accessor-based GetBaseDefinition below.
            return property.GetBaseDefinition().DeclaringType != property.DeclaringType;
        }

        /// <summary>
        /// Returns the property of the root declaration that this property overrides, or the
        /// property itself when it overrides nothing.
        /// </summary>
        public static PropertyInfo GetBaseDefinition(this PropertyInfo property)
        {
            // The getter is preferred and the setter serves for write-only properties; passing
            // true lets non-public accessors count.
            MethodInfo accessor = property.GetGetMethod(true) ?? property.GetSetMethod(true);
            MethodInfo baseAccessor = accessor.GetBaseDefinition();
            if (baseAccessor.DeclaringType == property.DeclaringType)
            {
                return property;
            }
            // The base accessor's declaring type is searched for the property that owns that
            // accessor; if none is found the property itself is returned.
            return baseAccessor.DeclaringType.GetProperties(DeclaredMembers)
                       .FirstOrDefault(p => p.GetGetMethod(true) == baseAccessor || p.GetSetMethod(true) == baseAccessor)
                   ?? property;
        }

        public static bool IsInterfaceImplementation(this MethodInfo method)
        {
            return method.GetDeclaringInterfaceMethodInfo() != null;
        }

        public static bool IsInterfaceImplementation(this PropertyInfo property)
        {
            return property.GetDeclaringInterfacePropertyInfo() != null;
        }

        /// <summary>
        /// Returns the interface method that the method implements, or null.
        /// </summary>
        public static MethodInfo GetDeclaringInterfaceMethodInfo(this MethodInfo method)
        {
            Type type = method.DeclaringType;
            // Interfaces have no interface map, and a method without a declaring type has nowhere
            // to look.
            if (type == null || type.IsInterface)
            {
                return null;
            }
            foreach (Type interfaceType in type.GetInterfaces())
            {
                // InterfaceMethods[i] and TargetMethods[i] pair by index. Matching is done by
                // token and module because MethodInfo objects for one method reached through
                // different types need not compare equal. The first interface in GetInterfaces
                // order that matches wins.
                InterfaceMapping map = type.GetInterfaceMap(interfaceType);
                for (int i = 0; i < map.TargetMethods.Length; i++)
                {
                    MethodInfo target = map.TargetMethods[i];
                    if (target.MetadataToken == method.MetadataToken && target.Module == method.Module)
                    {
                        return map.InterfaceMethods[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the interface property that the property implements, or null.
        /// </summary>
        public static PropertyInfo GetDeclaringInterfacePropertyInfo(this PropertyInfo property)
        {
            MethodInfo accessor = property.GetGetMethod(true) ?? property.GetSetMethod(true);
            MethodInfo interfaceAccessor = accessor?.GetDeclaringInterfaceMethodInfo();
            if (interfaceAccessor == null)
            {
                return null;
            }
            // The interface accessor's declaring type is the interface that declares it, so its
            // own public properties are enough; GetGetMethod without arguments returns public
            // accessors only.
            return interfaceAccessor.DeclaringType.GetProperties()
                .FirstOrDefault(p => p.GetGetMethod() == interfaceAccessor || p.GetSetMethod() == interfaceAccessor);
        }

        #endregion
    
        #region Published state and signatures

        /// <summary>
        /// True when the member or type carries [Published], directly or on the declaration it
        /// overrides.
        /// </summary>
        public static bool IsPublished(this MemberInfo member)
        {
            return Attribute.IsDefined(member, typeof(PublishedAttribute), true);
        }

        /// <summary>
        /// Returns the message of the member's [Obsolete] attribute, or null when it is not obsolete.
        /// </summary>
        public static string GetObsoleteMessage(this MemberInfo member)
        {
            var obsolete = (ObsoleteAttribute)Attribute.GetCustomAttribute(member, typeof(ObsoleteAttribute), true);
            // Null means not obsolete, while an empty string marks an obsolete member that has no
            // message, so callers can tell the two apart.
            return obsolete == null ? null : obsolete.Message ?? "";
        }

        /// <summary>
        /// Returns the members of an interface together with those of the interfaces it inherits
        /// (GetMembers on an interface leaves those out); a null name returns them all.
        /// </summary>
        public static MemberInfo[] GetInterfaceMember(this Type interfaceType, string name)
        {
            // The interface comes first and then every interface it inherits; the name comparison
            // is case-sensitive.
            return new[] { interfaceType }.Concat(interfaceType.GetInterfaces())
                .SelectMany(t => t.GetMembers())
                .Where(m => name == null || m.Name == name)
                .ToArray();
        }

        /// <summary>
        /// Type name as shown beside a completion: short or full name, generic arguments in
        /// Python brackets (List[Int32]) or in C# angle brackets (List&lt;Int32&gt;).
        /// </summary>
        public static string GetTypeSignature(this Type type, bool fullName, bool pythonSyntax)
        {
            if (type.IsByRef || type.IsPointer)
            {
                // ref and pointer markers are dropped, so a ref Int32 shows as Int32.
                return type.GetElementType().GetTypeSignature(fullName, pythonSyntax);
            }
            if (type.IsArray)
            {
                string element = type.GetElementType().GetTypeSignature(fullName, pythonSyntax);
                // Int32[] gives "Array[Int32]" in Python form and "Int32[]" in C# form; the rank
                // of the array is not shown.
                return pythonSyntax ? "Array[" + element + "]" : element + "[]";
            }
            // FullName is null for generic parameters, so Name is used. '+' in nested type names
            // becomes '.'.
            string name = fullName && type.FullName != null ? type.FullName.Replace('+', '.') : type.Name;
            if (!type.IsGenericType)
            {
                return name;
            }
            // Cutting at the first backtick also drops the bracketed, assembly-qualified argument
            // list that FullName has for constructed types.
            int tick = name.IndexOf('`');
            name = tick < 0 ? name : name.Substring(0, tick);
            // Arguments are formatted recursively, e.g. Dictionary<String, List<Int32>> gives
            // "Dictionary[String, List[Int32]]" in Python form.
            string arguments = string.Join(", ", type.GetGenericArguments().Select(a => a.GetTypeSignature(fullName, pythonSyntax)));
            return pythonSyntax ? name + "[" + arguments + "]" : name + "<" + arguments + ">";
        }

        public static string GetReturnTypeSignature(this MethodInfo method)
        {
            // Short names in Python form, matching the other completion signatures.
            return method.ReturnType.GetTypeSignature(false, true);
        }

        /// <summary>
        /// Method name with its generic arguments, e.g. "Cast[T]".
        /// </summary>
        public static string GetNameSignature(this MethodInfo method)
        {
            if (!method.IsGenericMethod)
            {
                return method.Name;
            }
            // A generic method definition shows its parameter names, e.g. "Cast[T]", and a
            // constructed method shows the actual types, e.g. "Cast[Int32]".
            return method.Name + "[" + string.Join(", ", method.GetGenericArguments().Select(a => a.GetTypeSignature(false, true))) + "]";
        }

        /// <summary>
        /// Parameter list, e.g. "(Int32 index, String name)".
        /// </summary>
        public static string GetParametersSignature(this MethodInfo method)
        {
            // Types use the short Python form, so ref and out markers do not appear.
            return "(" + string.Join(", ", method.GetParameters().Select(p => p.ParameterType.GetTypeSignature(false, true) + " " + p.Name)) + ")";
        }

        #endregion
    }
}
