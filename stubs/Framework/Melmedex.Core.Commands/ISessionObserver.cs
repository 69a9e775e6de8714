// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    /// <summary>Told of each command the session has run, with its arguments (a journal recorder).</summary>
    public interface ISessionObserver
    {
        void CommandExecuted(string commandName, IDictionary<string, object> arguments);
    }
}
