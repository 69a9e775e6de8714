using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    ///  Get the DataReference of the Model. 
    ///  An exception is thrown if the entity is not found. 
    ///  </summary> 
    ///  <example>
    ///  <para>
    ///  The following example shows how the user can get a Model to change one of its properties.
    ///  </para>
    ///  <code>
    ///      system1 = GetSystem(Name="RSO")
    ///      designofExperiment1 = system1.GetContainer(ComponentName="Design of Experiment")
    ///      dOEModel1 = designofExperiment1.GetModel()
    ///      dOEModel1.DOEType = "eDOETYPE_OSFD"
    ///  </code>
    ///  </example>
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "GetModel")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "GetModel")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "GetModel")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "GetModel")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "GetModel")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "GetModel")]
    [Query("GetModel", Namespace = "Parameters", Exposure = ExposureLevel.DataExtensionLanguage)]
    public class GetModelQuery : IQuery
    {
        public GetModelQuery()
        {
        }

        /// <summary>
        /// The Container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The DataReference of the Model.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Model;
        public void Execute(IQueryContext context)
        {
            var model = Addin.GetMetaModelFromContainer(context, Container);
            if (model != null)
            {
                Output.SetIfNotNull(Model, model);
            }
            else
            {
                throw new ArgumentException(Message.Format("Model of container {0} not found.", Container.Name));
            }
        }

        // Generated Methods


        /// <summary>
        /// Invokes the query asynchronously and returns its output.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            context.InvokeAsync(query);
            
            return Model;
        }
                    /// <summary>
            /// Invokes the query, waits for it and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
                        var __conf__ = new InvokeConfiguration();
            __conf__.WillBeWaitedFor = true;
            context.InvokeAsync(__conf__, query).Wait();

                        return Model.Get();
            
        }
                    /// <summary>
            /// Invokes the query asynchronously and returns its output.
            /// </summary>
                /// <param name="progressMonitor">The progress monitor to track query execution.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor ,  DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            context.InvokeAsync(progressMonitor, query);
            
            return Model;
        }
                    /// <summary>
            /// Invokes the query, waits for it and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor ,  DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
                        var __conf__ = new InvokeConfiguration();
            __conf__.WillBeWaitedFor = true;
            __conf__.ProgressMonitor = progressMonitor;
            context.InvokeAsync(__conf__, query).Wait();

                        return Model.Get();
            
        }
                    /// <summary>
            /// Invokes the query asynchronously and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output< DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            context.InvokeAsync(invokeConfiguration, query);
            
            return Model;
        }
                    /// <summary>
            /// Invokes the query, waits for it and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static  DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();

            return Model.Get();
            
        }
        /// <summary>
        /// Invokes the query asynchronously and returns its output.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output< DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            
            return Model;
        }
            /// <summary>
            /// Invokes the query, waits for it and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
                        var __conf__ = new InvokeConfiguration();
            __conf__.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(__conf__, query).Wait();

                        return Model.Get();
            
        }
        /// <summary>
        /// Invokes the query asynchronously and returns its output.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output< DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            
            return Model;
        }
            /// <summary>
            /// Invokes the query, waits for it and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static  DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();

            return Model.Get();
        }
        /// <summary>
        /// Creates an instance of the query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetModelQuery Create()
        {
            return new GetModelQuery();
        }
        /// <summary>
        /// Creates an instance of the query and sets the specified arguments.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetModelQuery Create(DataContainerReference Container)
        {
            var query = new GetModelQuery();
            query.SetContainer(Container);
            var Model = new Output< DataReference>();
            query.SetModel(Model);
            return query;
        }
        /// <summary>
        /// Set the value of Container and specify it is present.
        /// </summary>
        /// <returns>The query.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetModelQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
                                    _arguments_.Add("Container");
            
            return this;
        }
        /// <summary>
        /// Set the value of Model and specify it is present.
        /// </summary>
        /// <returns>The query.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetModelQuery SetModel(Output< DataReference> new_Model)
        {
            Model = new_Model;
                                    _arguments_.Add("Model");
            
            return this;
        }
                    /// <summary>
            /// Invokes the query, waits for it and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public  DataReference InvokeAndWait(IQueryContext context)
        {
                        if (Model == null){
                SetModel(new Output< DataReference>());
            }
                        context.InvokeAsync(this).Wait();

                        return Model.Get();
            
        }
                    /// <summary>
            /// Invokes the query asynchronously and returns its output.
            /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output< DataReference> InvokeAsync(IQueryContext context)
        {
                        if (Model == null){
                SetModel(new Output< DataReference>());
            }
                        context.InvokeAsync(this);
            
            return Model;
        }
                    /// <summary>
            /// Invokes the query, waits for it and returns its output.
            /// </summary>
                /// <param name="progressMonitor">The progress monitor to track query execution.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public  DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor ,  IQueryContext context)
        {
                        if (Model == null){
                SetModel(new Output< DataReference>());
            }
                        context.InvokeAsync(progressMonitor, this).Wait();

                        return Model.Get();
            
        }
                    /// <summary>
            /// Invokes the query asynchronously and returns its output.
            /// </summary>
                /// <param name="progressMonitor">The progress monitor to track query execution.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<  DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor ,  IQueryContext context)
        {
                        if (Model == null){
                SetModel(new Output< DataReference>());
            }
                        context.InvokeAsync(progressMonitor, this);
            
            return Model;
        }
        /// <summary>
        /// The arguments with which this query shall be invoked.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }
                
        /// <summary>
        /// Retrieves documentation for the query and its parameters.
        /// </summary>
        /// <param name="paramName">Provides the name of the parameter for which the documentation should be retrieved. If the query shall be documented, it should be empty.</param>
        /// <returns>The documentation, or <code>null</code> if the requested documentation could not be found.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if(paramName.Length == 0)
            {
                return "<summary>\r\n Get the DataReference of the Model. \r\n An exception is thrown if the entity is not found. \r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how the user can get a Model to change one of its properties.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"RSO\")\r\n     designofExperiment1 = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     dOEModel1 = designofExperiment1.GetModel()\r\n     dOEModel1.DOEType = \"eDOETYPE_OSFD\"\r\n </code>\r\n </example>";
            }
                 if(paramName == "Container") { return "The Container."; }
             if(paramName == "Model") { return "The DataReference of the Model."; }
             
            return null;
        }        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get {
                if(_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;


    }
}
