// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Identifies a running action of the host.</summary>
    public class ActionId
    {
        public ActionId() { Id = Guid.NewGuid(); }
        public Guid Id { get; }
        public override string ToString() => Id.ToString();
    }
}
