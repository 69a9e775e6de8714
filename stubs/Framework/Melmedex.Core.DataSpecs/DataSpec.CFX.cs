// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>The specs of the members, by name.</summary>
        protected IDictionary<string, DataSpec> MemberSpecs { get { return members; } }

        /// <summary>The class of the objects of this type.</summary>
        public Type ObjectType { get; set; }

        /// <summary>A new object of this type, made by the class's constructor that takes the arguments.</summary>
        public object CreateObject(object[] constructorParameters)
        {
            return Activator.CreateInstance(ObjectType, constructorParameters);
        }
    }
}
