// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    public partial class DataEntitySpec
    {
        private readonly Dictionary<string, Type> methods = new Dictionary<string, Type>();

        /// <summary>An entity type of its own: its objects have the first name as their entity type.</summary>
        public DataEntitySpec(params string[] names) : this() { Names = names; }

        public string[] Names { get; private set; }
        public string TypeName { get { return Names == null || Names.Length == 0 ? null : Names[0]; } }
        public ExposureLevel Exposure { get; set; }
        public SpecUsage Usage { get; set; }
        public bool IsParameterizable { get; set; }

        /// <summary>The commands run as methods of an object of the type, by method name.</summary>
        public IDictionary<string, Type> Methods { get { return methods; } }

        /// <summary>The member's spec: one added to the type, else one set on it (the spec of a class's [Spec] member).</summary>
        public DataSpec GetMember(string name)
        {
            DataSpec spec;
            if (!Members.TryGetValue(name, out spec) && !MemberSpecs.TryGetValue(name, out spec)) throw new MissingMemberException(TypeName, name);
            return spec;
        }

        public void AddMethod(string name, Type command) { methods[name] = command; }
    }
}
