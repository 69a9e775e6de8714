namespace Melmedex.DesignXplorer.Commands
{
    using TDataReference = Melmedex.Core.DataModel.DataReference;
    using TDataReferenceSet = Melmedex.Core.DataModel.DataReferenceSet;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateGoodnessOfFitInvoker
    {
        public static string Name = "DuplicateGoodnessOfFit";


        public static Melmedex.Core.Commands.Output<TDataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,TDataReference GoodnessOfFit,TDataReference TargetModel,string DisplayText)
        {
            var invoker = new DuplicateGoodnessOfFitInvoker();
            invoker.SetModel(Model);
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetTargetModel(TargetModel);
            invoker.SetDisplayText(DisplayText);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetCreatedGoodnessOfFit(result);
            context.InvokeAsync(Name, invoker._args);
            return result;
        }

        public static TDataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,TDataReference GoodnessOfFit,TDataReference TargetModel,string DisplayText)
        {
            var invoker = new DuplicateGoodnessOfFitInvoker();
            invoker.SetModel(Model);
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetTargetModel(TargetModel);
            invoker.SetDisplayText(DisplayText);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetCreatedGoodnessOfFit(result);
            context.InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static DuplicateGoodnessOfFitInvoker Create()
        {
            return new DuplicateGoodnessOfFitInvoker();
        }

        public DuplicateGoodnessOfFitInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public DuplicateGoodnessOfFitInvoker SetGoodnessOfFit(TDataReference GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
            return this;
        }

        public DuplicateGoodnessOfFitInvoker SetTargetModel(TDataReference TargetModel)
        {
            _args["TargetModel"] = TargetModel;
            return this;
        }

        public DuplicateGoodnessOfFitInvoker SetDisplayText(string DisplayText)
        {
            _args["DisplayText"] = DisplayText;
            return this;
        }

        public DuplicateGoodnessOfFitInvoker SetCreatedGoodnessOfFit(Melmedex.Core.Commands.Output<TDataReference> CreatedGoodnessOfFit)
        {
            _args["CreatedGoodnessOfFit"] = CreatedGoodnessOfFit;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public DuplicateGoodnessOfFitInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetParameterInGoodnessOfFitInvoker
    {
        public static string Name = "SetParameterInGoodnessOfFit";


        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference GoodnessOfFit,TDataReference DiscreteParameter,string Expression)
        {
            var invoker = new SetParameterInGoodnessOfFitInvoker();
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetDiscreteParameter(DiscreteParameter);
            invoker.SetExpression(Expression);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference GoodnessOfFit,TDataReference DiscreteParameter,string Expression)
        {
            var invoker = new SetParameterInGoodnessOfFitInvoker();
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetDiscreteParameter(DiscreteParameter);
            invoker.SetExpression(Expression);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static SetParameterInGoodnessOfFitInvoker Create()
        {
            return new SetParameterInGoodnessOfFitInvoker();
        }

        public SetParameterInGoodnessOfFitInvoker SetGoodnessOfFit(TDataReference GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
            return this;
        }

        public SetParameterInGoodnessOfFitInvoker SetDiscreteParameter(TDataReference DiscreteParameter)
        {
            _args["DiscreteParameter"] = DiscreteParameter;
            return this;
        }

        public SetParameterInGoodnessOfFitInvoker SetExpression(string Expression)
        {
            _args["Expression"] = Expression;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public SetParameterInGoodnessOfFitInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetParametersInGoodnessOfFitInvoker
    {
        public static string Name = "SetParametersInGoodnessOfFit";


        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference GoodnessOfFit,System.Collections.Generic.Dictionary<TDataReference, string> Expressions)
        {
            var invoker = new SetParametersInGoodnessOfFitInvoker();
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetExpressions(Expressions);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference GoodnessOfFit,System.Collections.Generic.Dictionary<TDataReference, string> Expressions)
        {
            var invoker = new SetParametersInGoodnessOfFitInvoker();
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetExpressions(Expressions);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static SetParametersInGoodnessOfFitInvoker Create()
        {
            return new SetParametersInGoodnessOfFitInvoker();
        }

        public SetParametersInGoodnessOfFitInvoker SetGoodnessOfFit(TDataReference GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
            return this;
        }

        public SetParametersInGoodnessOfFitInvoker SetExpressions(System.Collections.Generic.Dictionary<TDataReference, string> Expressions)
        {
            _args["Expressions"] = Expressions;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public SetParametersInGoodnessOfFitInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateAllGoodnessOfFitInvoker
    {
        public static string Name = "UpdateAllGoodnessOfFit";


        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model)
        {
            var invoker = new UpdateAllGoodnessOfFitInvoker();
            invoker.SetModel(Model);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model)
        {
            var invoker = new UpdateAllGoodnessOfFitInvoker();
            invoker.SetModel(Model);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static UpdateAllGoodnessOfFitInvoker Create()
        {
            return new UpdateAllGoodnessOfFitInvoker();
        }

        public UpdateAllGoodnessOfFitInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public UpdateAllGoodnessOfFitInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateGoodnessOfFitInvoker
    {
        public static string Name = "UpdateGoodnessOfFit";


        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference GoodnessOfFit,bool Force)
        {
            var invoker = new UpdateGoodnessOfFitInvoker();
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetForce(Force);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference GoodnessOfFit,bool Force)
        {
            var invoker = new UpdateGoodnessOfFitInvoker();
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetForce(Force);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, TDataReference GoodnessOfFit, bool Force)
        {
            var invoker = new UpdateGoodnessOfFitInvoker();
            invoker.SetGoodnessOfFit(GoodnessOfFit);
            invoker.SetForce(Force);
            Melmedex.Core.Commands.CommandExtensions.InvokeAsync(context, progressMonitor, Name, invoker._args).Wait();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static UpdateGoodnessOfFitInvoker Create()
        {
            return new UpdateGoodnessOfFitInvoker();
        }

        public UpdateGoodnessOfFitInvoker SetGoodnessOfFit(TDataReference GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
            return this;
        }

        public UpdateGoodnessOfFitInvoker SetForce(bool Force)
        {
            _args["Force"] = Force;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public UpdateGoodnessOfFitInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCandidatePointsInvoker
    {
        public static string Name = "CreateCandidatePoints";


        public static Melmedex.Core.Commands.Output<TDataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model)
        {
            var invoker = new CreateCandidatePointsInvoker();
            invoker.SetModel(Model);
            var result = new Melmedex.Core.Commands.Output<TDataReferenceSet>();
            invoker.SetCreatedCandidatePoints(result);
            context.InvokeAsync(Name, invoker._args);
            return result;
        }

        public static TDataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model)
        {
            var invoker = new CreateCandidatePointsInvoker();
            invoker.SetModel(Model);
            var result = new Melmedex.Core.Commands.Output<TDataReferenceSet>();
            invoker.SetCreatedCandidatePoints(result);
            context.InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static CreateCandidatePointsInvoker Create()
        {
            return new CreateCandidatePointsInvoker();
        }

        public CreateCandidatePointsInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public CreateCandidatePointsInvoker SetCreatedCandidatePoints(Melmedex.Core.Commands.Output<TDataReferenceSet> CreatedCandidatePoints)
        {
            _args["CreatedCandidatePoints"] = CreatedCandidatePoints;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public CreateCandidatePointsInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCustomCandidatePointInvoker
    {
        public static string Name = "CreateCustomCandidatePoint";


        public static Melmedex.Core.Commands.Output<TDataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,string DisplayText,object Expressions)
        {
            var invoker = new CreateCustomCandidatePointInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetExpressions(Expressions);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetCreatedCustomCandidatePoint(result);
            context.InvokeAsync(Name, invoker._args);
            return result;
        }

        public static TDataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,string DisplayText,object Expressions)
        {
            var invoker = new CreateCustomCandidatePointInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetExpressions(Expressions);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetCreatedCustomCandidatePoint(result);
            context.InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static CreateCustomCandidatePointInvoker Create()
        {
            return new CreateCustomCandidatePointInvoker();
        }

        public CreateCustomCandidatePointInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public CreateCustomCandidatePointInvoker SetDisplayText(string DisplayText)
        {
            _args["DisplayText"] = DisplayText;
            return this;
        }

        public CreateCustomCandidatePointInvoker SetExpressions(object Expressions)
        {
            _args["Expressions"] = Expressions;
            return this;
        }

        public CreateCustomCandidatePointInvoker SetCreatedCustomCandidatePoint(Melmedex.Core.Commands.Output<TDataReference> CreatedCustomCandidatePoint)
        {
            _args["CreatedCustomCandidatePoint"] = CreatedCustomCandidatePoint;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public CreateCustomCandidatePointInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDesignPointsPreviewInvoker
    {
        public static string Name = "CreateDesignPointsPreview";


        public static Melmedex.Core.Commands.Output<TDataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,TDataReference ParametricTable)
        {
            var invoker = new CreateDesignPointsPreviewInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetDesignPointsTable(result);
            context.InvokeAsync(Name, invoker._args);
            return result;
        }

        public static TDataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,TDataReference ParametricTable)
        {
            var invoker = new CreateDesignPointsPreviewInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetDesignPointsTable(result);
            context.InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static CreateDesignPointsPreviewInvoker Create()
        {
            return new CreateDesignPointsPreviewInvoker();
        }

        public CreateDesignPointsPreviewInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public CreateDesignPointsPreviewInvoker SetParametricTable(TDataReference ParametricTable)
        {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }

        public CreateDesignPointsPreviewInvoker SetDesignPointsTable(Melmedex.Core.Commands.Output<TDataReference> DesignPointsTable)
        {
            _args["DesignPointsTable"] = DesignPointsTable;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public CreateDesignPointsPreviewInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateEvaluationInvoker
    {
        public static string Name = "CreateEvaluation";


        public static Melmedex.Core.Commands.Output<TDataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,string Name)
        {
            var invoker = new CreateEvaluationInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetCreatedEvaluation(result);
            context.InvokeAsync(CreateEvaluationInvoker.Name, invoker._args);
            return result;
        }

        public static TDataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,string Name)
        {
            var invoker = new CreateEvaluationInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var result = new Melmedex.Core.Commands.Output<TDataReference>();
            invoker.SetCreatedEvaluation(result);
            context.InvokeAsync(CreateEvaluationInvoker.Name, invoker._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static CreateEvaluationInvoker Create()
        {
            return new CreateEvaluationInvoker();
        }

        public CreateEvaluationInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public CreateEvaluationInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateEvaluationInvoker SetCreatedEvaluation(Melmedex.Core.Commands.Output<TDataReference> CreatedEvaluation)
        {
            _args["CreatedEvaluation"] = CreatedEvaluation;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public CreateEvaluationInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteCandidatePointsInvoker
    {
        public static string Name = "DeleteCandidatePoints";


        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,object Points)
        {
            var invoker = new DeleteCandidatePointsInvoker();
            invoker.SetModel(Model);
            invoker.SetPoints(Points);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,object Points)
        {
            var invoker = new DeleteCandidatePointsInvoker();
            invoker.SetModel(Model);
            invoker.SetPoints(Points);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static DeleteCandidatePointsInvoker Create()
        {
            return new DeleteCandidatePointsInvoker();
        }

        public DeleteCandidatePointsInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public DeleteCandidatePointsInvoker SetPoints(object Points)
        {
            _args["Points"] = Points;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public DeleteCandidatePointsInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteCustomCandidatePointsInvoker
    {
        public static string Name = "DeleteCustomCandidatePoints";


        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,object CustomCandidatePoints)
        {
            var invoker = new DeleteCustomCandidatePointsInvoker();
            invoker.SetModel(Model);
            invoker.SetCustomCandidatePoints(CustomCandidatePoints);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context , TDataReference Model,object CustomCandidatePoints)
        {
            var invoker = new DeleteCustomCandidatePointsInvoker();
            invoker.SetModel(Model);
            invoker.SetCustomCandidatePoints(CustomCandidatePoints);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args;

        public static DeleteCustomCandidatePointsInvoker Create()
        {
            return new DeleteCustomCandidatePointsInvoker();
        }

        public DeleteCustomCandidatePointsInvoker SetModel(TDataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public DeleteCustomCandidatePointsInvoker SetCustomCandidatePoints(object CustomCandidatePoints)
        {
            _args["CustomCandidatePoints"] = CustomCandidatePoints;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public DeleteCustomCandidatePointsInvoker()
        {
            _args = new Melmedex.Core.Commands.ArgumentDictionary();
        }
    }
}
