// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial class CommandReference
    {
        /// <summary>A reference stands for its command class where a spec's methods are listed by type.</summary>
        public static implicit operator Type(CommandReference reference)
        {
            return reference == null ? null : reference.CommandType;
        }
    }
}
