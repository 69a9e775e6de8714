// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        private DataSpec typeSpec;

        /// <summary>Raised after properties of the object were set, with their names.</summary>
        public event PropertiesModifiedHandler PropertiesModified;

        /// <summary>The spec of this object's type, one member spec per [Spec] member; an object may change its own copy.</summary>
        public DataSpec TypeSpec
        {
            get
            {
                // An object of a run-time entity type has that type's spec.
                if (this is DynamicDataObject) return ((DynamicDataObject)this).Spec;
                if (typeSpec == null)
                {
                    typeSpec = new Melmedex.Core.DataModel.DataEntitySpec(EntityType) { ObjectType = GetType() };
                    foreach (MemberInfo member in Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()))
                    {
                        System.Type type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                        SpecAttribute spec = (SpecAttribute)System.Attribute.GetCustomAttribute(member, typeof(SpecAttribute));
                        // An enum member is chosen from its options, its members' names (017 reads an optimization
                        // criterion's importance labels from its option spec); an int member's spec is an integer's (017
                        // bounds its optimization methods' sample counts on it).
                        DataSpec memberSpec = type == typeof(Melmedex.Core.Units.Quantity) ? new QuantitySpec(member.Name) : type == typeof(string[]) ? new OptionSpec()
                            : type.IsEnum ? new OptionSpec { Options = System.Enum.GetNames(type), OptionLabels = System.Enum.GetNames(type) }
                            : type == typeof(int) ? new IntegerSpec<int>() : new DataSpec(member.Name);
                        memberSpec.Label = spec.Label;
                        memberSpec.Exposure = spec.Exposure;
                        memberSpec.Usage = spec.Usage;
                        memberSpec.Default = spec.Default is string && type == typeof(Melmedex.Core.Units.Quantity) ? new Melmedex.Core.Units.Quantity((string)spec.Default) : spec.Default;
                        typeSpec.SetMemberSpec(member.Name, memberSpec);
                    }
                }
                return typeSpec;
            }
        }

        /// <summary>Writes the [Spec] member of that name, then lets the object and its listeners react to the change.</summary>
        public void SetProperty(string property, object value)
        {
            DynamicDataObject dynamic = this as DynamicDataObject;
            if (dynamic != null && dynamic.HasDynamicProperty(property)) dynamic.SetDynamicProperty(property, value);
            else
            {
                // An object that takes the value itself (017's optimization criterion hands a bound to its engine goal)
                // takes it first, then its [Spec] member is written, as the project's SetProperty does.
                DoPropertyChange(property, value);
                SetProperties(new Dictionary<string, object> { { property, value } });
            }
        }

        /// <summary>Called after properties of the object changed, with their new values.</summary>
        protected virtual void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges) { ProcessMemberChanges(propertyChanges); }

        /// <summary>Lets the object handle changes of its properties once they are written (the project calls it).</summary>
        internal void HandleWrittenPropertyChanges(IDictionary<string, object> propertyChanges)
        {
            HandlePropertyChanges(new ReadOnlyDictionary<string, object>(propertyChanges));
        }
    }
}
