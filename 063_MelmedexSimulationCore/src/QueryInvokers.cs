using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
namespace Melmedex.Simulation.Core
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSimulationGeneratedMeshInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSimulationGeneratedMeshInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSimulationGeneratedMeshInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetSimulationGeneratedMeshInvoker Create()
        {
            return new GetSimulationGeneratedMeshInvoker();
        }

        public GetSimulationGeneratedMeshInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSimulationGeneratedMeshInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetSimulationGeneratedMesh";
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSimulationImportOptionsInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container, string Name)
        {
            var query = new GetSimulationImportOptionsInvoker();
            query.SetContainer(Container);
            query.SetName(Name);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(GetSimulationImportOptionsInvoker.Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Name)
        {
            var query = new GetSimulationImportOptionsInvoker();
            query.SetContainer(Container);
            query.SetName(Name);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(GetSimulationImportOptionsInvoker.Name, query._args).Wait();
            return output.Get();
        }

        public static GetSimulationImportOptionsInvoker Create()
        {
            return new GetSimulationImportOptionsInvoker();
        }

        public GetSimulationImportOptionsInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSimulationImportOptionsInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public GetSimulationImportOptionsInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetSimulationImportOptions";
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSimulationImportOptionsForResultInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSimulationImportOptionsForResultInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSimulationImportOptionsForResultInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetSimulationImportOptionsForResultInvoker Create()
        {
            return new GetSimulationImportOptionsForResultInvoker();
        }

        public GetSimulationImportOptionsForResultInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSimulationImportOptionsForResultInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetSimulationImportOptionsForResult";
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetMechanicalMeshInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMechanicalMeshInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMechanicalMeshInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetMechanicalMeshInvoker Create()
        {
            return new GetMechanicalMeshInvoker();
        }

        public GetMechanicalMeshInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetMechanicalMeshInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetMechanicalMesh";
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetMeshPropertiesInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMeshPropertiesInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMeshPropertiesInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetMeshPropertiesInvoker Create()
        {
            return new GetMeshPropertiesInvoker();
        }

        public GetMeshPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetMeshPropertiesInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetMeshProperties";
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSimulationResultFileInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSimulationResultFileInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSimulationResultFileInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetSimulationResultFileInvoker Create()
        {
            return new GetSimulationResultFileInvoker();
        }

        public GetSimulationResultFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSimulationResultFileInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetSimulationResultFile";
	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetMechanicalSetupFileInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMechanicalSetupFileInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMechanicalSetupFileInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetMechanicalSetupFileInvoker Create()
        {
            return new GetMechanicalSetupFileInvoker();
        }

        public GetMechanicalSetupFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetMechanicalSetupFileInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetMechanicalSetupFile";
	}

}
namespace Melmedex.Simulation.Core.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSolutionInformationFileInvoker
	{
        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Setup)
        {
            var query = new GetSolutionInformationFileInvoker();
            query.SetSetup(Setup);
            var output = new Output<string>();
            query.SetFile(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static string InvokeAndWait(IQueryContext context, DataContainerReference Setup)
        {
            var query = new GetSolutionInformationFileInvoker();
            query.SetSetup(Setup);
            var output = new Output<string>();
            query.SetFile(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetSolutionInformationFileInvoker Create()
        {
            return new GetSolutionInformationFileInvoker();
        }

        public GetSolutionInformationFileInvoker SetSetup(DataContainerReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }

        public GetSolutionInformationFileInvoker SetFile(Output<string> File)
        {
            _args["File"] = File;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetSolutionInformationFile";
	}

}
namespace Melmedex.Simulation.Core
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSolutionSettingsInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSolutionSettingsInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSolutionSettingsInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetSolutionSettingsInvoker Create()
        {
            return new GetSolutionSettingsInvoker();
        }

        public GetSolutionSettingsInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSolutionSettingsInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetSolutionSettings";
	}

}
namespace Melmedex.Simulation.Core.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetStateInvoker
	{
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, System.Object DefaultState)
        {
            var query = new GetStateInvoker();
            query.SetContainer(Container);
            var output = new Output<ComponentState>();
            query.SetState(output);
            query.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, System.Object DefaultState)
        {
            var query = new GetStateInvoker();
            query.SetContainer(Container);
            var output = new Output<ComponentState>();
            query.SetState(output);
            query.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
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

        public GetStateInvoker SetState(System.Object State)
        {
            _args["State"] = State;
            return this;
        }

        public GetStateInvoker SetDefaultState(System.Object DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetState";
	}

}
namespace Melmedex.Simulation.Core
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetStaticOptionsForCdbInvoker
	{
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetStaticOptionsForCdbInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args);
            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetStaticOptionsForCdbInvoker();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(Name, query._args).Wait();
            return output.Get();
        }

        public static GetStaticOptionsForCdbInvoker Create()
        {
            return new GetStaticOptionsForCdbInvoker();
        }

        public GetStaticOptionsForCdbInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetStaticOptionsForCdbInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetStaticOptionsForCdb";
	}

}
