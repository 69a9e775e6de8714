// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>An entity type defined at run time: its name and its members (and methods: commands run on an object of it).</summary>
    public partial class DataEntitySpec
    {
        private readonly Dictionary<string, DataSpec> members = new Dictionary<string, DataSpec>();
        private readonly Dictionary<string, Type> methods = new Dictionary<string, Type>();

        public DataEntitySpec(params string[] names) { Names = names; }

        /// <summary>The entity type is the first name.</summary>
        public string[] Names { get; private set; }
        public string TypeName { get { return Names[0]; } }
        public ExposureLevel Exposure { get; set; }
        public SpecUsage Usage { get; set; }
        public bool IsParameterizable { get; set; }
        public IDictionary<string, DataSpec> Members { get { return members; } }
        public IDictionary<string, Type> Methods { get { return methods; } }

        public void AddMember(string name, DataSpec spec) { members[name] = spec; }

        public DataSpec GetMember(string name)
        {
            DataSpec spec;
            if (!members.TryGetValue(name, out spec)) throw new MissingMemberException(TypeName, name);
            return spec;
        }

        public bool HasMember(string name) { return members.ContainsKey(name); }

        public void AddMethod(string name, Type command) { methods[name] = command; }
    }
}
