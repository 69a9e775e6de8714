// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationHandlerForAddingNewMemberToDynamicDataObject
    {
        private readonly List<Tuple<string, DataSpec, object>> members = new List<Tuple<string, DataSpec, object>>();

        /// <summary>The members the handler adds: name, spec and default value.</summary>
        public IList<Tuple<string, DataSpec, object>> Members { get { return members.AsReadOnly(); } }

        public void AddMember(string name, DataSpec spec, object defaultValue) { members.Add(Tuple.Create(name, spec, defaultValue)); }
    }
}
