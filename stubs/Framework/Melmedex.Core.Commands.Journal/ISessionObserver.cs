// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Commands.Journal
{
    /// <summary>Told of each command the session has run, with its arguments (a journal recorder), and of the session's end.</summary>
    public interface ISessionObserver
    {
        void CommandExecuted(JournalCommand command);

        void SessionCompleted();
    }

    /// <summary>A command the session has run: its namespaced name and its arguments.</summary>
    public class JournalCommand
    {
        public JournalCommand(string name, IDictionary<string, object> arguments) { Name = name; Arguments = arguments; }

        public string Name { get; private set; }

        public IDictionary<string, object> Arguments { get; private set; }
    }
}
