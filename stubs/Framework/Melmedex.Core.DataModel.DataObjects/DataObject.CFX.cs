// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        /// <summary>Reads the property of that name: a dynamic member, one the object looks up itself, or a [Spec] member.</summary>
        public override object GetProperty(string property)
        {
            (this as AdapterDataObject)?.RefreshOnRead();
            DynamicDataObject dynamic = this as DynamicDataObject;
            if (dynamic != null && dynamic.HasDynamicProperty(property)) return dynamic.GetDynamicProperty(property);
            object looked;
            if (DoPropertyLookup(property, out looked)) return looked;
            MemberInfo member = Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()).FirstOrDefault(m => m.Name == property)
                ?? GetType().GetMember(property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
            if (member == null) throw new MissingMemberException(EntityType, property);
            return member is FieldInfo ? ((FieldInfo)member).GetValue(this) : ((PropertyInfo)member).GetValue(this, null);
        }
    
        /// <summary>Called when a saved project with the object is opened; the stand-in opens no saved projects.</summary>
        protected virtual void OnLoad(PersistenceContext context) { }
    }
}
