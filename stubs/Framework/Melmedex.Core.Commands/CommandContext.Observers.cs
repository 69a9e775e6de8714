// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.Commands.Journal;

namespace Melmedex.Core.Commands
{
    /// <summary>The session's and activity observers: every context of a session tells the same ones (kept by its command manager).</summary>
    public partial class CommandContext
    {
        public void AddSessionObserver(ISessionObserver observer) { Session.CommandManager.SessionObservers.Add(observer); }

        public void RemoveSessionObserver(ISessionObserver observer) { Session.CommandManager.SessionObservers.Remove(observer); }

        public void AddActivityObserver(IActivityObserver observer) { Session.CommandManager.ActivityObservers.Add(observer); }

        public void RemoveActivityObserver(IActivityObserver observer) { Session.CommandManager.ActivityObservers.Remove(observer); }

        /// <summary>Tells the activity observers that the command is about to run (before) or has run (after), and the
        /// session observers that it has run.</summary>
        private static void Notify(CommandContext context, ICommandBase command, bool before)
        {
            CommandManager manager = context.Session.CommandManager;
            if (manager.ActivityObservers.Count == 0 && (before || manager.SessionObservers.Count == 0)) return;
            Type type = command.GetType();
            CommandAttribute attribute = (CommandAttribute)Attribute.GetCustomAttribute(type, typeof(CommandAttribute));
            string name = attribute != null && attribute.Name != null ? attribute.Name : DocumentCommandAttribute.NameOf(type);
            Dictionary<string, object> arguments = new Dictionary<string, object>();
            foreach (MemberInfo member in CommandManager.GetParameters(type))
                arguments[member.Name] = member is FieldInfo ? ((FieldInfo)member).GetValue(command) : ((PropertyInfo)member).GetValue(command);
            foreach (IActivityObserver observer in manager.ActivityObservers.ToArray())
            {
                if (before) observer.ActivityAboutToExecute(context, name, arguments);
                else observer.ActivityExecuted(context, name, arguments);
            }
            if (!before)
                foreach (ISessionObserver observer in manager.SessionObservers.ToArray())
                    observer.CommandExecuted(new JournalCommand(attribute != null && attribute.Namespace != null ? attribute.Namespace + "." + name : name, arguments));
        }
    }

    public partial class CommandManager
    {
        internal List<ISessionObserver> SessionObservers { get; } = new List<ISessionObserver>();

        public void AddSessionObserver(ISessionObserver observer) { SessionObservers.Add(observer); }

        public void RemoveSessionObserver(ISessionObserver observer) { SessionObservers.Remove(observer); }
        internal List<IActivityObserver> ActivityObservers { get; } = new List<IActivityObserver>();
    }
}
