// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        private readonly Dictionary<string, string> namespaceAliases = new Dictionary<string, string>();

        /// <summary>Commands of the namespace are also found under the old namespace name ("Simulation.X" for "Mechanical.X").</summary>
        public void RegisterDeprecatedNamespaceAlias(string alias, string ns)
        {
            namespaceAliases[alias] = ns;
        }

        /// <summary>A name under an old namespace name, as the namespace's current name; other names as they are.</summary>
        private string ResolveNamespaceAlias(string name)
        {
            int dot = name.IndexOf('.');
            string ns;
            if (dot > 0 && !byName.ContainsKey(name) && namespaceAliases.TryGetValue(name.Substring(0, dot), out ns))
                return ns + name.Substring(dot);
            return name;
        }
    }
}
