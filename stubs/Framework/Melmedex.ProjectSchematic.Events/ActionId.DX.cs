// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public sealed partial class ActionId
    {
        public ActionId() { Id = Guid.NewGuid(); }
        public Guid Id { get; }
        public override string ToString() => Id.ToString();
    }
}
