using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalLoad.Core.Queries
{
    ///<summary>
    ///Gets the information required to query for the data entity for external loading. This information is intended to be sent over in a query
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        public static string Name = "GetDataEntityQueryInfo";
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
             context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name,invoker._args).Wait();
        }
        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container){_args["Container"] = Container; return this; }
        public GetDataEntityQueryInfoInvoker SetEntity(DataReference Entity){_args["Entity"] = Entity; return this; }
        public GetDataEntityQueryInfoInvoker SetQuery(object Query){_args["Query"] = Query; return this; }
        public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments){_args["QueryArguments"] = QueryArguments; return this; }
        public void InvokeAndWait(IQueryContext context){context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name,_args);
        }
    }
    ///<summary>
    ///Gets the external load column data
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalLoadColumnDataInvoker
    {
        public static string Name = "GetExternalLoadColumnData";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnDataInvoker invoker = new GetExternalLoadColumnDataInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            invoker.SetName(Name);
            Output<DataReference> DataEntityOutput = new Output<DataReference>();
            invoker.SetDataEntity(DataEntityOutput);
            context.InvokeAsync(GetExternalLoadColumnDataInvoker.Name, invoker._args);
            return DataEntityOutput;
        }
        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileDataProperty, string Name)
        {
            GetExternalLoadColumnDataInvoker invoker = new GetExternalLoadColumnDataInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            invoker.SetName(Name);
            Output<DataReference> DataEntityOutput = new Output<DataReference>();
            invoker.SetDataEntity(DataEntityOutput);
            context.InvokeAsync(GetExternalLoadColumnDataInvoker.Name, invoker._args).Wait();
            return DataEntityOutput.Get();
        }
        public static GetExternalLoadColumnDataInvoker Create()
        {
            return new GetExternalLoadColumnDataInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public GetExternalLoadColumnDataInvoker SetFileDataProperty(DataReference FileDataProperty){_args["FileDataProperty"] = FileDataProperty; return this; }
        public GetExternalLoadColumnDataInvoker SetName(string Name){_args["Name"] = Name; return this; }
        public GetExternalLoadColumnDataInvoker SetDataEntity(Output<DataReference> DataEntity){ _args["DataEntity"] = DataEntity;return this; }
        public void InvokeAndWait(IQueryContext context){context.InvokeAsync(GetExternalLoadColumnDataInvoker.Name, _args).Wait();}
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetExternalLoadColumnDataInvoker.Name, _args);
        }
    }
    ///<summary>
    ///Get the external load data required to load a transient simulation and provide scaling and transforming
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalLoadDataInvoker
    {
        public static string Name = "GetExternalLoadData";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetExternalLoadDataInvoker invoker = new GetExternalLoadDataInvoker();
            invoker.SetContainer(Container);
            Output<DataReference> LoadDataOutput = new Output<DataReference>();
            invoker.SetLoadData(LoadDataOutput);
            context.InvokeAsync(GetExternalLoadDataInvoker.Name, invoker._args);
            return LoadDataOutput;
        }
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetExternalLoadDataInvoker invoker = new GetExternalLoadDataInvoker();
            invoker.SetContainer(Container);
            Output<DataReference> LoadDataOutput = new Output<DataReference>();
            invoker.SetLoadData(LoadDataOutput);
            context.InvokeAsync(GetExternalLoadDataInvoker.Name, invoker._args).Wait();
            return LoadDataOutput.Get();
        }
        public static GetExternalLoadDataInvoker Create()
        {
            return new GetExternalLoadDataInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public GetExternalLoadDataInvoker SetContainer(DataContainerReference Container){_args["Container"] = Container; return this; }
        public GetExternalLoadDataInvoker SetLoadData(Output<DataReference> LoadData){ _args["LoadData"] = LoadData;return this; }
        public void InvokeAndWait(IQueryContext context){context.InvokeAsync(GetExternalLoadDataInvoker.Name, _args).Wait();}
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetExternalLoadDataInvoker.Name, _args);
        }
    }
    ///<summary>
    ///Get the file of the external load file data
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalLoadFileDataInvoker
    {
        public static string Name = "GetExternalLoadFileData";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference LoadData, string Name)
        {
            GetExternalLoadFileDataInvoker invoker = new GetExternalLoadFileDataInvoker();
            invoker.SetLoadData(LoadData);
            invoker.SetName(Name);
            Output<DataReference> FileDataOutput = new Output<DataReference>();
            invoker.SetFileData(FileDataOutput);
            context.InvokeAsync(GetExternalLoadFileDataInvoker.Name, invoker._args);
            return FileDataOutput;
        }
        public static DataReference InvokeAndWait(IQueryContext context, DataReference LoadData, string Name)
        {
            GetExternalLoadFileDataInvoker invoker = new GetExternalLoadFileDataInvoker();
            invoker.SetLoadData(LoadData);
            invoker.SetName(Name);
            Output<DataReference> FileDataOutput = new Output<DataReference>();
            invoker.SetFileData(FileDataOutput);
            context.InvokeAsync(GetExternalLoadFileDataInvoker.Name, invoker._args).Wait();
            return FileDataOutput.Get();
        }
        public static GetExternalLoadFileDataInvoker Create()
        {
            return new GetExternalLoadFileDataInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public GetExternalLoadFileDataInvoker SetLoadData(DataReference LoadData){_args["LoadData"] = LoadData; return this; }
        public GetExternalLoadFileDataInvoker SetName(string Name){_args["Name"] = Name; return this; }
        public GetExternalLoadFileDataInvoker SetFileData(Output<DataReference> FileData){ _args["FileData"] = FileData;return this; }
        public void InvokeAndWait(IQueryContext context){context.InvokeAsync(GetExternalLoadFileDataInvoker.Name, _args).Wait();}
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetExternalLoadFileDataInvoker.Name, _args);
        }
    }
    ///<summary>
    ///Gets the external load file data property
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalLoadFileDataPropertyInvoker
    {
        public static string Name = "GetExternalLoadFileDataProperty";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference FileData)
        {
            GetExternalLoadFileDataPropertyInvoker invoker = new GetExternalLoadFileDataPropertyInvoker();
            invoker.SetFileData(FileData);
            Output<DataReference> FileDataPropertyOutput = new Output<DataReference>();
            invoker.SetFileDataProperty(FileDataPropertyOutput);
            context.InvokeAsync(GetExternalLoadFileDataPropertyInvoker.Name, invoker._args);
            return FileDataPropertyOutput;
        }
        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileData)
        {
            GetExternalLoadFileDataPropertyInvoker invoker = new GetExternalLoadFileDataPropertyInvoker();
            invoker.SetFileData(FileData);
            Output<DataReference> FileDataPropertyOutput = new Output<DataReference>();
            invoker.SetFileDataProperty(FileDataPropertyOutput);
            context.InvokeAsync(GetExternalLoadFileDataPropertyInvoker.Name, invoker._args).Wait();
            return FileDataPropertyOutput.Get();
        }
        public static GetExternalLoadFileDataPropertyInvoker Create()
        {
            return new GetExternalLoadFileDataPropertyInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public GetExternalLoadFileDataPropertyInvoker SetFileData(DataReference FileData){_args["FileData"] = FileData; return this; }
        public GetExternalLoadFileDataPropertyInvoker SetFileDataProperty(Output<DataReference> FileDataProperty){ _args["FileDataProperty"] = FileDataProperty;return this; }
        public void InvokeAndWait(IQueryContext context){context.InvokeAsync(GetExternalLoadFileDataPropertyInvoker.Name, _args).Wait();}
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetExternalLoadFileDataPropertyInvoker.Name, _args);
        }
    }
}
