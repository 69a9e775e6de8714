// Stand-in of the host framework (see README): plain working replacement, written from its callers (the progress
// monitor variants of 017's generated invokers, which 018's GUI operations call).
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    public static partial class CommandExtensions
    {
        /// <summary>Finds the registered command by its name, fills its parameters and runs it, reporting to the monitor.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CommandAsyncResult InvokeAsync(this IQueryContext context, IProgressMonitor progressMonitor, string name, ArgumentDictionary arguments)
        {
            ICommandBase command;
            try
            {
                command = context.Session.CommandManager.Create(name, arguments, Assembly.GetCallingAssembly());
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
            return context.InvokeAsync(progressMonitor, command);
        }
    }
}
