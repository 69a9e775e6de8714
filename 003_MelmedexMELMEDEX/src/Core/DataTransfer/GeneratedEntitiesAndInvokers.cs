using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferDataObjectEntityWriter : DataTransferDataObjectEntityReader
    {
        private readonly Project _project;

        public DataTransferDataObjectEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
        public new string FileName
        {
            get { return base.FileName; }
            set
            {
                var args = new Dictionary<string, object>();
                args.Add("FileName", value);
                _project.SetProperties(_entity, args);
            }
        }
        public new bool Deleted
        {
            get { return base.Deleted; }
            set
            {
                var args = new Dictionary<string, object>();
                args.Add("Deleted", value);
                _project.SetProperties(_entity, args);
            }
        }
        public new DataReference Data
        {
            get { return base.Data; }
            set
            {
                var args = new Dictionary<string, object>();
                args.Add("Data", value);
                _project.SetProperties(_entity, args);
            }
        }
        public new object Key
        {
            get { return base.Key; }
            set
            {
                var args = new Dictionary<string, object>();
                args.Add("Key", value);
                _project.SetProperties(_entity, args);
            }
        }
        public new DataContainerReference UpstreamContainer
        {
            get { return base.UpstreamContainer; }
            set
            {
                var args = new Dictionary<string, object>();
                args.Add("UpstreamContainer", value);
                _project.SetProperties(_entity, args);
            }
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class FESetupDataTransferHandlerEntityReader
    {
        public const string TypeString = "FESetupDataTransferHandler";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public FESetupDataTransferHandlerEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type FESetupDataTransferHandler, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class FESetupDataTransferHandlerEntityWriter : FESetupDataTransferHandlerEntityReader
    {
        private readonly Project _project;

        public FESetupDataTransferHandlerEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeometryDataTransferHandlerEntityReader
    {
        public const string TypeString = "GeometryDataTransferHandler";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public GeometryDataTransferHandlerEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type GeometryDataTransferHandler, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeometryDataTransferHandlerEntityWriter : GeometryDataTransferHandlerEntityReader
    {
        private readonly Project _project;

        public GeometryDataTransferHandlerEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputDataTransferDataObjectEntityReader
    {
        public const string TypeString = "InputDataTransferDataObject";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public InputDataTransferDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type InputDataTransferDataObject, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputDataTransferDataObjectEntityWriter : InputDataTransferDataObjectEntityReader
    {
        private readonly Project _project;

        public InputDataTransferDataObjectEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReferenceDataTransferDataObjectEntityReader
    {
        public const string TypeString = "ReferenceDataTransferDataObject";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ReferenceDataTransferDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ReferenceDataTransferDataObject, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReferenceDataTransferDataObjectEntityWriter : ReferenceDataTransferDataObjectEntityReader
    {
        private readonly Project _project;

        public ReferenceDataTransferDataObjectEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationGeneratedMeshTransferHandlerEntityReader
    {
        public const string TypeString = "SimulationGeneratedMeshTransferHandler";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SimulationGeneratedMeshTransferHandlerEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationGeneratedMeshTransferHandler, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationGeneratedMeshTransferHandlerEntityWriter : SimulationGeneratedMeshTransferHandlerEntityReader
    {
        private readonly Project _project;

        public SimulationGeneratedMeshTransferHandlerEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSetupDataTransferHandlerEntityReader
    {
        public const string TypeString = "SimulationSetupDataTransferHandler";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SimulationSetupDataTransferHandlerEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationSetupDataTransferHandler, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSetupDataTransferHandlerEntityWriter : SimulationSetupDataTransferHandlerEntityReader
    {
        private readonly Project _project;

        public SimulationSetupDataTransferHandlerEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSolutionDataTransferHandlerEntityReader
    {
        public const string TypeString = "SimulationSolutionDataTransferHandler";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SimulationSolutionDataTransferHandlerEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationSolutionDataTransferHandler, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSolutionDataTransferHandlerEntityWriter : SimulationSolutionDataTransferHandlerEntityReader
    {
        private readonly Project _project;

        public SimulationSolutionDataTransferHandlerEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolidSectionDataTransferHandlerEntityReader
    {
        public const string TypeString = "SolidSectionDataTransferHandler";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SolidSectionDataTransferHandlerEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SolidSectionDataTransferHandler, got " + entityReference.Type, nameof(entityReference));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolidSectionDataTransferHandlerEntityWriter : SolidSectionDataTransferHandlerEntityReader
    {
        private readonly Project _project;

        public SolidSectionDataTransferHandlerEntityWriter(DataReference entityReference, Project project) :
            base(entityReference, project)
        {
            _project = project;
        }
    }
}
namespace Melmedex.MELMEDEX.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanUseTransferDataInvoker
    {
        public static string Name = "CanUseTransferData";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public CanUseTransferDataInvoker()
        {
        }

        public static Output<List<string>> InvokeAsync(IQueryContext context,
            DataReference SourceComponentTemplate,
            DataReference TargetComponentTemplate,
            string TransferName,
            object SourceSystemProperties,
            object TargetSystemProperties,
            object TransferDataTypes)
        {
            var invoker = new CanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var CanUseDataTypes = new Output<List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args);

            return CanUseDataTypes;
        }

        public static List<string> InvokeAndWait(IQueryContext context,
            DataReference SourceComponentTemplate,
            DataReference TargetComponentTemplate,
            string TransferName,
            object SourceSystemProperties,
            object TargetSystemProperties,
            object TransferDataTypes)
        {
            var invoker = new CanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var CanUseDataTypes = new Output<List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args).Wait();

            return CanUseDataTypes.Get();
        }

        public static CanUseTransferDataInvoker Create()
        {
            return new CanUseTransferDataInvoker();
        }

        public CanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }

        public CanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }

        public CanUseTransferDataInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }

        public CanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }

        public CanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }

        public CanUseTransferDataInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }

        public CanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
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
    }
}
namespace Melmedex.MELMEDEX.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        public static string Name = "GetDataEntityQueryInfo";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetDataEntityQueryInfoInvoker()
        {
        }

        public static CommandAsyncResult InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            object Query,
            object QueryArguments)
        {
            var invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            object Query,
            object QueryArguments)
        {
            var invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, invoker._args).Wait();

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
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.MELMEDEX.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetEnvironmentVariablesForRsmDpUpdateInvoker
    {
        public static string Name = "GetEnvironmentVariablesForRsmDpUpdate";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetEnvironmentVariablesForRsmDpUpdateInvoker()
        {
        }

        public static Output<ReadOnlyCollection<string>> InvokeAsync(IQueryContext context,
            DataContainerReference Container)
        {
            var invoker = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            invoker.SetContainer(Container);
            var Environment = new Output<ReadOnlyCollection<string>>();
            invoker.SetEnvironment(Environment);
            context.InvokeAsync(Name, invoker._args);

            return Environment;
        }

        public static ReadOnlyCollection<string> InvokeAndWait(IQueryContext context,
            DataContainerReference Container)
        {
            var invoker = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            invoker.SetContainer(Container);
            var Environment = new Output<ReadOnlyCollection<string>>();
            invoker.SetEnvironment(Environment);
            context.InvokeAsync(Name, invoker._args).Wait();

            return Environment.Get();
        }

        public static GetEnvironmentVariablesForRsmDpUpdateInvoker Create()
        {
            return new GetEnvironmentVariablesForRsmDpUpdateInvoker();
        }

        public GetEnvironmentVariablesForRsmDpUpdateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetEnvironmentVariablesForRsmDpUpdateInvoker SetEnvironment(object Environment)
        {
            _args["Environment"] = Environment;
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
    }
}
namespace Melmedex.MELMEDEX.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMapdlInputFileInvoker
    {
        public static string Name = "GetMapdlInputFile";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetMapdlInputFileInvoker()
        {
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            string Name)
        {
            var invoker = new GetMapdlInputFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(GetMapdlInputFileInvoker.Name, invoker._args);

            return DataEntity;
        }

        public static DataReference InvokeAndWait(IQueryContext context,
            DataContainerReference Container,
            string Name)
        {
            var invoker = new GetMapdlInputFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(GetMapdlInputFileInvoker.Name, invoker._args).Wait();

            return DataEntity.Get();
        }

        public static GetMapdlInputFileInvoker Create()
        {
            return new GetMapdlInputFileInvoker();
        }

        public GetMapdlInputFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetMapdlInputFileInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public GetMapdlInputFileInvoker SetDataEntity(Output<DataReference> DataEntity)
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
    }
}
namespace Melmedex.MELMEDEX.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMapdlSetupInvoker
    {
        public static string Name = "GetMapdlSetup";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetMapdlSetupInvoker()
        {
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context,
            DataContainerReference Container)
        {
            var invoker = new GetMapdlSetupInvoker();
            invoker.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, invoker._args);

            return DataEntity;
        }

        public static DataReference InvokeAndWait(IQueryContext context,
            DataContainerReference Container)
        {
            var invoker = new GetMapdlSetupInvoker();
            invoker.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, invoker._args).Wait();

            return DataEntity.Get();
        }

        public static GetMapdlSetupInvoker Create()
        {
            return new GetMapdlSetupInvoker();
        }

        public GetMapdlSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetMapdlSetupInvoker SetDataEntity(Output<DataReference> DataEntity)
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
    }
}
namespace Melmedex.MELMEDEX.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAnalysisSettingsInvoker
    {
        public static string Name = "GetAnalysisSettings";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetAnalysisSettingsInvoker()
        {
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context,
            DataContainerReference Container)
        {
            var invoker = new GetAnalysisSettingsInvoker();
            invoker.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, invoker._args);

            return DataEntity;
        }

        public static DataReference InvokeAndWait(IQueryContext context,
            DataContainerReference Container)
        {
            var invoker = new GetAnalysisSettingsInvoker();
            invoker.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, invoker._args).Wait();

            return DataEntity.Get();
        }

        public static GetAnalysisSettingsInvoker Create()
        {
            return new GetAnalysisSettingsInvoker();
        }

        public GetAnalysisSettingsInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetAnalysisSettingsInvoker SetDataEntity(Output<DataReference> DataEntity)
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
    }
}
