/*
 * Describes a named symbol that has a CLR type, and derives from that type what completion needs:
 * a category, a display type name, a prototype, and the symbols reachable from it as proposals.
 * Subclasses decide how proposals are populated, usually through PopulateMemberProposalsOnType,
 * and the base caches the result on first use. Descriptors are equal when their prototypes match,
 * and they sort by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.ReflectionExtension;
using Newtonsoft.Json;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public abstract class SymbolDescriptor : IComparable<SymbolDescriptor>, IEquatable<SymbolDescriptor>
    {
        private string _name;
        private Type _type;
        private readonly SymbolDocumentation _documentation;
        /// <summary>
        /// Filled on the first GetProposals call and reused after that.
        /// </summary>
        private List<SymbolDescriptor> _proposals;

        public abstract SymbolCategory Category { get; }

        public abstract bool IsVisible { get; }

        protected abstract void PopulateMemberProposals(List<SymbolDescriptor> proposals);

        protected SymbolDescriptor(string name, Type type)
        {
            _name = name;
            _type = type;
            _documentation = new SymbolDocumentation();
        }

        public string Name
        {
            get { return _name; }
            protected set { _name = value; }
        }

        public virtual bool ContainsGenericParameters
        {
            get { return false; }
        }

        public SymbolDocumentation Documentation
        {
            get { return _documentation; }
        }

        public string TypeName
        {
            get { return _type.GetTypeSignature(false, true); }
        }

        public string FullTypeName
        {
            get { return _type.FullName; }
        }

        /// <summary>
        /// Order matters: enums are value types and string is a class, so the specific checks come
        /// first. void is a value type but falls through to Other.
        /// </summary>
        public TypeCategory TypeCategory
        {
            get
            {
                if (Type.IsEnum)
                {
                    return TypeCategory.Enum;
                }
                else if (Type.IsInterface)
                {
                    return TypeCategory.Interface;
                }
                else if (Type.IsPrimitive)
                {
                    return TypeCategory.Primitive;
                }
                else if (Type == typeof(string))
                {
                    return TypeCategory.Primitive;
                }
                else if (Type.IsValueType && Type != typeof(void))
                {
                    return TypeCategory.Struct;
                }
                else if (Type.IsClass)
                {
                    return TypeCategory.Class;
                }

                return TypeCategory.Other;
            }
        }

        public virtual string GetPrototype(bool pythonSyntax)
        {
            return TypeName + " " + Name;
        }

        [JsonIgnore]
        public Type Type
        {
            get { return _type; }
            protected set { _type = value; }
        }

        /// <summary>
        /// Callers get the cached list itself, so any changes they make to it persist for later
        /// calls.
        /// </summary>
        public List<SymbolDescriptor> GetProposals()
        {
            if (_proposals == null)
            {
                _proposals = new List<SymbolDescriptor>();
                PopulateMemberProposals(_proposals);
            }

            return _proposals;
        }

        /// <summary>
        /// Exact, case-sensitive match on Name, returned as a new list.
        /// </summary>
        public List<SymbolDescriptor> GetProposal(string name)
        {
            var proposals = GetProposals();
            return proposals.Where(symbol => symbol.Name == name).ToList();
        }

        /// <summary>
        /// Keeps only properties that take index parameters, such as C# indexers.
        /// </summary>
        public List<PropertyDescriptor> GetIndexedProperties()
        {
            var indexedProperties = new List<PropertyDescriptor>();
            foreach (var descriptor in GetProposals())
            {
                if (descriptor is PropertyDescriptor propertyDescriptor && 
                    propertyDescriptor.IndexParameters.Any())
                {
                    indexedProperties.Add(propertyDescriptor);
                }
            }

            return indexedProperties;
        }

        protected static void PopulateMemberProposalsOnType(Type type, BindingFlags flags, List<SymbolDescriptor> proposals)
        {
            MemberInfo[] infos;
            // Interfaces go through GetInterfaceMember instead of GetMembers, so flags apply only
            // to the other branch.
            if (type.IsInterface)
            {
                infos = type.GetInterfaceMember(null);
            }
            else
            {
                infos = type.GetMembers(flags);
            }

            foreach (var info in infos)
            {
                // Special-name methods, such as property accessors and operator methods, are
                // skipped; properties appear through their PropertyInfo instead.
                if (info.MemberType == MemberTypes.Method && ((MethodInfo)info).IsSpecialName)
                    continue;

                SymbolDescriptor descriptor = null;
                switch (info.MemberType)
                {
                    case MemberTypes.Method:
                        descriptor = new MethodDescriptor(info as MethodInfo, null);
                        break;

                    case MemberTypes.Field:
                        var descriptorInfo = info as FieldInfo;
                        // Special-name fields are dropped unless their type is an enum.
                        if (descriptorInfo.FieldType.IsEnum || !descriptorInfo.IsSpecialName)
                        {
                            descriptor = new FieldDescriptor((FieldInfo)info);
                        }
                        break;

                    case MemberTypes.Property:
                        descriptor = new PropertyDescriptor(info as PropertyInfo);
                        break;
                }

                // Constructors, events, nested types and any other member kinds leave descriptor
                // null and are not proposed.
                if (descriptor != null)
                {
                    proposals.Add(descriptor);
                }
            }

            //Interfaces don't get the members from System.Object, we add them here:
            if (type.IsInterface)
            {
                // object is not an interface, so this recursion goes only one level deep.
                PopulateMemberProposalsOnType(typeof(object), flags, proposals);
            }
        }

        public virtual bool IsDeclaredInMelmedexNamespace
        {
            // A type without a namespace counts as outside the prefix.
            get { return Type.Namespace != null && Type.Namespace.StartsWith("Melmedex"); }
        }

        /// <summary>
        /// Compares the prototypes built with pythonSyntax false. Under the base prototype, two
        /// descriptors with the same type name and name are equal.
        /// </summary>
        public virtual bool Equals(SymbolDescriptor other)
        {
            return GetPrototype(false) == other.GetPrototype(false);
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Each underscore becomes ZZZZZ before a case-insensitive compare, which moves underscore
        /// names toward the end: '_hidden' becomes 'ZZZZZhidden' and sorts after 'zebra', because
        /// its second character Z comes after e.
        /// </summary>
        public virtual int CompareTo(SymbolDescriptor other)
        {
            var name = Name.Replace("_", "ZZZZZ");
            var otherName = other.Name.Replace("_", "ZZZZZ");
            return string.Compare(name, otherName, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
