// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Commands.Journal
{
    /// <summary>A session observer that writes each command the session runs as a journal line to its writer.</summary>
    public partial class SessionRecorder : ISessionObserver
    {
        private readonly IWriteStructuredSession writer;

        public SessionRecorder(IWriteStructuredSession writer) { this.writer = writer; }

        public void CommandExecuted(JournalCommand command)
        {
            string commandName = command.Name;
            IDictionary<string, object> arguments = command.Arguments;
            JournalLineDetail detail = new JournalLineDetail { CommandName = commandName };
            foreach (KeyValuePair<string, object> argument in arguments.Where(a => !(a.Value is IOutput)))
                detail.Arguments[argument.Key] = System.Convert.ToString(argument.Value, System.Globalization.CultureInfo.InvariantCulture);
            string text = commandName + "(" + string.Join(", ", detail.Arguments.Select(a => a.Key + "=" + a.Value)) + ")";
            writer.WriteCommand(text, detail);
        }

        public void SessionCompleted() { }
    }
}
