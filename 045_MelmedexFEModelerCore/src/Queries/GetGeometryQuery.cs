namespace Melmedex.FEModeler.Core.Queries
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;

    [Query("GetGeometry", Namespace="FEModeler", Exposure=ExposureLevel.Undocumented, DeprecatedAlias="GetOutputGeometry"), DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "GetGeometry")]
    public class GetGeometryQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public string Name;
        [Parameter(IsReturnValue=true)]
        public Output<DataReference> Geometry;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(this.Container))
            {
                foreach (DataReference reference in context.Project.GetDataReferencesByType(this.Container, "Geometry"))
                {
                    if (reference.Name == this.Name)
                    {
                        this.Geometry.Set(reference);
                        return;
                    }
                }
            }
            throw new ArgumentException(Message.Format("Geometry of name {0} not found in container {1}.", new object[] { this.Name, this.Container.Name }));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container, string Name)
        {
            return Create().SetContainer(Container).SetName(Name).InvokeAsync(context);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Name)
        {
            GetGeometryQuery query = Create(Container, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.Geometry.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name)
        {
            return Create().SetContainer(Container).SetName(Name).InvokeAsync(progressMonitor, context);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name)
        {
            GetGeometryQuery query = Create(Container, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.Geometry.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetGeometryQuery query = Create(Container, Name);
            context.InvokeAsync(invokeConfiguration, query);
            return query.Geometry;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetGeometryQuery query = Create(Container, Name);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return query.Geometry.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container, string Name)
        {
            return Create().SetContainer(Container).SetName(Name).InvokeAsync(CurrentContext.AsQueryContext);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container, string Name)
        {
            GetGeometryQuery query = Create(Container, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.Geometry.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetGeometryQuery query = Create(Container, Name);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.Geometry;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetGeometryQuery query = Create(Container, Name);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return query.Geometry.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGeometryQuery Create()
        {
            return new GetGeometryQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGeometryQuery Create(DataContainerReference Container, string Name)
        {
            return Create().SetContainer(Container).SetName(Name).SetGeometry(new Output<DataReference>());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGeometryQuery SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGeometryQuery SetName(string new_Name)
        {
            this.Name = new_Name;
            this._arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGeometryQuery SetGeometry(Output<DataReference> new_Geometry)
        {
            this.Geometry = new_Geometry;
            this._arguments_.Add("Geometry");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (this.Geometry == null)
            {
                this.SetGeometry(new Output<DataReference>());
            }
            this.InvokeAsync(context).Wait();
            return this.Geometry.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (this.Geometry == null)
            {
                this.SetGeometry(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return this.Geometry;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.Geometry == null)
            {
                this.SetGeometry(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.Geometry.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.Geometry == null)
            {
                this.SetGeometry(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.Geometry;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Returns the reference of the container's FEMGeometry data entity.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Container DataReference";
            }
            if (paramName == "Name")
            {
                return "Name of the entity";
            }
            if (paramName == "Geometry")
            {
                return "The reference of the FEMGeometry data entity";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
