// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks an IQuery class; registered like a command.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class QueryAttribute : CommandAttribute
    {
        public QueryAttribute(string name) : base(name) { }
    }
}
