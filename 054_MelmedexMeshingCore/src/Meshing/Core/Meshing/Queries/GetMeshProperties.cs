using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Meshing.Core.Meshing.Core.Meshing.Queries
{
    [QueryAttribute("GetMeshProperties", Namespace = "Meshing", Exposure = default(ExposureLevel))]
    [DataContainerMethodForJournalingAttribute("Melmedex.Meshing.Core.Addin:SimulationModel", "GetMeshProperties")]
    public class GetMeshProperties : IQuery
    {

        #region SetArgument Methods

        ///<summary>
        /// Data Container for a Mesh component.
        ///</summary>
        ///<param name="new_Container">New value for ''Container''.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMeshProperties SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        ///<summary>
        /// The Data Entity containing settings for this component.
        ///</summary>
        ///<param name="new_DataEntity">New value for ''DataEntity''.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMeshProperties SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }

        #endregion SetArgument Methods

        #region Query specific operations

        /// <summary>
        /// Invokes the query safely and synchronously. 
        /// This method blocks until this query is finished or returned control to the waiting thread.
        /// </summary>
        /// <param name="context">The execution context.</param>    
        /// <returns>The Data Entity containing settings for this component.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (DataEntity == null) SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(this).Wait();
            return DataEntity.Get();

        }
        /// <summary>
        /// Invokes the query safely and asynchronously.
        /// </summary>
        /// <param name="context">The execution context.</param>  
        /// <returns>Output that resolves to the Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null) SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(this);
            return DataEntity;
        }

        /// <summary>
        /// Invokes the query safely and synchronously. 
        /// This method blocks until this query is finished or returned control to the waiting thread.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor to notify about progress.</param>
        /// <param name="context">The execution context.</param>    
        /// <returns>The Data Entity containing settings for this component.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null) SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();           
            return DataEntity.Get();
        }
        /// <summary>
        /// Invokes the query safely and asynchronously.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor to notify about progress.</param>
        /// <param name="context">The execution context.</param>  
        /// <returns>Output that resolves to the Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null) SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
        }
        #endregion Query specific operations

        #region IQuery Members

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="context">    The execution context.</param> 
        /// <exception cref="ArgumentException">The container does not hold a MeshProperties entity.</exception>
        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                var queryResult = context.Project.GetDataReferencesByType(Container, "MeshProperties").TryFirst();
                if (queryResult == null)
                {
                    throw new ArgumentException(Message.Format(
                        "{0} does does not contain the required entity type {1}.",
                        Container.Name, "MeshProperties"
                    ));
                }
                DataEntity.Set(queryResult);
            }
        }

        #endregion IQuery Members

        #region Public static methods

        /// <summary>
        /// Safely invokes the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="Container">Input value.</param>
        /// <returns>Output that resolves to the Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            context.InvokeAsync(_query_);
            return _result_;
        }
        /// <summary>
        /// Safely invokes the query synchronously. 
        /// This method blocks until this query is finished or returned control to the waiting thread.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="Container">Input value.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true}, _query_).Wait();
            return _result_.Get();
        }
        /// <summary>
        /// Safely invokes the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor to notify about progress.</param>
        /// <param name="Container">Input value.</param>
        /// <returns>Output that resolves to the Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            context.InvokeAsync(progressMonitor, _query_);
            return _result_;
        }
        /// <summary>
        /// Safely invokes the query synchronously. 
        /// This method blocks until this query is finished or returned control to the waiting thread.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="progressMonitor">The progress monitor to notify about progress.</param>
        /// <param name="Container">Input value.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor}, _query_).Wait();
            return _result_.Get();
        }
        /// <summary>
        /// Safely invokes the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="invokeConfiguration">Invoke configuration</param>
        /// <param name="Container">Input value.</param>
        /// <returns>Output that resolves to the Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            context.InvokeAsync(invokeConfiguration, _query_);
            return _result_;
        }
        /// <summary>
        /// Safely invokes the query synchronously. 
        /// This method blocks until this query is finished or returned control to the waiting thread.
        /// </summary>     
        /// <param name="context">The execution context.</param>
        /// <param name="invokeConfiguration">Invoke configuration</param>
        /// <param name="Container">Input value.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _query_).Wait();
            return _result_.Get();
        }
        /// <summary>
        /// Safely invokes the query asynchronously using the execution context thread.
        /// </summary>
        /// <param name="Container">Input value.</param>
        /// <returns>Output that resolves to the Data Entity containing settings for this component.</returns>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            CurrentContext.AsQueryContext.InvokeAsync(_query_);
            return _result_;
        }
        /// <summary>
        /// Safely invokes the query synchronously. 
        /// This method blocks until this query is finished or returned control to the waiting thread.
        /// </summary>
        /// <param name="Container">Input value.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            
            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            CurrentContext.AsQueryContext.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true}, _query_).Wait();
            return _result_.Get();
        }
        /// <summary>
        /// Safely invokes the query asynchronously using the execution context thread.
        /// </summary>
        /// <param name="invokeConfiguration">Invoke configuration</param>
        /// <param name="Container">Input value.</param>
        /// <returns>Output that resolves to the Data Entity containing settings for this component.</returns>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _query_);
            return _result_;
        }
        /// <summary>
        /// Safely invokes the query synchronously. 
        /// This method blocks until this query is finished or returned control to the waiting thread.
        /// </summary>
        /// <param name="invokeConfiguration">Invoke configuration</param>
        /// <param name="Container">Input value.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _query_).Wait();
            return _result_.Get();
        }
        /// <summary>
        /// <para>Instantiates a GetMeshProperties query.</para>
        /// </summary>
        /// <remarks>Specify inputs to obtain query instance to invoke it.</remarks>
        /// <returns>Query instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMeshProperties Create()
        {
            var _query_ = new GetMeshProperties();
            return _query_;
        }
        /// <summary>
        /// <para>Instantiates a GetMeshProperties query with provided inputs.</para>
        /// </summary>
        /// <param name="Container">Input value for Container.</param>
        /// <remarks>Invoke returned query to invoke it.</remarks>
        /// <returns>Query instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMeshProperties Create(DataContainerReference Container)
        {
            var _query_ = new GetMeshProperties();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            return _query_;
        }

        #endregion Public static methods

        #region Arguments and result

        // Properties: IQuery members
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ 
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); } 
        }

        // Properties: Specific members
        [ParameterAttribute]
        public DataContainerReference Container;
        [ParameterAttribute(IsReturnValue = true)]
        public Output<DataReference> DataEntity;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
 
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get { if (_argumentsList_ == null) _argumentsList_ = new List<string>(); return _argumentsList_; }
        }


        /// <summary>
        /// Gets the documentation string that will be used as a basis for generating the help.
        /// </summary>
        /// <param name="paramName">Name of the parameter to describe. 
        /// If empty, then a general description of the query will be returned.</param>
        /// <returns>Documentation string.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return
                  "<summary>\r\n Query to return the data reference to the meshing properties\r\n </summary>";
            }
            switch (paramName)
            {
            case "Container":
                return @"Data Container for a Mesh component.";
            case "DataEntity":
                return @"The Data Entity containing settings for this component.";
            default:
                return null;
            }
        }
        #endregion Arguments and result

    }
}
