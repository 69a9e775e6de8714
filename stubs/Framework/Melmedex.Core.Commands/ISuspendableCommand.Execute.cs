// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    /// <summary>A suspendable command is invoked like any command; its steps run until it ends.</summary>
    public partial interface ISuspendableCommand : ICommandBase
    {
        IEnumerable<Suspension> Execute(IFullContext context);
    }
}
