using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Queries 
{
    /// <summary>
    /// <para>Class representing the GetCustomCandidatePoints command for OptimizationModel.</para>    /// </summary>
    [Melmedex.Core.Commands.QueryAttribute("GetCustomCandidatePoints", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.User)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetCustomCandidatePoints")]
    public class GetCustomCandidatePointsQuery : GetPointsBaseQuery, Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// <para>Parent Optimization model.</para>        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Melmedex.Core.DataModel.DataReference Model;
        /// <summary>
        /// <para>The DataReferenceSet of the CustomCandidatePoint entities.</para>        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "CustomCandidatePoints")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> CustomCandidatePoints;
        /// <summary>
        /// This method is used internally by the framework for executing the query.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            var result = DoExecute(context, this.Model, "CustomCandidatePoint");
            Output.SetIfNotNull(CustomCandidatePoints, result);
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true}, command).Wait();
            return output_CustomCandidatePoints.Get();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(command);
            return output_CustomCandidatePoints;
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model)
        {
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true, ProgressMonitor = progressMonitor}, command).Wait();
            return output_CustomCandidatePoints.Get();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model)
        {
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(progressMonitor, command);
            return output_CustomCandidatePoints;
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model)
        {
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output_CustomCandidatePoints.Get();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model)
        {
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(invokeConfiguration, command);
            return output_CustomCandidatePoints;
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.DataModel.DataReference Model)
        {
            var context = CurrentContext.AsQueryContext;
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true}, command).Wait();
            return output_CustomCandidatePoints.Get();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.DataModel.DataReference Model)
        {
            var context = CurrentContext.AsQueryContext;
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(command);
            return output_CustomCandidatePoints;
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model)
        {
            var context = CurrentContext.AsQueryContext;
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output_CustomCandidatePoints.Get();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model)
        {
            var context = CurrentContext.AsQueryContext;
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            context.InvokeAsync(invokeConfiguration, command);
            return output_CustomCandidatePoints;
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCustomCandidatePointsQuery Create()
        {
            return new GetCustomCandidatePointsQuery();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCustomCandidatePointsQuery Create(Melmedex.Core.DataModel.DataReference Model)
        {
            var command = new GetCustomCandidatePointsQuery();
            command.SetModel(Model);
            var output_CustomCandidatePoints = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetCustomCandidatePoints(output_CustomCandidatePoints);
            return command;
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCustomCandidatePointsQuery SetModel(Melmedex.Core.DataModel.DataReference new_Model)
        {
            this.Model = new_Model;
            _arguments_.Add("Model");
            return this;        
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCustomCandidatePointsQuery SetCustomCandidatePoints(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> new_CustomCandidatePoints)
        {
            this.CustomCandidatePoints = new_CustomCandidatePoints;
            _arguments_.Add("CustomCandidatePoints");
            return this;        
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (CustomCandidatePoints == null)
            {
                SetCustomCandidatePoints(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(this).Wait();
            return CustomCandidatePoints.Get();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (CustomCandidatePoints == null)
            {
                SetCustomCandidatePoints(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(this);
            return CustomCandidatePoints;
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (CustomCandidatePoints == null)
            {
                SetCustomCandidatePoints(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return CustomCandidatePoints.Get();
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (CustomCandidatePoints == null)
            {
                SetCustomCandidatePoints(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this);
            return CustomCandidatePoints;
        }
        /// <summary>
        /// This indicates which arguments have been specified in a Python attach-based client with the help of the ArgList constructor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }
        /// <summary>
        /// <para> Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.
        /// </para>        /// </summary>
        /// <code>   system1 = GetSystem(Name="DOP") container =
        /// system1.GetContainer(ComponentName="Optimization") model = container.GetModel()
        /// customCandidatePoints = model.GetCustomCandidatePoints()</code>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return "<summary>\r\n Get the DataReferenceSet of all of the existing CustomCandidatePoint entities of the model.\r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how to retrieve the custom candidate points of an optimization model. \r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"DOP\")\r\n     container = system1.GetContainer(ComponentName=\"Optimization\")\r\n     model = container.GetModel()\r\n     customCandidatePoints = model.GetCustomCandidatePoints()\r\n </code>\r\n </example>";
            if (paramName == "Model") return "Parent Optimization model.";
            if (paramName == "CustomCandidatePoints") return "The DataReferenceSet of the CustomCandidatePoint entities.";
            return null;
        }
        /// <summary>
        /// This is used in Python client for specifying arguments scenarios.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List< string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        /// <summary>
        /// Allows to track which arguments to be used.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
    } // public class GetCustomCandidatePointsQuery
} // namespace Melmedex.DesignXplorer.Queries
