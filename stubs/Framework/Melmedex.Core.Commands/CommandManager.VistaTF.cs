// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Reflection;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        public void RegisterAllFromAssembly(Assembly assembly) { RegisterAll(assembly); }
    }
}
