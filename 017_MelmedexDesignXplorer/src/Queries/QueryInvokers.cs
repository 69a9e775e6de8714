namespace Melmedex.DesignXplorer.Queries
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.IO;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Commands;

    /// <summary>
    /// Invoker for query GetResponsePoint
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResponsePointInvoker
    {
        public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Model, System.String Name)
        {
            var invoker = new GetResponsePointInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetResponsePoint(output);
            context.InvokeAsync(GetResponsePointInvoker.Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="Model">Name: Model, Type: Model, Documentation: Model of selected parameter</param>
        /// <param name="Name">Name: Name, Type: string, Documentation: Name of the Response Point cell to be retrived</param>
        /// <param name="ResponsePoint">Name: ResponsePoint, Type: ResponsePoint, Documentation: Response Point cell found from model</param>        

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Model, System.String Name)
        {
            var invoker = new GetResponsePointInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetResponsePoint(output);
            context.InvokeAsync(GetResponsePointInvoker.Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetResponsePointInvoker Create()
        {
            return new GetResponsePointInvoker();
        }

        public static string Name = "GetResponsePoint";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetResponsePointInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }


        public GetResponsePointInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }


        public GetResponsePointInvoker SetResponsePoint(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ResponsePoint)
        {
            _args["ResponsePoint"] = ResponsePoint;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetResponsePointChart
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResponsePointChartInvoker
    {
        public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference ResponsePoint, System.String Name)
        {
            var invoker = new GetResponsePointChartInvoker();
            invoker.SetResponsePoint(ResponsePoint);
            invoker.SetName(Name);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetChart(output);
            context.InvokeAsync(GetResponsePointChartInvoker.Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="ResponsePoint">Name: ResponsePoint, Type: ResponsePoint, Documentation: Response Point to be accessed</param>
        /// <param name="Name">Name: Name, Type: string, Documentation: Name of the Chart cell to be retrived</param>
        /// <param name="Chart">Name: Chart, Type: Chart, Documentation: Chart cell found from Response Point</param>        

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference ResponsePoint, System.String Name)
        {
            var invoker = new GetResponsePointChartInvoker();
            invoker.SetResponsePoint(ResponsePoint);
            invoker.SetName(Name);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetChart(output);
            context.InvokeAsync(GetResponsePointChartInvoker.Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetResponsePointChartInvoker Create()
        {
            return new GetResponsePointChartInvoker();
        }

        public static string Name = "GetResponsePointChart";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetResponsePointChartInvoker SetResponsePoint(Melmedex.Core.DataModel.DataReference ResponsePoint)
        {
            _args["ResponsePoint"] = ResponsePoint;
            return this;
        }


        public GetResponsePointChartInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }


        public GetResponsePointChartInvoker SetChart(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Chart)
        {
            _args["Chart"] = Chart;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetResponsePointCharts
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResponsePointChartsInvoker
    {
        public static Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference ResponsePoint)
        {
            var invoker = new GetResponsePointChartsInvoker();
            invoker.SetResponsePoint(ResponsePoint);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invoker.SetCharts(output);
            context.InvokeAsync(Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="ResponsePoint">Name: ResponsePoint, Type: ResponsePoint, Documentation: Response Point to be accessed</param>
        /// <param name="Charts">Name: Charts, Type: Charts, Documentation: Chart cells found from Response Point</param>        

        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference ResponsePoint)
        {
            var invoker = new GetResponsePointChartsInvoker();
            invoker.SetResponsePoint(ResponsePoint);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invoker.SetCharts(output);
            context.InvokeAsync(Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetResponsePointChartsInvoker Create()
        {
            return new GetResponsePointChartsInvoker();
        }

        public static string Name = "GetResponsePointCharts";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetResponsePointChartsInvoker SetResponsePoint(Melmedex.Core.DataModel.DataReference ResponsePoint)
        {
            _args["ResponsePoint"] = ResponsePoint;
            return this;
        }


        public GetResponsePointChartsInvoker SetCharts(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> Charts)
        {
            _args["Charts"] = Charts;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetResponsePoints
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResponsePointsInvoker
    {
        public static Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Model)
        {
            var invoker = new GetResponsePointsInvoker();
            invoker.SetModel(Model);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invoker.SetResponsePoints(output);
            context.InvokeAsync(Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="Model">Name: Model, Type: Model, Documentation: Model of selected parameter</param>
        /// <param name="ResponsePoints">Name: ResponsePoints, Type: ResponsePoints, Documentation: Response Point cells found from model</param>        

        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Model)
        {
            var invoker = new GetResponsePointsInvoker();
            invoker.SetModel(Model);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invoker.SetResponsePoints(output);
            context.InvokeAsync(Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetResponsePointsInvoker Create()
        {
            return new GetResponsePointsInvoker();
        }

        public static string Name = "GetResponsePoints";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetResponsePointsInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }


        public GetResponsePointsInvoker SetResponsePoints(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> ResponsePoints)
        {
            _args["ResponsePoints"] = ResponsePoints;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetRomBuilderSelectableFieldNames
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRomBuilderSelectableFieldNamesInvoker
    {
        public static Output<System.String> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            var invoker = new GetRomBuilderSelectableFieldNamesInvoker();
            invoker.SetContainerRef(ContainerRef);
            var output = new global::Melmedex.Core.Commands.Output<System.String>();
            invoker.SetSelectableFieldNames(output);
            context.InvokeAsync(Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="ContainerRef">Name: ContainerRef, Type: ProjectSystem.DataContainerReference, Documentation: Reference to the ROM component container</param>
        /// <param name="SelectableFieldNames">Name: SelectableFieldNames, Type: string, Documentation: Serialized List of selectable row names returned from build</param>        

        public static System.String InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            var invoker = new GetRomBuilderSelectableFieldNamesInvoker();
            invoker.SetContainerRef(ContainerRef);
            var output = new global::Melmedex.Core.Commands.Output<System.String>();
            invoker.SetSelectableFieldNames(output);
            context.InvokeAsync(Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetRomBuilderSelectableFieldNamesInvoker Create()
        {
            return new GetRomBuilderSelectableFieldNamesInvoker();
        }

        public static string Name = "GetRomBuilderSelectableFieldNames";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetRomBuilderSelectableFieldNamesInvoker SetContainerRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            _args["ContainerRef"] = ContainerRef;
            return this;
        }


        public GetRomBuilderSelectableFieldNamesInvoker SetSelectableFieldNames(Melmedex.Core.Commands.Output<System.String> SelectableFieldNames)
        {
            _args["SelectableFieldNames"] = SelectableFieldNames;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetRomBuilderSelectableFieldStatus
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRomBuilderSelectableFieldStatusInvoker
    {
        public static Output<System.String> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            var invoker = new GetRomBuilderSelectableFieldStatusInvoker();
            invoker.SetContainerRef(ContainerRef);
            var output = new global::Melmedex.Core.Commands.Output<System.String>();
            invoker.SetSelectableFieldStatus(output);
            context.InvokeAsync(Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="ContainerRef">Name: ContainerRef, Type: ProjectSystem.DataContainerReference, Documentation: Reference to the ROM component container</param>
        /// <param name="SelectableFieldStatus">Name: SelectableFieldStatus, Type: string, Documentation: Serialized List of rows status string returned from build</param>        

        public static System.String InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            var invoker = new GetRomBuilderSelectableFieldStatusInvoker();
            invoker.SetContainerRef(ContainerRef);
            var output = new global::Melmedex.Core.Commands.Output<System.String>();
            invoker.SetSelectableFieldStatus(output);
            context.InvokeAsync(Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetRomBuilderSelectableFieldStatusInvoker Create()
        {
            return new GetRomBuilderSelectableFieldStatusInvoker();
        }

        public static string Name = "GetRomBuilderSelectableFieldStatus";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetRomBuilderSelectableFieldStatusInvoker SetContainerRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            _args["ContainerRef"] = ContainerRef;
            return this;
        }


        public GetRomBuilderSelectableFieldStatusInvoker SetSelectableFieldStatus(Melmedex.Core.Commands.Output<System.String> SelectableFieldStatus)
        {
            _args["SelectableFieldStatus"] = SelectableFieldStatus;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetROMComponentStatus
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetROMComponentStatusInvoker
    {
        public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<System.String,System.Object> DefaultState)
        {
            var invoker = new GetROMComponentStatusInvoker();
            invoker.SetContainer(Container);
            invoker.SetDefaultState(DefaultState);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(output);
            context.InvokeAsync(Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="Container">Name: Container, Type: ProjectSystem.DataContainerReference, Documentation: Reference to the ROM (Table/Chart) object</param>
        /// <param name="DefaultState">Name: DefaultState, Type: object, Documentation: Default state in compact mode</param>
        /// <param name="State">Name: State, Type: object, Documentation: State</param>        

        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<System.String,System.Object> DefaultState)
        {
            var invoker = new GetROMComponentStatusInvoker();
            invoker.SetContainer(Container);
            invoker.SetDefaultState(DefaultState);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            invoker.SetState(output);
            context.InvokeAsync(Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetROMComponentStatusInvoker Create()
        {
            return new GetROMComponentStatusInvoker();
        }

        public static string Name = "GetROMComponentStatus";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetROMComponentStatusInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }


        public GetROMComponentStatusInvoker SetDefaultState(System.Collections.Generic.Dictionary<System.String,System.Object> DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }


        public GetROMComponentStatusInvoker SetState(System.Object State)
        {
            _args["State"] = State;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetSnapshotPath
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSnapshotPathInvoker
    {
        public static Output<System.String> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            var invoker = new GetSnapshotPathInvoker();
            invoker.SetPoint(Point);
            invoker.SetContainerRef(ContainerRef);
            var output = new global::Melmedex.Core.Commands.Output<System.String>();
            invoker.SetSnapshotPath(output);
            context.InvokeAsync(Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="Point">Name: Point, Type: DataModel.DataReference, Documentation: Identifier of the design point of which to get the snapshot</param>
        /// <param name="ContainerRef">Name: ContainerRef, Type: ProjectSystem.DataContainerReference, Documentation: Current Container</param>
        /// <param name="SnapshotPath">Name: SnapshotPath, Type: string, Documentation: Path where snapshot should be created</param>        

        public static System.String InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Point, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            var invoker = new GetSnapshotPathInvoker();
            invoker.SetPoint(Point);
            invoker.SetContainerRef(ContainerRef);
            var output = new global::Melmedex.Core.Commands.Output<System.String>();
            invoker.SetSnapshotPath(output);
            context.InvokeAsync(Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetSnapshotPathInvoker Create()
        {
            return new GetSnapshotPathInvoker();
        }

        public static string Name = "GetSnapshotPath";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetSnapshotPathInvoker SetPoint(Melmedex.Core.DataModel.DataReference Point)
        {
            _args["Point"] = Point;
            return this;
        }


        public GetSnapshotPathInvoker SetContainerRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            _args["ContainerRef"] = ContainerRef;
            return this;
        }


        public GetSnapshotPathInvoker SetSnapshotPath(Melmedex.Core.Commands.Output<System.String> SnapshotPath)
        {
            _args["SnapshotPath"] = SnapshotPath;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetDXVariable
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDXVariableInvoker
    {
        public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Model, System.String Name)
        {
            var invoker = new GetDXVariableInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetVariable(output);
            context.InvokeAsync(GetDXVariableInvoker.Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="Model">Name: Model, Type: Model, Documentation: Model of selected parameter</param>
        /// <param name="Name">Name: Name, Type: string, Documentation: Name of the Response Point cell to be retrived</param>
        /// <param name="Variable">Name: Variable, Type: ResponsePoint, Documentation: Response Point cell found from model</param>        

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.DataReference Model, System.String Name)
        {
            var invoker = new GetDXVariableInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetVariable(output);
            context.InvokeAsync(GetDXVariableInvoker.Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetDXVariableInvoker Create()
        {
            return new GetDXVariableInvoker();
        }

        public static string Name = "GetDXVariable";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetDXVariableInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }


        public GetDXVariableInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }


        public GetDXVariableInvoker SetVariable(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Variable)
        {
            _args["Variable"] = Variable;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


    /// <summary>
    /// Invoker for query GetWarning
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetWarningInvoker
    {
        public static Output<Melmedex.DesignXplorer.DataModel.WarningData> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new GetWarningInvoker();
            invoker.SetContainer(Container);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.DesignXplorer.DataModel.WarningData>();
            invoker.SetWarning(output);
            context.InvokeAsync(Name, invoker._args);	
            return output;
        }

        /// <param name="context">The `IQueryContext` to use</param>
        /// <param name="Container">Name: Container, Type: ProjectSystem.DataContainerReference, Documentation: Reference to the container to read from</param>
        /// <param name="Warning">Name: Warning, Type: object, Documentation: Warning content</param>        

        public static Melmedex.DesignXplorer.DataModel.WarningData InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new GetWarningInvoker();
            invoker.SetContainer(Container);
            var output = new global::Melmedex.Core.Commands.Output<Melmedex.DesignXplorer.DataModel.WarningData>();
            invoker.SetWarning(output);
            context.InvokeAsync(Name, invoker._args).Wait();	
            return output.Get();
        }

        public static GetWarningInvoker Create()
        {
            return new GetWarningInvoker();
        }

        public static string Name = "GetWarning";
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary(); 
        public GetWarningInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }


        public GetWarningInvoker SetWarning(System.Object Warning)
        {
            _args["Warning"] = Warning;
            return this;
        }


        public void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();        
        }

        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);        
        }

    }


}
