// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        private readonly List<string> sessionInitializationCommands = new List<string>();

        public void RegisterAllFromAssembly(Assembly assembly) { RegisterAll(assembly); }

        /// <summary>Records a command that the host runs when it starts a new session (by its journal name).</summary>
        public void RegisterSessionInitializationCommand(string name)
        {
            if (!sessionInitializationCommands.Contains(name)) sessionInitializationCommands.Add(name);
        }

        public IList<string> SessionInitializationCommands { get { return sessionInitializationCommands.AsReadOnly(); } }
    }
}
