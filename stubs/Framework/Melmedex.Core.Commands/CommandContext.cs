// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    /// <summary>The one context kind of the stand-in: commands and queries run at once, on the caller's thread.</summary>
    public partial class CommandContext : IFullContext
    {
        public CommandContext(Session session, IProgressMonitor progressMonitor = null)
        {
            Session = session;
            ProgressMonitor = progressMonitor ?? new ProgressMonitor();
            if (ProgressMonitor is ProgressMonitor monitor && monitor.CommandContext == null) monitor.CommandContext = this;
        }

        public Session Session { get; private set; }
        public Project Project { get { return Session.Project; } }
        public IProgressMonitor ProgressMonitor { get; private set; }

        public IFullContext CreateCallbackContext() { return new CommandContext(Session); }

        public IProtectedContext ParentContext { get { return Session.CommandManager.RootContext; } }

        public CommandAsyncResult PretendToInvoke(ICommandBase command) { Session.Journal.Add(command.GetType().FullName); return new CommandAsyncResult(null); }

        public ContainerReadLock ContainerReadLock(DataContainerReference container) { return new ContainerReadLock(Project, container); }

        public ContainerWriteLock ContainerWriteLock(DataContainerReference container) { return new ContainerWriteLock(Project, container); }

        public CommandAsyncResult InvokeAsync(ICommandBase command) { return Run(command, this); }

        private static readonly System.Collections.Generic.HashSet<string> JournaledCallsRunning = new System.Collections.Generic.HashSet<string>();

        public object InvokeMethodAndWait(DataReference reference, string method, ArgumentDictionary arguments)
        {
            object target = Project.GetDataObject(reference);
            DataEntityMethodAttribute entityMethod = ((DataEntityMethodAttribute[])target.GetType().GetCustomAttributes(typeof(DataEntityMethodAttribute), true)).FirstOrDefault(a => a.MethodName == method);
            if (entityMethod != null) return InvokeEntityMethod(entityMethod.CommandType, reference, arguments);
            MethodInfo info = target.GetType().GetMethod(method);
            if (info == null)
            {
                // A run-time entity type's method is the command its spec names (where its class declares no such method:
                // 063's commands call the class's own method under the name they are registered as).
                Type specMethod;
                DynamicDataObject dynamic = target as DynamicDataObject;
                if (dynamic != null && dynamic.TypeSpec.Methods.TryGetValue(method, out specMethod)) return InvokeEntityMethod(specMethod, reference, arguments);
                // The entity type's method may be a command journaled as that method.
                Type journaled = JournaledEntityMethod(target, method);
                if (journaled != null) return InvokeEntityMethod(journaled, reference, arguments);
                // A method a provider hides from scripts (protected) is still the host's to call.
                info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
                if (info == null) throw new MissingMethodException(target.GetType().Name, method);
            }
            // The arguments are named as the method's parameters are, whatever the case of the first letter.
            object[] values = info.GetParameters().Select(p => arguments.Keys.FirstOrDefault(k => string.Equals(k, p.Name, StringComparison.OrdinalIgnoreCase)))
                .Zip(info.GetParameters(), (key, p) => key != null ? arguments[key] : p.ParameterType == typeof(IFullContext) || p.ParameterType.IsAssignableFrom(GetType()) ? this : Type.Missing).ToArray();
            // Where the arguments are not the method's, the entity's method is the command journaled as it (a data type's
            // AcquireDataConnection takes the transfer's arguments through its command).
            // A command that calls the method of its own entity again reaches the method itself.
            Type journaledCommand;
            string call = reference + "." + method;
            if (values.Zip(info.GetParameters(), (v, p) => v == Type.Missing && !p.HasDefaultValue).Any(missing => missing)
                && (journaledCommand = JournaledEntityMethod(target, method)) != null && JournaledCallsRunning.Add(call))
                try
                {
                    return InvokeEntityMethod(journaledCommand, reference, arguments);
                }
                finally
                {
                    JournaledCallsRunning.Remove(call);
                }
            try
            {
                return info.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        public CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, ICommandBase command)
        {
            return Run(command, invokeConfiguration.ProgressMonitor == null ? this : new CommandContext(Session, invokeConfiguration.ProgressMonitor));
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, ICommandBase command)
        {
            return Run(command, new CommandContext(Session, progressMonitor));
        }

        /// <summary>Finds the registered command by its name (bare, Namespace.Name or deprecated alias), fills its parameters and runs it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandAsyncResult InvokeAsync(string name, ArgumentDictionary arguments)
        {
            ICommandBase command;
            try
            {
                command = Session.CommandManager.Create(name, arguments, Assembly.GetCallingAssembly());
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
            return Run(command, this);
        }

        private static CommandAsyncResult Run(ICommandBase command, CommandContext context)
        {
            try
            {
                Notify(context, command, true);
                if (command is ICommand) ((ICommand)command).Execute(context);
                else if (command is IQuery) ((IQuery)command).Execute(context);
                else if (command is ISuspendableCommand) foreach (Suspension step in ((ISuspendableCommand)command).Execute(context)) { }
                else throw new ArgumentException("Neither a command nor a query: " + command.GetType().FullName);
                Notify(context, command, false);
                return new CommandAsyncResult(null);
            }
            catch (TargetInvocationException e)
            {
                return new CommandAsyncResult(e.InnerException);
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
        }
    }
}
