// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        /// <summary>
        /// The command registered under the name; where several add-ins share a bare name (Edit, Exit),
        /// the one journaled as a method of the type of the container it is given, as the host's
        /// journal calls it on the container; else the one whose full name it is (IsFullName).
        /// </summary>
        public Type FindCommandType(string name, ArgumentDictionary arguments, Assembly preferred)
        {
            try
            {
                return FindCommandType(name, preferred);
            }
            catch (AmbiguousMatchException)
            {
                string[] containerTypes = arguments.Values.OfType<DataContainerReference>().Select(c => c.Type).ToArray();
                Type[] methods = byName[name].Where(t => t.GetCustomAttributes(typeof(DataContainerMethodForJournalingAttribute), false)
                    .Cast<DataContainerMethodForJournalingAttribute>().Any(a => containerTypes.Contains(a.ContainerType))).ToArray();
                if (methods.Length == 1) return methods[0];
                Type[] named = byName[name].Where(t => IsFullName(t, name)).ToArray();
                if (named.Length != 1) throw;
                return named[0];
            }
        }
    }
}
