/*
 * Generated wrapper for the GetState query, which takes a data container and a dictionary of
 * default state values and registers an Output of ComponentState keyed State. The static helpers
 * set the container, register the Output, attach the defaults and dispatch. InvokeAsync hands back
 * the Output at once, while InvokeAndWait waits and returns the ComponentState read from it. The
 * chained setters and instance methods build the same call by hand.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Queries
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetStateInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetState";
        public static Output<global::Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, global::System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var invoker = new GetStateInvoker();
            invoker.SetContainer(Container);
            var State1 = new Output<global::Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State1);
            // The defaults are stored under DefaultState without inspection; nothing here checks
            // their keys or values.
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, invoker._args);
            return State1;
        }

        public static global::Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, global::System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            var invoker = new GetStateInvoker();
            invoker.SetContainer(Container);
            var State1 = new Output<global::Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State1);
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, invoker._args).Wait();
            return State1.Get();
        }

        public static GetStateInvoker Create()
        {
            return new GetStateInvoker();
        }

        public GetStateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Takes object rather than an Output of ComponentState, so nothing here checks the type;
        /// the static InvokeAndWait passes an Output of ComponentState and reads it back with Get.
        /// </summary>
        public GetStateInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }
        public GetStateInvoker SetDefaultState(global::System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }
        /// <summary>
        /// Returns nothing; a caller building the call by hand reads the state from the object it
        /// passed to SetState.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
