using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Security.Permissions;
using DX = Melmedex.DesignXplorer;
using DM = Melmedex.DesignXplorer.DataModel;
using EM = Melmedex.DesignXplorer.EvaluationManager;
using MMM = Melmedex.DesignXplorer.MetaModelManager;
using ACT = Melmedex.ACT;
using ACTI = Melmedex.ACT.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.EvaluationManager;
using System.Linq.Expressions;
using Melmedex.Core.Scripting;

namespace Melmedex.DesignXplorer.Queries
{
    [Query("CanDisplayModelChart", Namespace="Parameters")]
    public class CanDisplayModelChartQuery : IQuery
    {
        [Parameter]
        public DataReference Model;
    
        [Parameter]
        public MMM.enumChartType Type;
    
        [Parameter(IsReturnValue = true)]
        public Output<System.Boolean> State;

        /*<summary>
         Return true if the specified Model can display the requested chart type.
         </summary>*/
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Return true if the specified Model can display the requested chart type.\r\n </summary>";
            }
            if (paramName == "Model")
            {
                return "Model to query.";
            }
            if (paramName == "Type")
            {
                return "Type of chart to query.";
            }
            if (paramName == "State")
            {
                return "Results of the query telling if the specified Model is can\r\n display the requested chart type.";
            }
            return null;
        }
        public void Execute(IQueryContext context)
        {
        
            Boolean _State = false;
                           
        
            var dxModel =
            context.Project.TryBind<DM.ModelDataObject>(this.Model);
            if (dxModel != null)
            {
            {
            bool _temp_State =
            dxModel.CanPlot
            (context, 
            
            this.Type);
            _State = 
            _temp_State;
            }
            }
            
            
                   
            
            Melmedex.Core.Commands.Output.SetIfNotNull(State, _State);
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(   
        Melmedex.Core.Commands.IQueryContext context,
        
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            context.InvokeAsync(query);
            return output;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(     
        Melmedex.Core.Commands.IQueryContext context,
        
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            InvokeConfiguration config_objInvokeConfig = new InvokeConfiguration();
            config_objInvokeConfig.WillBeWaitedFor = true;
            
            context.InvokeAsync(config_objInvokeConfig, query).Wait();
            return output.Get();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(  
        Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor,
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            context.InvokeAsync(progressMonitor, query);
            return output;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(     
        Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor,
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            InvokeConfiguration config_objInvokeConfig = new InvokeConfiguration();
            config_objInvokeConfig.WillBeWaitedFor = true;
            
            config_objInvokeConfig.ProgressMonitor = progressMonitor;
            
            context.InvokeAsync(config_objInvokeConfig, query).Wait();
            return output.Get();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(   
        Melmedex.Core.Commands.IQueryContext context, 
        InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(     
        Melmedex.Core.Commands.IQueryContext context, 
        InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(
        
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(
        
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            InvokeConfiguration config_objInvokeConfig = new InvokeConfiguration();
            config_objInvokeConfig.WillBeWaitedFor = true;
                
            CurrentContext.AsQueryContext.InvokeAsync(config_objInvokeConfig, query).Wait();
            return output.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(
        Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(
        Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Model,
        Melmedex.DesignXplorer.MetaModelManager.enumChartType Type)
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
                
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanDisplayModelChartQuery Create()
        {
            return new CanDisplayModelChartQuery();
        }       
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanDisplayModelChartQuery Create(
            Melmedex.Core.DataModel.DataReference Model, Melmedex.DesignXplorer.MetaModelManager.enumChartType Type            )
        {
            var query = new CanDisplayModelChartQuery();
            query.SetModel(Model);
            query.SetType(Type);
            var output = new Output<System.Boolean>();
            query.SetState(output);
            return query;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        public CanDisplayModelChartQuery SetModel( 
            Melmedex.Core.DataModel.DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        } 
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        public CanDisplayModelChartQuery SetType(
            Melmedex.DesignXplorer.MetaModelManager.enumChartType new_Type)
        {
            Type = new_Type;
            _arguments_.Add("Type");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        public CanDisplayModelChartQuery SetState(
            Output<System.Boolean> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Boolean InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(this).Wait();
            return State.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Boolean> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(this);
            return State;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Boolean InvokeAndWait(IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(progressMonitor,this).Wait();
            return State.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Boolean> InvokeAsync(IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(progressMonitor,this);
            return State;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        private System.Collections.Generic.List<string> _argumentsList_;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        public System.Boolean _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            get 
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
    }

    [Query("CanRunEvaluation", Namespace="Parameters")]
    public class CanRunEvaluationQuery : IQuery
    {
        [Parameter]
        public DataReference Evaluation;
    
        [Parameter(IsReturnValue = true)]
        public Output<System.Boolean> State;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName == "State")
            {
                return "A boolean representing the State.";
            }
            return null;
        }
        public void Execute(IQueryContext context)
        {
        
            Boolean _State = true;
                
            var dp =
            Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait
            (context
            , 
            
            this.Evaluation, 
            
            
            "Model"
            );
        
            var model =
            dp == null ? null : (DataReference)dp;
            
        
            DX.MetaModelManager.enumMetaModelNature nature =
            DX.MetaModelManager.enumMetaModelNature.None;
        
        
            
            
            if(model != null)
            {
            using(context.ContainerReadLock(model.Container))
            {
            
            var properties =
            context.Project.GetProperties(model);
            
            var solveStatus =
            (DX.MetaModelManager.enumMMSolveStatus)properties["SolveStatus"];
            nature =
            (MMM.enumMetaModelNature)properties["Nature"];
            switch (nature)
            {
            case MMM.enumMetaModelNature.VP:
            case MMM.enumMetaModelNature.VPR:
            case MMM.enumMetaModelNature.HYBR:
            {
            switch (solveStatus)
            {
            case MMM.enumMMSolveStatus.UPTODATE:
            case MMM.enumMMSolveStatus.OUTOFDATE:
            {
        
            }break;
            
            default:
            {
            _State = false;
            }break;
            }
            
            }break;
            
            default:
            {
            if (solveStatus != MMM.enumMMSolveStatus.UPTODATE)
            {
            _State = false;
            }
            }break;
            }
            }
            }
            
            
            var dxEvaluation =
            context.Project.TryBind<DM.DXEvaluationDataObject>(this.Evaluation);
            
                  
            switch ((DX.EvaluationManager.enumEvaluatorReturnType)dxEvaluation.ReturnType)
            {
            case DX.EvaluationManager.enumEvaluatorReturnType.DATA_TABLE:
            {
            
            if (dxEvaluation.InputData == null || (string)dxEvaluation.InputData.Type != "ParametricTable")
            {
            _State = false;
            }
            }break;
            
            case DX.EvaluationManager.enumEvaluatorReturnType.SINGLE_RESULT:
            {
            _State = false;
            }break;
            
            case DX.EvaluationManager.enumEvaluatorReturnType.MULTIPLE_RESULTS:
            {
            _State = false;
            }break;
            
            case DX.EvaluationManager.enumEvaluatorReturnType.NONE:
            {
        
            }break;
            
            case DX.EvaluationManager.enumEvaluatorReturnType.TESTCASE:
            {
        
            }break;
            
            default:
            {
            _State = false;
            }break;
            }
            
            
            switch ((DX.EvaluationManager.enumEvaluatorAddlFlag)dxEvaluation.EvaluationType)
            {
            case DX.EvaluationManager.enumEvaluatorAddlFlag.METAMODEL_NONPARAMETRIC:
            {
            switch (nature)
            {
            case MMM.enumMetaModelNature.VP:
            {
            
            }break;
            
            default:
            {
            _State = false;
            }break;
            }
            }break;
            
            case DX.EvaluationManager.enumEvaluatorAddlFlag.PARETO_CHART:
            {
            switch (nature)
            {
            case MMM.enumMetaModelNature.VPR:
            {
            
            _State = _State &&
            CanDisplayModelChartQuery.InvokeAndWait
            (context
            , 
            
            model
            , 
            
            MMM.enumChartType.PARETO);
            }break;
            }
            }break;
            }
            
            
                   
            
            Melmedex.Core.Commands.Output.SetIfNotNull(State, _State);
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(   
        Melmedex.Core.Commands.IQueryContext context,
        
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            context.InvokeAsync(query);
            return output;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(     
        Melmedex.Core.Commands.IQueryContext context,
        
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            InvokeConfiguration config_objInvokeConfig = new InvokeConfiguration();
            config_objInvokeConfig.WillBeWaitedFor = true;
            
            context.InvokeAsync(config_objInvokeConfig, query).Wait();
            return output.Get();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(  
        Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor,
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            context.InvokeAsync(progressMonitor, query);
            return output;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(     
        Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor,
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            InvokeConfiguration config_objInvokeConfig = new InvokeConfiguration();
            config_objInvokeConfig.WillBeWaitedFor = true;
            
            config_objInvokeConfig.ProgressMonitor = progressMonitor;
            
            context.InvokeAsync(config_objInvokeConfig, query).Wait();
            return output.Get();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(   
        Melmedex.Core.Commands.IQueryContext context, 
        InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(     
        Melmedex.Core.Commands.IQueryContext context, 
        InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(
        
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(
        
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            InvokeConfiguration config_objInvokeConfig = new InvokeConfiguration();
            config_objInvokeConfig.WillBeWaitedFor = true;
                
            CurrentContext.AsQueryContext.InvokeAsync(config_objInvokeConfig, query).Wait();
            return output.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Boolean> InvokeAsync(
        Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Boolean InvokeAndWait(
        Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
        Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
        
            var output = new Output<System.Boolean>();
            query.SetState(output);
        
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
                
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanRunEvaluationQuery Create()
        {
            return new CanRunEvaluationQuery();
        }       
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanRunEvaluationQuery Create(
            Melmedex.Core.DataModel.DataReference Evaluation            )
        {
            var query = new CanRunEvaluationQuery();
            query.SetEvaluation(Evaluation);
            var output = new Output<System.Boolean>();
            query.SetState(output);
            return query;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        public CanRunEvaluationQuery SetEvaluation( 
            Melmedex.Core.DataModel.DataReference new_Evaluation)
        {
            Evaluation = new_Evaluation;
            _arguments_.Add("Evaluation");
            return this;
        } 
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CanRunEvaluationQuery SetState(
            Output<System.Boolean> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Boolean InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(this).Wait();
            return State.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Boolean> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(this);
            return State;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Boolean InvokeAndWait(IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(progressMonitor,this).Wait();
            return State.Get();
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Boolean> InvokeAsync(IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (State == null)
            {
                SetState(new 
                Output<System.Boolean>());
            }
            context.InvokeAsync(progressMonitor,this);
            return State;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        private System.Collections.Generic.List<string> _argumentsList_;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
        public System.Boolean _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            get 
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
    }
}
