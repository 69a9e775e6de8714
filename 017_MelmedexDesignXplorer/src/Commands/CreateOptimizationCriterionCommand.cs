using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// <para>
    /// Creates an OptimizationCriterion entity associated to a parameter. \r\n 
    /// </para>
    /// <example>
    /// <para>
    /// The following example shows how to create an OptimizationCriterion entity. \r\n 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName=\"Optimization\") \r\n 
    ///     model = container.GetModel() \r\n 
    ///     parameter1 = model.GetParameter(Name=\"P1\") \r\n 
    ///     optimizationCriterion = parameter1.CreateOptimizationCriterion() \r\n 
    /// </code>
    /// </example>
    /// </summary>
    [Command("CreateOptimizationCriterion", Namespace="Parameters", Exposure= ExposureLevel.Exposed)]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OutputParameter", "CreateOptimizationCriterion")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "CreateOptimizationCriterion")]
    public class CreateOptimizationCriterionCommand : BaseCreateOptimizationCriterionCommand    {
        
#region Generated code
        // This code can be regenerated at any time
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync( IProtectedContext context, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            context.InvokeAsync(command);
            return CreatedOptimizationCriterion;
        } 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait( IProtectedContext context, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
            return CreatedOptimizationCriterion.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync( IProtectedContext context, IProgressMonitor progressMonitor, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            context.InvokeAsync(progressMonitor, command);
            return CreatedOptimizationCriterion;
        } 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait( IProtectedContext context, IProgressMonitor progressMonitor, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, command).Wait();
            return CreatedOptimizationCriterion.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            context.InvokeAsync(invokeConfiguration, command);
            return CreatedOptimizationCriterion;
        } 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return CreatedOptimizationCriterion.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync( DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return CreatedOptimizationCriterion;
        } 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait( DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
            return CreatedOptimizationCriterion.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync( InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return CreatedOptimizationCriterion;
        } 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait( InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return CreatedOptimizationCriterion.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateOptimizationCriterionCommand Create()
        {
            return new CreateOptimizationCriterionCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateOptimizationCriterionCommand Create( DataReference Parameter)
        {
            CreateOptimizationCriterionCommand command = new CreateOptimizationCriterionCommand();
            command.SetParameter(Parameter);
            Output<DataReference> CreatedOptimizationCriterion = new Output<DataReference>();
            command.SetCreatedOptimizationCriterion(CreatedOptimizationCriterion);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait( IProtectedContext context)
        {
            if (CreatedOptimizationCriterion == null) 
            { 
               SetCreatedOptimizationCriterion(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return CreatedOptimizationCriterion.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync( IProtectedContext context)
        {
            if (CreatedOptimizationCriterion == null) 
            { 
               SetCreatedOptimizationCriterion(new Output<DataReference>());
            }
            context.InvokeAsync(this);   
            return CreatedOptimizationCriterion;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait( IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedOptimizationCriterion == null) 
            { 
               SetCreatedOptimizationCriterion(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor,this).Wait();
            return CreatedOptimizationCriterion.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync( IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedOptimizationCriterion == null) 
            { 
               SetCreatedOptimizationCriterion(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor,this);   
            return CreatedOptimizationCriterion;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateOptimizationCriterionCommand SetParameter(DataReference new_Parameter)
        {
           Parameter = new_Parameter;
           _arguments_.Add("Parameter");
           return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateOptimizationCriterionCommand SetCreatedOptimizationCriterion(Output<DataReference> new_CreatedOptimizationCriterion)
        {
           CreatedOptimizationCriterion = new_CreatedOptimizationCriterion;
           _arguments_.Add("CreatedOptimizationCriterion");
           return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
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
        public static string _GetDocumentation_( string paramName)
        {
            if (paramName.Length == 0)
                return  "<summary>\r\n Creates an OptimizationCriterion entity associated to a parameter. \r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to create an OptimizationCriterion entity.\r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Optimization\")\r\n     model = container.GetModel()\r\n     parameter1 = model.GetParameter(Name=\"P1\")\r\n     optimizationCriterion = parameter1.CreateOptimizationCriterion()\r\n </code>\r\n </example>";

            if (paramName == "Parameter")
                return "The parameter on which the criterion is created."; 

            if (paramName == "CreatedOptimizationCriterion")
                return "The DataReference of the OptimizationCriterion."; 
            
            return null;
        }
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if(_argumentsList_==null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            } 
        }
       
#endregion

    }
} //CreateOptimizationCriterionCommand
