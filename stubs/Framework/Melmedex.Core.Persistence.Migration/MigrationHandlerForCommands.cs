// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Rewrites the arguments of a command as older projects' journals recorded it.</summary>
    public class MigrationHandlerForCommands : MigrationHandler
    {
        public MigrationHandlerForCommands(string name, string description, string commandName, string journalName)
            : base(name)
        {
            Description = description;
            CommandName = commandName;
            JournalName = journalName;
            ArgumentConverters = new Dictionary<string, Func<object, object>>();
        }

        public string Description { get; private set; }
        public string CommandName { get; private set; }
        public string JournalName { get; private set; }

        /// <summary>How each argument's old value becomes its new one, by argument name.</summary>
        public Dictionary<string, Func<object, object>> ArgumentConverters { get; private set; }

        public void ModifyArgumentValue(string argument, Func<object, object> convert) { ArgumentConverters[argument] = convert; }
    }
}
