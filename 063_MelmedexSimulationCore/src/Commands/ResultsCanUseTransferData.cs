using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;

namespace Melmedex.Simulation.Core.Commands
{
    //#autogen
    ///<summary>Documentation for ResultsCanUseTransferData</summary>
    [Query("ResultsCanUseTransferData", Namespace = "Mechanical", Exposure = ExposureLevel.Advanced)]
    public class ResultsCanUseTransferData : IQuery
    {
        #region Fields
        [Parameter]
        public DataReference SourceComponentTemplate;
        [Parameter]
        public DataReference TargetComponentTemplate;
        [Parameter(IsOptional = true)]
        public string TransferName;
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;
        [Parameter]
        public IEnumerable<string> TransferDataTypes;
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        #endregion

        #region Execute Command
        public void Execute(IQueryContext context)
        {
            if( CanUseDataTypes != null )
            {
                if( TargetSystemProperties.ContainsKey( "AlreadyInSystem" ) )
                {
                    CanUseDataTypes.Set( new List<string>() );
                }
                else
                {
                    CanUseDataTypes.Set( new List<string>( TransferDataTypes ) );
                }
            }
        }
        #endregion

        #region Code Generated Code

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        #region Invocation Methods
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(arguments);
            return CanUseDataTypes;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, arguments).Wait();
            return CanUseDataTypes.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<List<string>> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(progressMonitor, arguments);
            return CanUseDataTypes;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public List<string> InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, arguments).Wait();
            return CanUseDataTypes.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(invokeConfiguration, arguments);
            return CanUseDataTypes;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, arguments).Wait();
            return CanUseDataTypes.Get();
        }


        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<List<string>> InvokeAsync(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            CurrentContext.AsQueryContext.InvokeAsync(arguments);
            return CanUseDataTypes;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public List<string> InvokeAndWait(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, arguments).Wait();
            return CanUseDataTypes.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, arguments);
            return CanUseDataTypes;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var arguments = new ResultsCanUseTransferData();
            arguments.SetSourceComponentTemplate(SourceComponentTemplate);
            arguments.SetTargetComponentTemplate(TargetComponentTemplate);
            arguments.SetTransferName(TransferName);
            arguments.SetSourceSystemProperties(SourceSystemProperties);
            arguments.SetTargetSystemProperties(TargetSystemProperties);
            arguments.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            arguments.SetCanUseDataTypes(CanUseDataTypes);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, arguments).Wait();
            return CanUseDataTypes.Get();
        }
        #endregion

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public ResultsCanUseTransferData Create()
        {
            return new ResultsCanUseTransferData();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public ResultsCanUseTransferData Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var commandInstance = new ResultsCanUseTransferData();
            commandInstance.SetSourceComponentTemplate(SourceComponentTemplate);
            commandInstance.SetTargetComponentTemplate(TargetComponentTemplate);
            commandInstance.SetSourceSystemProperties(SourceSystemProperties);
            commandInstance.SetTargetSystemProperties(TargetSystemProperties);
            commandInstance.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            commandInstance.SetCanUseDataTypes(CanUseDataTypes);
            return commandInstance;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public ResultsCanUseTransferData Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var commandInstance = new ResultsCanUseTransferData();
            commandInstance.SetSourceComponentTemplate(SourceComponentTemplate);
            commandInstance.SetTargetComponentTemplate(TargetComponentTemplate);
            commandInstance.SetTransferName(TransferName);
            commandInstance.SetSourceSystemProperties(SourceSystemProperties);
            commandInstance.SetTargetSystemProperties(TargetSystemProperties);
            commandInstance.SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<string>>();
            commandInstance.SetCanUseDataTypes(CanUseDataTypes);
            return commandInstance;
        }


        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResultsCanUseTransferData SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
        {
            this.SourceComponentTemplate = new_SourceComponentTemplate;
            _arguments_.Add("SourceComponentTemplate");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResultsCanUseTransferData SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
        {
            this.TargetComponentTemplate = new_TargetComponentTemplate;
            _arguments_.Add("TargetComponentTemplate");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResultsCanUseTransferData SetTransferName(string new_TransferName)
        {
            this.TransferName = new_TransferName;
            _arguments_.Add("TransferName");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResultsCanUseTransferData SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
        {
            this.SourceSystemProperties = new_SourceSystemProperties;
            _arguments_.Add("SourceSystemProperties");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResultsCanUseTransferData SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
        {
            this.TargetSystemProperties = new_TargetSystemProperties;
            _arguments_.Add("TargetSystemProperties");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResultsCanUseTransferData SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
        {
            this.TransferDataTypes = new_TransferDataTypes;
            _arguments_.Add("TransferDataTypes");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResultsCanUseTransferData SetCanUseDataTypes(Output<List<string>> new_CanUseDataTypes)
        {
            this.CanUseDataTypes = new_CanUseDataTypes;
            _arguments_.Add("CanUseDataTypes");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IQueryContext context)
        {
            if ((CanUseDataTypes == null))
                SetCanUseDataTypes(new Output<List<string>>());

            context.InvokeAsync(this).Wait();
            return CanUseDataTypes.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IQueryContext context)
        {
            if ((CanUseDataTypes == null))
                SetCanUseDataTypes(new Output<List<string>>());

            context.InvokeAsync(this);
            return CanUseDataTypes;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((CanUseDataTypes == null))
                SetCanUseDataTypes(new Output<List<string>>());

            context.InvokeAsync(progressMonitor, this).Wait();
            return CanUseDataTypes.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((CanUseDataTypes == null))
                SetCanUseDataTypes(new Output<List<string>>());

            context.InvokeAsync(progressMonitor, this);
            return CanUseDataTypes;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set { this._argumentsList_ = new List<string>(value); }
            get { return _argumentsList_; }
        }

        /// <summary>
        /// Getting Documentation given a parameter name. return null to leave the documentation the same as its default.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();

                return _argumentsList_;
            }
        }

        public ResultsCanUseTransferData() { }
        #endregion
    }
}
