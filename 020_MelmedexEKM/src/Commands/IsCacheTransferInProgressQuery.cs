using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EKM.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Melmedex.EKM.Commands
{
    [Query("IsCacheTransferInProgress", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Developer)]
    public class IsCacheTransferInProgressQuery : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [Parameter(IsReturnValue = true)]
        public Output<System.Boolean> ReturnValue { get; set; }

        public void Execute(IQueryContext context)
        {
            ReturnValue.Set(FileTransferEventAdapter.Instance.IsCacheTransferInProgress);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            context.InvokeAsync((IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            context.InvokeAsync(progressMonitor, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            context.InvokeAsync(invokeConfiguration, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            InvokeConfiguration waitedConfiguration = invokeConfiguration.Clone();
            waitedConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(waitedConfiguration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync()
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait()
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            IsCacheTransferInProgressQuery query = new IsCacheTransferInProgressQuery();
            Output<bool> result = new Output<bool>();
            query.SetReturnValue(result);
            InvokeConfiguration waitedConfiguration = invokeConfiguration.Clone();
            waitedConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(waitedConfiguration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static IsCacheTransferInProgressQuery Create()
        {
            return new IsCacheTransferInProgressQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IsCacheTransferInProgressQuery SetReturnValue(Output<bool> new_ReturnValue)
        {
            ReturnValue = new_ReturnValue;
            _arguments_.Add("ReturnValue");
            return this;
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
            return null;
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
    }
}
