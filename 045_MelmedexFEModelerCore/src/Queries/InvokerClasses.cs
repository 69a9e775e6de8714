using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.FEModeler.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditorStatusInvoker
    {
        public static string Name = "EditorStatus";
        
        public EditorStatusInvoker()
        {
        }
        
        public static CommandAsyncResult InvokeAsync(IQueryContext context
            , DataContainerReference Container
            , Output<bool> Running
            , Output<bool> Busy
            , Output<bool> ReadOnlyMode
            )
        {
            var inst = new EditorStatusInvoker();
            inst.SetContainer(Container);
            inst.SetRunning(Running);
            inst.SetBusy(Busy);
            inst.SetReadOnlyMode(ReadOnlyMode);

            return context.InvokeAsync(EditorStatusInvoker.Name, inst._args);
        }
        
        public static void InvokeAndWait(IQueryContext context
            , DataContainerReference Container
            , Output<bool> Running
            , Output<bool> Busy
            , Output<bool> ReadOnlyMode
            )
        {
            var inst = new EditorStatusInvoker();
            inst.SetContainer(Container);
            inst.SetRunning(Running);
            inst.SetBusy(Busy);
            inst.SetReadOnlyMode(ReadOnlyMode);

            context.InvokeAsync(EditorStatusInvoker.Name, inst._args).Wait();
        }
        
        public static EditorStatusInvoker Create()
        {
            return new EditorStatusInvoker();
        }
        
        public EditorStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
                   
        public EditorStatusInvoker SetRunning(Output<bool> Running)
        {
            _args["Running"] = Running;
            return this;
        }
                   
        public EditorStatusInvoker SetBusy(Output<bool> Busy)
        {
            _args["Busy"] = Busy;
            return this;
        }
                   
        public EditorStatusInvoker SetReadOnlyMode(Output<bool> ReadOnlyMode)
        {
            _args["ReadOnlyMode"] = ReadOnlyMode;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(EditorStatusInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(EditorStatusInvoker.Name, _args);
        }

        ArgumentDictionary _args = new ArgumentDictionary();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class HasGeometryInvoker
    {
        public static string Name = "HasGeometry";
        
        public HasGeometryInvoker()
        {
        }
        
        public static CommandAsyncResult InvokeAsync(IQueryContext context
            , DataContainerReference Container
            , Output<bool> HasAGeometry
            , Output<bool> IsARealGeometry
            )
        {
            var inst = new HasGeometryInvoker();
            inst.SetContainer(Container);
            inst.SetHasAGeometry(HasAGeometry);
            inst.SetIsARealGeometry(IsARealGeometry);

            return context.InvokeAsync(HasGeometryInvoker.Name, inst._args);
        }
        
        public static void InvokeAndWait(IQueryContext context
            , DataContainerReference Container
            , Output<bool> HasAGeometry
            , Output<bool> IsARealGeometry
            )
        {
            var inst = new HasGeometryInvoker();
            inst.SetContainer(Container);
            inst.SetHasAGeometry(HasAGeometry);
            inst.SetIsARealGeometry(IsARealGeometry);

            context.InvokeAsync(HasGeometryInvoker.Name, inst._args).Wait();
        }
        
        public static HasGeometryInvoker Create()
        {
            return new HasGeometryInvoker();
        }
        
        public HasGeometryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
                   
        public HasGeometryInvoker SetHasAGeometry(Output<bool> HasAGeometry)
        {
            _args["HasAGeometry"] = HasAGeometry;
            return this;
        }
                   
        public HasGeometryInvoker SetIsARealGeometry(Output<bool> IsARealGeometry)
        {
            _args["IsARealGeometry"] = IsARealGeometry;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(HasGeometryInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(HasGeometryInvoker.Name, _args);
        }

        ArgumentDictionary _args = new ArgumentDictionary();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class HasInputMeshInvoker
    {
        public static string Name = "HasInputMesh";
        
        public HasInputMeshInvoker()
        {
        }
        
        public static Output<bool> InvokeAsync(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new HasInputMeshInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var InputMeshPresent = new Output<bool>();
            inst.SetInputMeshPresent(InputMeshPresent);

            context.InvokeAsync(HasInputMeshInvoker.Name, inst._args);
            return InputMeshPresent;
        }
        
        public static bool InvokeAndWait(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new HasInputMeshInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var InputMeshPresent = new Output<bool>();
            inst.SetInputMeshPresent(InputMeshPresent);

            context.InvokeAsync(HasInputMeshInvoker.Name, inst._args).Wait();
            return (bool)InputMeshPresent.Get();
        }
        
        public static HasInputMeshInvoker Create()
        {
            return new HasInputMeshInvoker();
        }
        
        public HasInputMeshInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
                   
        public HasInputMeshInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
                   
        public HasInputMeshInvoker SetInputMeshPresent(Output<bool> InputMeshPresent)
        {
            _args["InputMeshPresent"] = InputMeshPresent;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(HasInputMeshInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(HasInputMeshInvoker.Name, _args);
        }

        ArgumentDictionary _args = new ArgumentDictionary();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        public static string Name = "GetDataEntityQueryInfo";
        
        public GetDataEntityQueryInfoInvoker()
        {
        }
        
        public static CommandAsyncResult InvokeAsync(IQueryContext context
            , DataContainerReference Container
            , DataReference Entity
            , object Query
            , object QueryArguments
            )
        {
            var inst = new GetDataEntityQueryInfoInvoker();
            inst.SetContainer(Container);
            inst.SetEntity(Entity);
            inst.SetQuery(Query);
            inst.SetQueryArguments(QueryArguments);

            return context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, inst._args);
        }
        
        public static void InvokeAndWait(IQueryContext context
            , DataContainerReference Container
            , DataReference Entity
            , object Query
            , object QueryArguments
            )
        {
            var inst = new GetDataEntityQueryInfoInvoker();
            inst.SetContainer(Container);
            inst.SetEntity(Entity);
            inst.SetQuery(Query);
            inst.SetQueryArguments(QueryArguments);

            context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, inst._args).Wait();
        }
        
        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }
        
        public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
                   
        public GetDataEntityQueryInfoInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
                   
        public GetDataEntityQueryInfoInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }
                   
        public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, _args);
        }

        ArgumentDictionary _args = new ArgumentDictionary();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFEMInputMeshInvoker
    {
        public static string Name = "GetFEMInputMesh";
        
        public GetFEMInputMeshInvoker()
        {
        }
        
        public static Output<DataReference> InvokeAsync(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new GetFEMInputMeshInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var InputMesh = new Output<DataReference>();
            inst.SetInputMesh(InputMesh);

            context.InvokeAsync(GetFEMInputMeshInvoker.Name, inst._args);
            return InputMesh;
        }
        
        public static DataReference InvokeAndWait(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new GetFEMInputMeshInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var InputMesh = new Output<DataReference>();
            inst.SetInputMesh(InputMesh);

            context.InvokeAsync(GetFEMInputMeshInvoker.Name, inst._args).Wait();
            return (DataReference)InputMesh.Get();
        }
        
        public static GetFEMInputMeshInvoker Create()
        {
            return new GetFEMInputMeshInvoker();
        }
        
        public GetFEMInputMeshInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
                   
        public GetFEMInputMeshInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
                   
        public GetFEMInputMeshInvoker SetInputMesh(Output<DataReference> InputMesh)
        {
            _args["InputMesh"] = InputMesh;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetFEMInputMeshInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetFEMInputMeshInvoker.Name, _args);
        }

        ArgumentDictionary _args = new ArgumentDictionary();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFEMMeshInvoker
    {
        public static string Name = "GetFEMMesh";
        
        public GetFEMMeshInvoker()
        {
        }
        
        public static Output<DataReference> InvokeAsync(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new GetFEMMeshInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var Mesh = new Output<DataReference>();
            inst.SetMesh(Mesh);

            context.InvokeAsync(GetFEMMeshInvoker.Name, inst._args);
            return Mesh;
        }
        
        public static DataReference InvokeAndWait(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new GetFEMMeshInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var Mesh = new Output<DataReference>();
            inst.SetMesh(Mesh);

            context.InvokeAsync(GetFEMMeshInvoker.Name, inst._args).Wait();
            return (DataReference)Mesh.Get();
        }
        
        public static GetFEMMeshInvoker Create()
        {
            return new GetFEMMeshInvoker();
        }
        
        public GetFEMMeshInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
                   
        public GetFEMMeshInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
                   
        public GetFEMMeshInvoker SetMesh(Output<DataReference> Mesh)
        {
            _args["Mesh"] = Mesh;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetFEMMeshInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetFEMMeshInvoker.Name, _args);
        }

        ArgumentDictionary _args = new ArgumentDictionary();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFEMModelInvoker
    {
        public static string Name = "GetFEMModel";
        
        public GetFEMModelInvoker()
        {
        }
        
        public static Output<DataReference> InvokeAsync(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new GetFEMModelInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var Model = new Output<DataReference>();
            inst.SetModel(Model);

            context.InvokeAsync(GetFEMModelInvoker.Name, inst._args);
            return Model;
        }
        
        public static DataReference InvokeAndWait(IQueryContext context
            , DataContainerReference Container
            , string Name
            )
        {
            var inst = new GetFEMModelInvoker();
            inst.SetContainer(Container);
            inst.SetName(Name);
            var Model = new Output<DataReference>();
            inst.SetModel(Model);

            context.InvokeAsync(GetFEMModelInvoker.Name, inst._args).Wait();
            return (DataReference)Model.Get();
        }
        
        public static GetFEMModelInvoker Create()
        {
            return new GetFEMModelInvoker();
        }
        
        public GetFEMModelInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
                   
        public GetFEMModelInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
                   
        public GetFEMModelInvoker SetModel(Output<DataReference> Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetFEMModelInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetFEMModelInvoker.Name, _args);
        }

        ArgumentDictionary _args = new ArgumentDictionary();
    }
}
