// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Refers to a command or query class, to be invoked later.</summary>
    public partial class CommandReference
    {
        public CommandReference(Type commandType) { CommandType = commandType; }

        public Type CommandType { get; private set; }

        public override string ToString() { return CommandType.FullName; }
    }
}
