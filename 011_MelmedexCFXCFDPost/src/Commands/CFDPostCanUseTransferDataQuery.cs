#pragma warning disable 1591

namespace Melmedex.CFX.CFDPost.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ProjectSchematic;

    [QueryAttribute("CFDPostCanUseTransferData", Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ExternalPipe)]
    public class CFDPostCanUseTransferDataQuery : IQuery
    {
        private const string GeneratorName = "Melmedex.Core.CodeGeneration";
        private const string GeneratorVersion = "0.0";

        [ParameterAttribute]
        public DataReference SourceComponentTemplate;

        [ParameterAttribute]
        public DataReference TargetComponentTemplate;

        [ParameterAttribute(IsOptional = true)]
        public string TransferName;

        [ParameterAttribute]
        public SystemPropertyDictionary SourceSystemProperties;

        [ParameterAttribute]
        public SystemPropertyDictionary TargetSystemProperties;

        [ParameterAttribute]
        public IEnumerable<string> TransferDataTypes;

        [ParameterAttribute(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public bool _IsArgListProcessed_;

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        private List<string> _argumentsList_;

        public CFDPostCanUseTransferDataQuery()
        {
        }

        public void Execute(IQueryContext context)
        {            
            CanUseDataTypes.Set(new List<string>(TransferDataTypes));            
            
            if (SourceComponentTemplate.Name.StartsWith("SimulationSolutionCellTemplate"))
            {                
                string analysisType = SourceSystemProperty("AnalysisType");
                string physicsType = SourceSystemProperty("PhysicsType");                
                string solverType = SourceSystemProperty("SolverType");
                
                //Transfer data is usable only when:
                // - source system is MELMEDEX
                // - source analysis is Structural Static or Transient
                // - source analysis is Thermal SteadyState or Transient
                if (solverType == "MELMEDEX")
                {
                    if (physicsType == "Structural" && (analysisType == "Static" || analysisType == "Transient") ||
                        physicsType == "Thermal" && (analysisType == "SteadyState" || analysisType == "Transient"))
                    {
                        CanUseDataTypes.Set(new List<string>(TransferDataTypes));     
                        return;
                    }
                }
                CanUseDataTypes.Set(new List<string> { });   
            }            
        }                
        
        private string SourceSystemProperty(string propName)
        {
            List<string> propValue;
            if (SourceSystemProperties.TryGetValue(propName, out propValue) && propValue.Count > 0)
            {
                return propValue[0];
            }
            return "";
        }            

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            context.InvokeAsync((IQuery)query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static Output<List<string>> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            context.InvokeAsync(progressMonitor, (IQuery)query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static List<string> InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            context.InvokeAsync(invokeConfiguration, (IQuery)query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static Output<List<string>> InvokeAsync(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static List<string> InvokeAndWait(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static CFDPostCanUseTransferDataQuery Create()
        {
            return new CFDPostCanUseTransferDataQuery();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static CFDPostCanUseTransferDataQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = new CFDPostCanUseTransferDataQuery();
            query.SetSourceComponentTemplate(SourceComponentTemplate);
            query.SetTargetComponentTemplate(TargetComponentTemplate);
            query.SetSourceSystemProperties(SourceSystemProperties);
            query.SetTargetSystemProperties(TargetSystemProperties);
            query.SetTransferDataTypes(TransferDataTypes);
            query.SetCanUseDataTypes(new Output<List<string>>());
            return query;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static CFDPostCanUseTransferDataQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            CFDPostCanUseTransferDataQuery query = new CFDPostCanUseTransferDataQuery();
            query.SetSourceComponentTemplate(SourceComponentTemplate);
            query.SetTargetComponentTemplate(TargetComponentTemplate);
            query.SetTransferName(TransferName);
            query.SetSourceSystemProperties(SourceSystemProperties);
            query.SetTargetSystemProperties(TargetSystemProperties);
            query.SetTransferDataTypes(TransferDataTypes);
            query.SetCanUseDataTypes(new Output<List<string>>());
            return query;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public CFDPostCanUseTransferDataQuery SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
        {
            SourceComponentTemplate = new_SourceComponentTemplate;
            _arguments_.Add("SourceComponentTemplate");
            return this;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public CFDPostCanUseTransferDataQuery SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
        {
            TargetComponentTemplate = new_TargetComponentTemplate;
            _arguments_.Add("TargetComponentTemplate");
            return this;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public CFDPostCanUseTransferDataQuery SetTransferName(string new_TransferName)
        {
            TransferName = new_TransferName;
            _arguments_.Add("TransferName");
            return this;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public CFDPostCanUseTransferDataQuery SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
        {
            SourceSystemProperties = new_SourceSystemProperties;
            _arguments_.Add("SourceSystemProperties");
            return this;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public CFDPostCanUseTransferDataQuery SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
        {
            TargetSystemProperties = new_TargetSystemProperties;
            _arguments_.Add("TargetSystemProperties");
            return this;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public CFDPostCanUseTransferDataQuery SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
        {
            TransferDataTypes = new_TransferDataTypes;
            _arguments_.Add("TransferDataTypes");
            return this;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public CFDPostCanUseTransferDataQuery SetCanUseDataTypes(Output<List<string>> new_CanUseDataTypes)
        {
            CanUseDataTypes = new_CanUseDataTypes;
            _arguments_.Add("CanUseDataTypes");
            return this;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public List<string> InvokeAndWait(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync((IQuery)this).Wait();
            return CanUseDataTypes.Get();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public Output<List<string>> InvokeAsync(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync((IQuery)this);
            return CanUseDataTypes;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public List<string> InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
            return CanUseDataTypes.Get();
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public Output<List<string>> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, (IQuery)this);
            return CanUseDataTypes;
        }

        private void EnsureOutput()
        {
            if ((object)CanUseDataTypes == null)
            {
                SetCanUseDataTypes(new Output<List<string>>());
            }
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode(GeneratorName, GeneratorVersion)]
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

#pragma warning restore 1591
