using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.Queries
{
    [Query("GetParameterRelationship", Namespace = "Parameters", Exposure = ExposureLevel.Private)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetParameterRelationship")]
    public class GetParameterRelationshipQuery : IQuery
    {
        /// <summary>
        /// Get the DataReference of a ParameterRelationship entity.
        /// An exception is thrown if the entity is not found. 
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how the user can retrieve an existing ParameterRelationship entity.
        /// </para>
        /// <code>
        ///     container = system1.GetContainer(ComponentName="Optimization")
        ///     model = container.GetModel()
        ///     parameterRelationship = model.GetParameterRelationship(Name="ParameterRelationShip 1")
        /// </code>
        /// </example>
        public void Execute(IQueryContext context)
        {
            if (Model == null)
            {
                throw new ArgumentException("Invalid data reference", "Model");
            }

            using (context.ContainerReadLock(this.Model.Container))
            {
                var parameterRelationships = context.Project.GetDataReferencesByType(Model.Container, "ParameterRelationship");
                foreach (var param in parameterRelationships)
                {
                    if (param.Name == Name)
                    {
                        Output.SetIfNotNull(ParameterRelationship, param);
                        return;
                    }
                }
            }

            throw new ArgumentException(Message.Format("Parameter Relationship of name '{0}' not found in model '{1}'.", Name, Model.Name));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
  
        /// <summary>
        ///  Parent model
        /// </summary>
        [Parameter]
        public DataReference Model;
  
        /// <summary>
        ///  Name of the ParameterRelationship to retrieve.
        /// </summary>
        [Parameter]
        public string Name;
  
        /// <summary>
        /// The DataReference of the ParameterRelationship entity.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "parameterRelationship")]
        public Output<DataReference> ParameterRelationship;
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }
  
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
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                
                case "" : 
                return @"<summary>
 Get the DataReference of a ParameterRelationship entity.
 An exception is thrown if the entity is not found. 
 </summary>
 <example>
 <para>
 The following example shows how the user can retrieve an existing ParameterRelationship entity.
 </para>
 <code>
     container = system1.GetContainer(ComponentName=""Optimization"")
     model = container.GetModel()
     parameterRelationship = model.GetParameterRelationship(Name=""ParameterRelationShip 1"")
 </code>
 </example>";
                case "Model" : 
                return @"Parent model";
                case "Name" : 
                return @"Name of the ParameterRelationship to retrieve.";
                case "ParameterRelationship" : 
                return @"The DataReference of the ParameterRelationship entity.";
                default:
                return null;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            context.InvokeAsync(query);
            return ParameterRelationship;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, query).Wait();
            return ParameterRelationship.Get();
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            context.InvokeAsync(progressMonitor, query);
            return ParameterRelationship;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, query).Wait();
            return ParameterRelationship.Get();
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            context.InvokeAsync(invokeConfiguration, query);
            return ParameterRelationship;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return ParameterRelationship.Get();
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return ParameterRelationship;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
            return ParameterRelationship.Get();
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return ParameterRelationship;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return ParameterRelationship.Get();
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParameterRelationshipQuery Create()
        {
            var query = new GetParameterRelationshipQuery();
            return query;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParameterRelationshipQuery Create(DataReference Model, string Name)
        {
            var query = new GetParameterRelationshipQuery();
            query.SetModel(Model);
            query.SetName(Name);
            var ParameterRelationship = new Output<DataReference>();
            query.SetParameterRelationship(ParameterRelationship);
            return query;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterRelationshipQuery SetModel(DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterRelationshipQuery SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterRelationshipQuery SetParameterRelationship(Output<DataReference> new_ParameterRelationship)
        {
            ParameterRelationship = new_ParameterRelationship;
            _arguments_.Add("ParameterRelationship");
            return this;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (ParameterRelationship == null)
            {
                SetParameterRelationship(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return ParameterRelationship.Get();
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (ParameterRelationship == null)
            {
                SetParameterRelationship(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return ParameterRelationship;
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ParameterRelationship == null)
            {
                SetParameterRelationship(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ParameterRelationship.Get();
        }
  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ParameterRelationship == null)
            {
                SetParameterRelationship(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ParameterRelationship;
        }

    }
}
