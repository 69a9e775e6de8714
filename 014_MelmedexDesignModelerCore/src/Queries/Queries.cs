using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;


namespace Melmedex.DesignModeler.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignModelerGeomDataStatusQueryInvoker
    {
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            DesignModelerGeomDataStatusQueryInvoker _invoker = new DesignModelerGeomDataStatusQueryInvoker();
            _invoker.SetContainer(Container);
            Output<Melmedex.ProjectSchematic.Queries.ComponentState> _state = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            _invoker.SetState(_state);
            context.InvokeAsync(Name, _invoker._args);
            return _state;
        }

        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            DesignModelerGeomDataStatusQueryInvoker _invoker = new DesignModelerGeomDataStatusQueryInvoker();
            _invoker.SetContainer(Container);
            Output<Melmedex.ProjectSchematic.Queries.ComponentState> _state = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            _invoker.SetState(_state);
            context.InvokeAsync(Name, _invoker._args).Wait();
            return _state.Get();
        }
        public static DesignModelerGeomDataStatusQueryInvoker Create()
        {
            return new DesignModelerGeomDataStatusQueryInvoker();
        }
        public static string Name = "DesignModelerGeomDataStatusQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

		public DesignModelerGeomDataStatusQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public DesignModelerGeomDataStatusQueryInvoker SetState(object State)
		{
			_args["State"] = State;
			return this;
		}
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignModelerPropertyQueryInvoker
    {
        public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            DesignModelerPropertyQueryInvoker _invoker = new DesignModelerPropertyQueryInvoker();
            _invoker.SetContainer(Container);
            Output<Melmedex.Core.DataModel.DataReference> _propertiesEntity = new Output<Melmedex.Core.DataModel.DataReference>();
            _invoker.SetPropertiesEntity(_propertiesEntity);
            context.InvokeAsync(Name, _invoker._args);
            return _propertiesEntity;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            DesignModelerPropertyQueryInvoker _invoker = new DesignModelerPropertyQueryInvoker();
            _invoker.SetContainer(Container);
            Output<Melmedex.Core.DataModel.DataReference> _propertiesEntity = new Output<Melmedex.Core.DataModel.DataReference>();
            _invoker.SetPropertiesEntity(_propertiesEntity);
            context.InvokeAsync(Name, _invoker._args).Wait();
            return _propertiesEntity.Get();
        }
        public static DesignModelerPropertyQueryInvoker Create()
        {
            return new DesignModelerPropertyQueryInvoker();
        }
        public static string Name = "DesignModelerPropertyQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

		public DesignModelerPropertyQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public DesignModelerPropertyQueryInvoker SetPropertiesEntity(Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
		{
			_args["PropertiesEntity"] = PropertiesEntity;
			return this;
		}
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
