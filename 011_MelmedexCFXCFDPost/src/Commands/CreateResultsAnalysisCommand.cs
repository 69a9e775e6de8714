using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.CFDPost.Data;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.CFDPost.Commands
{
    //-------------------------------------------------------------------------
    /// <summary>
    /// Results Analysis
    /// </summary>
    //-------------------------------------------------------------------------
    [Command("CreateResultsAnalysis", Namespace = "CFX", Exposure = ExposureLevel.Advanced)]
    public class CreateResultsAnalysisCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public ReadOnlyCollection<DataContainerReference> UpstreamContainers;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            // Create the CFD Analysis Container

            DataObjectContainer container = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(Melmedex.CFX.CFDPost.CFDPostAddin)), "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer");

            string name = Name;

            string containerInstanceName = context.Project.AddContainer(container, name, FoundationAddin.ContainerKey).Name;

            if (CreatedContainer != null)
            {
                CreatedContainer.Set(container.ContainerReference) ;
            }

            // Now create the CFD Results source

            CFDResultsSource source;

            using (((IWriteLockContainer)context).ContainerWriteLock(container.ContainerReference))
            {
                source = new CFDResultsSource(name + " Source", container, context, UpstreamContainers);
            }

            source.PopulateProviders(context);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context,string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            return context.InvokeAsync(_cmd_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context,string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            var _cfg_ = new InvokeConfiguration();
            _cfg_.WillBeWaitedFor = true;

            context.InvokeAsync(_cfg_, _cmd_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            return context.InvokeAsync(progressMonitor, _cmd_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            var _cfg_ = new InvokeConfiguration();
            _cfg_.WillBeWaitedFor = true;
            _cfg_.ProgressMonitor = progressMonitor;

            context.InvokeAsync(_cfg_, _cmd_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            return context.InvokeAsync(invokeConfiguration, _cmd_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, _cmd_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            return CurrentContext.AsCommandContext.InvokeAsync(_cmd_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            var _cfg_ = new InvokeConfiguration();
            _cfg_.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(_cfg_, _cmd_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _cmd_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _cmd_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CreateResultsAnalysisCommand Create()
        {
            return new CreateResultsAnalysisCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CreateResultsAnalysisCommand Create(string Name, ReadOnlyCollection<DataContainerReference> UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var _cmd_ = new CreateResultsAnalysisCommand();

            _cmd_.SetName(Name);
            _cmd_.SetUpstreamContainers(UpstreamContainers);
            _cmd_.SetCreatedContainer(CreatedContainer);

            return _cmd_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateResultsAnalysisCommand SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateResultsAnalysisCommand SetUpstreamContainers(ReadOnlyCollection<DataContainerReference> new_UpstreamContainers)
        {
            UpstreamContainers = new_UpstreamContainers;
            _arguments_.Add("UpstreamContainers");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateResultsAnalysisCommand SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
        {
            CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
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
