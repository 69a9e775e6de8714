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

namespace Melmedex.Meshing.Core
{
    [QueryAttribute("GetMechanicalModel", Namespace = "Meshing", Exposure = default(ExposureLevel), DeprecatedAlias = "GetModelLevelDataObject")]
    [DataContainerMethodForJournalingAttribute("Melmedex.Meshing.Core.Addin:SimulationModel", "GetMechanicalModel")]
    public class GetMechanicalModel : IQuery
    {

        #region SetArgument Methods

        ///<summary>
        /// Reference to the owning container.
        ///</summary>
        ///<param name="new_Container">New value for ''Container''.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMechanicalModel SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        ///<summary>
        /// A reference to the requested MechanicalModel data entity.
        ///</summary>
        ///<param name="new_DataEntity">New value for ''DataEntity''.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMechanicalModel SetDataEntity(Output<DataReference> new_DataEntity)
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
        /// <returns>A reference to the requested MechanicalModel data entity.</returns>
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
        /// <returns>Output that resolves to A reference to the requested MechanicalModel data entity.</returns>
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
        /// <returns>A reference to the requested MechanicalModel data entity.</returns>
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
        /// <returns>Output that resolves to A reference to the requested MechanicalModel data entity.</returns>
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
        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                foreach (var _entity_ in context.Project.GetDataReferencesByType(Container, "MechanicalModel"))
                {
                    DataEntity.Set(_entity_);
                    return;
                }
            }
            throw new ArgumentException(Message.Format(
                            "{0} does not contain the required entity type {1}.",
                            Container.Name, "MechanicalModel"
                        ));

        }

        #endregion IQuery Members

        #region Public static methods

        /// <summary>
        /// Safely invokes the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="Container">Input value.</param>
        /// <returns>Output that resolves to A reference to the requested MechanicalModel data entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>A reference to the requested MechanicalModel data entity.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>Output that resolves to A reference to the requested MechanicalModel data entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>A reference to the requested MechanicalModel data entity.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>Output that resolves to A reference to the requested MechanicalModel data entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>A reference to the requested MechanicalModel data entity.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>Output that resolves to A reference to the requested MechanicalModel data entity.</returns>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>A reference to the requested MechanicalModel data entity.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            
            var _query_ = new GetMechanicalModel();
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
        /// <returns>Output that resolves to A reference to the requested MechanicalModel data entity.</returns>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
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
        /// <returns>A reference to the requested MechanicalModel data entity.</returns>
        /// <remarks>Do not call this method from a query's or task's execution, it may cause a deadlock.</remarks>
        /// <exception cref="InvalidOperationException">Current thread does not have an available execution context. See Melmedex.Core.Commands.CurrentContext for details.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {

            var _query_ = new GetMechanicalModel();
            _query_.SetContainer(Container);
            var _result_ = new Output<DataReference>();
            _query_.SetDataEntity(_result_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _query_).Wait();
            return _result_.Get();
        }
        /// <summary>
        /// <para>Instantiates a GetMechanicalModel query.</para>
        /// </summary>
        /// <remarks>Specify inputs to obtain query instance to invoke it.</remarks>
        /// <returns>Query instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMechanicalModel Create()
        {
            var _query_ = new GetMechanicalModel();
            return _query_;
        }
        /// <summary>
        /// <para>Instantiates a GetMechanicalModel query with provided inputs.</para>
        /// </summary>
        /// <param name="Container">Input value for Container.</param>
        /// <remarks>Invoke returned query to invoke it.</remarks>
        /// <returns>Query instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMechanicalModel Create(DataContainerReference Container)
        {
            var _query_ = new GetMechanicalModel();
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
                  "<summary>\r\n <para>Returns the data reference to the container's MechanicalModel data entity. </para>\r\n </summary>";
            }
            switch (paramName)
            {
            case "Container":
                return @"Reference to the owning container.";
            case "DataEntity":
                return @"A reference to the requested MechanicalModel data entity.";
            default:
                return null;
            }
        }
        #endregion Arguments and result

    }
}
