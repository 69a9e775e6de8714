using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core;
using Melmedex.MELMEDEX.Core;

namespace Melmedex.MELMEDEX.Queries
{
	//----------------------------------------------------------------------------------------------------------- 
    /// <summary>
    /// Query to check if the solver for a container is running and return the state.
    /// </summary>
	[Query("IsMelmedexRunning", Namespace = "MAPDL", Exposure = ExposureLevel.None)]
	public class IsMelmedexRunning : IQuery
	{
		// ---- PARAMETERS TO BE PASSED BY THE INVOKER ----
        [Parameter]
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }
        /// <summary>
        /// Output: Set to true if Melmedex solver is running for the Data object.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }
		
		public void Execute(IQueryContext context)
		{
            IsRunning.Set(false);

            // Get the Setup DataObject. 
            var setupInputDataRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
            if (null == setupInputDataRef)
                return;

            using (context.ContainerReadLock(this.Container))
            {
                var setupInputDo = context.Project.Bind<DataModel.SetupDataObject>(setupInputDataRef);
                var mapdlConnection = Commands.Connection.GetConnection(setupInputDo.ConnectionGuid);
                if (null == mapdlConnection)
                    return;

                if (!mapdlConnection.IsAlive())
                    return;

                IsRunning.Set(true);
            }
		}
		
		private DataContainerReference container;
		
		private Output<bool> isRunning;

		// ---- END USER CODE REGION : USER_EDITABLE_REGION ----

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            context.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            context.InvokeAsync(progressMonitor, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            context.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            var result = new Output<bool>();
            query.SetIsRunning(result);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static IsMelmedexRunning Create()
        {
            return new IsMelmedexRunning();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static IsMelmedexRunning Create(DataContainerReference Container)
        {
            var query = new IsMelmedexRunning();
            query.SetContainer(Container);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IsMelmedexRunning SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IsMelmedexRunning SetIsRunning(Output<bool> new_IsRunning)
        {
            IsRunning = new_IsRunning;
            _arguments_.Add("IsRunning");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(IQueryContext context)
        {
            if (null == IsRunning)
                SetIsRunning(new Output<bool>());
            context.InvokeAsync(this).Wait();
            return IsRunning.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(IQueryContext context)
        {
            if (null == IsRunning)
                SetIsRunning(new Output<bool>());
            context.InvokeAsync(this);
            return IsRunning;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (null == IsRunning)
                SetIsRunning(new Output<bool>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return IsRunning.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (null == IsRunning)
                SetIsRunning(new Output<bool>());
            context.InvokeAsync(progressMonitor, this);
            return IsRunning;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n \r\n </summary>";
            if (paramName == "Container")
                return "";
            if (paramName == "IsRunning")
                return "";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (null == _argumentsList_)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
	}
}
