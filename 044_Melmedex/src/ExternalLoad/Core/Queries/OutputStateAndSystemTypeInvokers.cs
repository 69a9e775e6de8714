#pragma warning disable
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
namespace Melmedex.ExternalLoad.Core.Queries
{
    /// <summary>
    /// Generates output file that contains information about the load.  The extension of the file will change according to the solver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalLoadOutputInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                )
        {
            var invoker = new GetExternalLoadOutputInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetOutput(Output);
            context.InvokeAsync(Name, invoker._args);
            return Output;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                )
        {
            var invoker = new GetExternalLoadOutputInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetOutput(Output);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Output.Get();
        }

        public static GetExternalLoadOutputInvoker Create()
        {
            return new GetExternalLoadOutputInvoker();
        }

        /// <summary>
        /// The container from which to obtain the solver.
        /// </summary>
        public GetExternalLoadOutputInvoker SetContainer(
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference @Container)
        {
            _args["Container"] = Container;
            return this;
        }


        public GetExternalLoadOutputInvoker SetOutput(
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> @Output)
        {
            _args["Output"] = Output;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "GetExternalLoadOutput";

        public GetExternalLoadOutputInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalLoad.Core.Queries
{
    /// <summary>
    /// Gets the state of the load.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetStateInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                Dictionary<string, object> DefaultState
                                )
        {
            var invoker = new GetStateInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, invoker._args);
            return State;
        }

        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                Dictionary<string, object> DefaultState
                                )
        {
            var invoker = new GetStateInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(State);
            invoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, invoker._args).Wait();
            return State.Get();
        }

        public static GetStateInvoker Create()
        {
            return new GetStateInvoker();
        }

        /// <summary>
        /// The container from which to obtain the load.
        /// </summary>
        public GetStateInvoker SetContainer(
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference @Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// The initial state to update.
        /// </summary>
        public GetStateInvoker SetState(
                object @State)
        {
            _args["State"] = State;
            return this;
        }

        /// <summary>
        /// The default state to use if not found somewhere else.
        /// </summary>
        public GetStateInvoker SetDefaultState(
                System.Collections.Generic.Dictionary<string, object> @DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "GetState";

        public GetStateInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalLoad.Core.Queries
{
    /// <summary>
    /// Called to get information about the container system type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSystemTypeInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                )
        {
            var invoker = new GetSystemTypeInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, invoker._args);
            return PropertiesEntity;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                )
        {
            var invoker = new GetSystemTypeInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, invoker._args).Wait();
            return PropertiesEntity.Get();
        }

        public static GetSystemTypeInvoker Create()
        {
            return new GetSystemTypeInvoker();
        }

        /// <summary>
        /// Container from which the system type will be defined.
        /// </summary>
        public GetSystemTypeInvoker SetContainer(
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference @Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// System properties.
        /// </summary>
        public GetSystemTypeInvoker SetPropertiesEntity(
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> @PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "GetSystemType";

        public GetSystemTypeInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
