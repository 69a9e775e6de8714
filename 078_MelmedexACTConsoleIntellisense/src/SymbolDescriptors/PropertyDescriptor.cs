/*
 * Describes a reflected property for completion. At construction it records whether the property
 * can be read or written and builds one parameter descriptor per index parameter. Its Melmedex
 * check follows the property's base declaration, which feeds the publication rule in the member
 * visibility logic.
 */
using System.Collections.Generic;
using System.Reflection;
using Melmedex.ACT.ReflectionExtension;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public class PropertyDescriptor : MemberDescriptor
    {
        private readonly bool _canRead;
        private readonly bool _canWrite;
        private readonly List<ParameterDescriptor> _indexParameters;
        private readonly PropertyInfo _propertyInfo;

        public PropertyDescriptor(PropertyInfo propInfo)
            : base(propInfo, propInfo.PropertyType)
        {
            // Accessor availability is captured once from the PropertyInfo.
            _canRead = propInfo.CanRead;
            _canWrite = propInfo.CanWrite;
            _indexParameters = new List<ParameterDescriptor>();
            _propertyInfo = propInfo;

            // An ordinary property has no index parameters, so the list stays empty; an indexer
            // such as this[int i] gets one descriptor named i of type int.
            ParameterInfo[] parameterInfos = propInfo.GetIndexParameters();
            foreach (ParameterInfo parameterInfo in parameterInfos)
            {
                _indexParameters.Add(new ParameterDescriptor(parameterInfo));
            }
        }

        public bool CanRead
        {
            get { return _canRead; }
        }

        public bool CanWrite
        {
            get { return _canWrite; }
        }

        public List<ParameterDescriptor> IndexParameters
        {
            get { return _indexParameters; }
        }

        public override SymbolCategory Category
        {
            get { return SymbolCategory.Property; }
        }

        public override bool IsDeclaredInMelmedexNamespace
        {
            // GetBaseDefinition here is the ReflectionExtension helper for properties; an override
            // counts as Melmedex when its base declaration is in a Melmedex namespace.
            get { string ns = _propertyInfo.GetBaseDefinition().DeclaringType.Namespace; return ns != null && ns.StartsWith("Melmedex"); }
        }
    }
}
