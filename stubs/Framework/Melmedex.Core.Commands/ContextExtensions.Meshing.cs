// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using System.Reflection;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Commands
{
    public static partial class ContextExtensions
    {
        /// <summary>Whether an add-in of that class (its full name) is loaded in the session.</summary>
        public static bool IsAddinLoaded(this IQueryContext context, string addinName)
        {
            return Session.Current.Addins.Any(a => a.GetType().FullName == addinName);
        }

        /// <summary>Invokes the command with its parameters given in the order it declares them.</summary>
        public static CommandAsyncResult InvokeAsync(this IQueryContext context, string name, object[] arguments)
        {
            MemberInfo[] parameters = CommandManager.GetParameters(Session.Current.CommandManager.FindCommandType(name)).ToArray();
            var named = new ArgumentDictionary();
            for (int i = 0; i < arguments.Length && i < parameters.Length; i++)
                named.Add(parameters[i].Name, arguments[i]);
            return context.InvokeAsync(name, named);
        }
    }
}
