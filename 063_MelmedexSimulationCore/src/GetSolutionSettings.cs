using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core
{
    [Query("GetSolutionSettings", Namespace="Mechanical", Exposure=ExposureLevel.Undefined)]
    [DataContainerMethodForJournaling ("Melmedex.Simulation.Core.Addin:SimulationSolution", "GetSolutionSettings")]
    public class GetSolutionSettings : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionSettings SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        /// <summary>
        /// Container
        ///  Data Container for a Solution component.
        ///  Parameter Usage: Single Required
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionSettings SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        
        /// <summary>
        /// DataEntity
        ///  The Data Entity containing settings for this component.
        ///  Parameter Usage: Return Value
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync((IQuery)this).Wait();
            return DataEntity.Get();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync((IQuery)this);
            return DataEntity;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
            return DataEntity.Get();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            
            context.InvokeAsync(progressMonitor, (IQuery)this);
            return DataEntity;
        }
        
        public void Execute(IQueryContext context)
        {
            using (IDisposable __lockA__ = context.ContainerReadLock(Container))
            {
                DataReference rDataEntity = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "SimulationSolutionSettings"));
                
                if (rDataEntity == null)
                {
                    throw new ArgumentException(Message.Format("{0} does does not contain the required entity type {1}.", Container.Name, "Solution Settings"));
                }
                
                DataEntity.Set(rDataEntity);
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            context.InvokeAsync((IQuery)_commandInstance);
            return DataEntity;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            var _invokeConfiguration = new InvokeConfiguration();
            _invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfiguration, (IQuery)_commandInstance).Wait();
            return DataEntity.Get();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            context.InvokeAsync(progressMonitor, (IQuery)_commandInstance);
            return DataEntity;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            var _invokeConfiguration = new InvokeConfiguration();
            _invokeConfiguration.WillBeWaitedFor = true;
            _invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfiguration, (IQuery)_commandInstance).Wait();
            return DataEntity.Get();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            context.InvokeAsync(invokeConfiguration, (IQuery)_commandInstance);
            return DataEntity;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (IQuery)_commandInstance).Wait();
            return DataEntity.Get();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            CurrentContext.AsQueryContext.InvokeAsync((IQuery)_commandInstance);
            return DataEntity;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            var _invokeConfiguration = new InvokeConfiguration();
            _invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(_invokeConfiguration, (IQuery)_commandInstance).Wait();
            return DataEntity.Get();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)_commandInstance);
            return DataEntity;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)_commandInstance).Wait();
            return DataEntity.Get();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionSettings Create()
        {
            return new GetSolutionSettings();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionSettings Create(DataContainerReference Container)
        {
            var _commandInstance = new GetSolutionSettings();
            _commandInstance.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            _commandInstance.SetDataEntity(DataEntity);
            return _commandInstance;
        }
        
        #region Metadata
        
        #region Core Framework
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                
                return _argumentsList_;
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length== 0)
            {
                return "<summary>\r\n" + " Returns a DataReference to the Solution Settings object for this container\r\n" + " </summary>";
            }
            else if (paramName == "Container")
            {
                return "Data Container for a Solution component." + "";
            }
            else if (paramName == "DataEntity")
            {
                return "The Data Entity containing settings for this component." + "";
            }
            
            return null;
        }
        
        #endregion
        
        #endregion
    }
}
