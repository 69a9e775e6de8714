// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        IFullContext CreateSubContext();
    }

    public partial interface IQueryContext
    {
        /// <summary>Calls the named method of the container, with those of the arguments its parameters name.</summary>
        object InvokeMethodWithValidArgsAndWait(DataContainerReference container, string method, ArgumentDictionary arguments);
    }

    public partial class CommandContext : IDisposable
    {
        /// <summary>A context of its own in the session, for commands that run as one step.</summary>
        public IFullContext CreateSubContext() { return new CommandContext(Session); }

        /// <summary>The stand-in runs every command at once, without transactions.</summary>
        public void EnableAutomaticTransaction() { }

        public void SetToNormalMode() { }


        public object InvokeMethodWithValidArgsAndWait(DataContainerReference container, string method, ArgumentDictionary arguments)
        {
            if (!arguments.ContainsKey("Container")) arguments["Container"] = container;
            container.InvokeMethodAndWait(this, method, arguments);
            return null;
        }
    }
}
