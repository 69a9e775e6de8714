using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Resources;
using System.ComponentModel;
using Melmedex.Core;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;

namespace Melmedex.CFX.Foundation.Commands
{
    [Query("DeveloperStatus",Namespace="CFX",Exposure=ExposureLevel.Developer)]
    public class DeveloperStatusQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter(IsReturnValue=true)]
        public Output<string> Status;

        #region IQuery Members
        public void Execute(IQueryContext context)
        {
            String info = "";  

            using ( IDisposable readLock = ((IReadLockContainer)context).ContainerReadLock(Container))
            {
                DataObjectContainer dc = ((IExecutionContext)context).Project.GetContainerObject(Container, FoundationAddin.ContainerKey) as DataObjectContainer; 

                if ( dc is CFXDataObjectContainer)
                {
                   CFXDataObjectContainer cdc = (dc as CFXDataObjectContainer);
                   info += cdc.DevStatus(context);
                }

                foreach (DataReference source in ((IExecutionContext)context).Project.GetAllDataReferences(Container))
                {
                    if ( ((IExecutionContext)context).Project.Implements<SourceDataObject>(source) ) 
                    {
                        var sb = ((IExecutionContext)context).Project.Bind<SourceDataObject>(source);
                        info += sb.DevStatus(context);
                    }              
                }  
            }
            
            Status.Set(info);
        }
        #endregion
      
        #region Automatically generated helper functions
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            context.InvokeAsync(query);
            return output;
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static String InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true; 
            context.InvokeAsync(invokeConfiguration, query ).Wait();
            return output.Get();
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static Output<string> InvokeAsync(IQueryContext context,  IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            context.InvokeAsync(progressMonitor, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static String InvokeAndWait(IQueryContext context,  IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true; 
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query ).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static Output<string> InvokeAsync(IQueryContext context,  InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static String InvokeAndWait(IQueryContext context,  InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true; 
            context.InvokeAsync(invokeConfiguration, query ).Wait();
            return output.Get();
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static Output<string> InvokeAsync(DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static String InvokeAndWait(DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true; 
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query ).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static String InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<string> output = new Output<String>();
            query.SetStatus(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true; 
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query ).Wait();
            return output.Get();
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static DeveloperStatusQuery Create()
        {
            return new DeveloperStatusQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static DeveloperStatusQuery Create(DataContainerReference Container)
        {
            DeveloperStatusQuery query = new DeveloperStatusQuery();
            query.SetContainer(Container);
            Output<String> output = new Output<String>();
            query.SetStatus(output);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public DeveloperStatusQuery SetContainer(DataContainerReference new_Container)
        {
            Container=new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public DeveloperStatusQuery SetStatus(Output<string> new_Status)
        {
            Status=new_Status;
            this._arguments_.Add("Status");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public String InvokeAndWait(IQueryContext context)
        {
            if (Status==null)
            {
                SetStatus(new Output<String>());
            }
            context.InvokeAsync(this).Wait();
            return Status.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public Output<string> InvokeAsync(IQueryContext context)
        {
            if (Status==null)
            {
                SetStatus(new Output<String>());
            }
            context.InvokeAsync(this);
            return Status;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public String InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (Status==null)
            {
                SetStatus(new Output<String>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return Status.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public Output<string> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (Status==null)
            {
                SetStatus(new Output<String>());
            }
            context.InvokeAsync(progressMonitor, this);
            return Status;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public bool _IsArgListProcessed_;
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        private List<string> _argumentsList_=null;
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new List<string>(value); }
        }
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_==null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
        #endregion
      
        [GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }
    }
}
