namespace Melmedex.DesignXplorer.Commands
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteOptimizationCriteriaInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "DeleteOptimizationCriteria";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, object OptimizationCriteria)
        {
            var invoker = new DeleteOptimizationCriteriaInvoker();
            invoker.SetModel(Model);
            invoker.SetOptimizationCriteria(OptimizationCriteria);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, object OptimizationCriteria)
        {
            var invoker = new DeleteOptimizationCriteriaInvoker();
            invoker.SetModel(Model);
            invoker.SetOptimizationCriteria(OptimizationCriteria);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static DeleteOptimizationCriteriaInvoker Create()
        {
            return new DeleteOptimizationCriteriaInvoker();
        }

        public DeleteOptimizationCriteriaInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public DeleteOptimizationCriteriaInvoker SetOptimizationCriteria(object OptimizationCriteria)
        {
            _args["OptimizationCriteria"] = OptimizationCriteria;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportResponseSurfaceInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "ExportResponseSurface";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FilePath, string FileFormat, double Version)
        {
            var invoker = new ExportResponseSurfaceInvoker();
            invoker.SetModel(Model);
            invoker.SetFilePath(FilePath);
            invoker.SetFileFormat(FileFormat);
            invoker.SetVersion(Version);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FilePath, string FileFormat, double Version)
        {
            var invoker = new ExportResponseSurfaceInvoker();
            invoker.SetModel(Model);
            invoker.SetFilePath(FilePath);
            invoker.SetFileFormat(FileFormat);
            invoker.SetVersion(Version);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ExportResponseSurfaceInvoker Create()
        {
            return new ExportResponseSurfaceInvoker();
        }

        public ExportResponseSurfaceInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public ExportResponseSurfaceInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public ExportResponseSurfaceInvoker SetFileFormat(string FileFormat)
        {
            _args["FileFormat"] = FileFormat;
            return this;
        }

        public ExportResponseSurfaceInvoker SetVersion(double Version)
        {
            _args["Version"] = Version;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportDesignPointsFromFileInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "ImportDesignPointsFromFile";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName, bool ExpandRanges)
        {
            var invoker = new ImportDesignPointsFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            invoker.SetExpandRanges(ExpandRanges);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName, bool ExpandRanges)
        {
            var invoker = new ImportDesignPointsFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            invoker.SetExpandRanges(ExpandRanges);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ImportDesignPointsFromFileInvoker Create()
        {
            return new ImportDesignPointsFromFileInvoker();
        }

        public ImportDesignPointsFromFileInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public ImportDesignPointsFromFileInvoker SetFileName(string FileName)
        {
            _args["FileName"] = FileName;
            return this;
        }

        public ImportDesignPointsFromFileInvoker SetExpandRanges(bool ExpandRanges)
        {
            _args["ExpandRanges"] = ExpandRanges;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportRefinementPointsFromFileInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "ImportRefinementPointsFromFile";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName)
        {
            var invoker = new ImportRefinementPointsFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName)
        {
            var invoker = new ImportRefinementPointsFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ImportRefinementPointsFromFileInvoker Create()
        {
            return new ImportRefinementPointsFromFileInvoker();
        }

        public ImportRefinementPointsFromFileInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public ImportRefinementPointsFromFileInvoker SetFileName(string FileName)
        {
            _args["FileName"] = FileName;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportVerificationPointsFromFileInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "ImportVerificationPointsFromFile";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName)
        {
            var invoker = new ImportVerificationPointsFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName)
        {
            var invoker = new ImportVerificationPointsFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, string FileName)
        {
            var invoker = new ImportVerificationPointsFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            Melmedex.Core.Commands.CommandExtensions.InvokeAsync(context, progressMonitor, Name, invoker._args).Wait();
        }

        public static ImportVerificationPointsFromFileInvoker Create()
        {
            return new ImportVerificationPointsFromFileInvoker();
        }

        public ImportVerificationPointsFromFileInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public ImportVerificationPointsFromFileInvoker SetFileName(string FileName)
        {
            _args["FileName"] = FileName;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportDataFromFileInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "ImportDataFromFile";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName, object PointType, bool ExpandRanges)
        {
            var invoker = new ImportDataFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            invoker.SetPointType(PointType);
            invoker.SetExpandRanges(ExpandRanges);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, string FileName, object PointType, bool ExpandRanges)
        {
            var invoker = new ImportDataFromFileInvoker();
            invoker.SetModel(Model);
            invoker.SetFileName(FileName);
            invoker.SetPointType(PointType);
            invoker.SetExpandRanges(ExpandRanges);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ImportDataFromFileInvoker Create()
        {
            return new ImportDataFromFileInvoker();
        }

        public ImportDataFromFileInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public ImportDataFromFileInvoker SetFileName(string FileName)
        {
            _args["FileName"] = FileName;
            return this;
        }

        public ImportDataFromFileInvoker SetPointType(object PointType)
        {
            _args["PointType"] = PointType;
            return this;
        }

        public ImportDataFromFileInvoker SetExpandRanges(bool ExpandRanges)
        {
            _args["ExpandRanges"] = ExpandRanges;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportDesignPointsInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "ImportDesignPoints";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DesignPoints, bool ExpandRanges)
        {
            var invoker = new ImportDesignPointsInvoker();
            invoker.SetModel(Model);
            invoker.SetDesignPoints(DesignPoints);
            invoker.SetExpandRanges(ExpandRanges);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DesignPoints, bool ExpandRanges)
        {
            var invoker = new ImportDesignPointsInvoker();
            invoker.SetModel(Model);
            invoker.SetDesignPoints(DesignPoints);
            invoker.SetExpandRanges(ExpandRanges);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DesignPoints, bool ExpandRanges)
        {
            var invoker = new ImportDesignPointsInvoker();
            invoker.SetModel(Model);
            invoker.SetDesignPoints(DesignPoints);
            invoker.SetExpandRanges(ExpandRanges);
            Melmedex.Core.Commands.CommandExtensions.InvokeAsync(context, progressMonitor, Name, invoker._args).Wait();
        }

        public static ImportDesignPointsInvoker Create()
        {
            return new ImportDesignPointsInvoker();
        }

        public ImportDesignPointsInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public ImportDesignPointsInvoker SetDesignPoints(System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DesignPoints)
        {
            _args["DesignPoints"] = DesignPoints;
            return this;
        }

        public ImportDesignPointsInvoker SetExpandRanges(bool ExpandRanges)
        {
            _args["ExpandRanges"] = ExpandRanges;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class RunEvaluationInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "RunEvaluation";
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var invoker = new RunEvaluationInvoker();
            invoker.SetEvaluation(Evaluation);
            var outputData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetOutputData(outputData);
            context.InvokeAsync(Name, invoker._args);
            return outputData;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Evaluation)
        {
            var invoker = new RunEvaluationInvoker();
            invoker.SetEvaluation(Evaluation);
            var outputData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetOutputData(outputData);
            context.InvokeAsync(Name, invoker._args).Wait();
            return outputData.Get();
        }

        public static RunEvaluationInvoker Create()
        {
            return new RunEvaluationInvoker();
        }

        public RunEvaluationInvoker SetEvaluation(Melmedex.Core.DataModel.DataReference Evaluation)
        {
            _args["Evaluation"] = Evaluation;
            return this;
        }

        public RunEvaluationInvoker SetOutputData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> OutputData)
        {
            _args["OutputData"] = OutputData;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetVariationReferencePointInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "SetVariationReferencePoint";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference Point, object Source)
        {
            var invoker = new SetVariationReferencePointInvoker();
            invoker.SetModel(Model);
            invoker.SetPoint(Point);
            invoker.SetSource(Source);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference Point, object Source)
        {
            var invoker = new SetVariationReferencePointInvoker();
            invoker.SetModel(Model);
            invoker.SetPoint(Point);
            invoker.SetSource(Source);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetVariationReferencePointInvoker Create()
        {
            return new SetVariationReferencePointInvoker();
        }

        public SetVariationReferencePointInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public SetVariationReferencePointInvoker SetPoint(Melmedex.Core.DataModel.DataReference Point)
        {
            _args["Point"] = Point;
            return this;
        }

        public SetVariationReferencePointInvoker SetSource(object Source)
        {
            _args["Source"] = Source;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateOutputBoundsFromMinMaxInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "UpdateOutputBoundsFromMinMax";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, bool ResumeMode)
        {
            var invoker = new UpdateOutputBoundsFromMinMaxInvoker();
            invoker.SetModel(Model);
            invoker.SetResumeMode(ResumeMode);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, bool ResumeMode)
        {
            var invoker = new UpdateOutputBoundsFromMinMaxInvoker();
            invoker.SetModel(Model);
            invoker.SetResumeMode(ResumeMode);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpdateOutputBoundsFromMinMaxInvoker Create()
        {
            return new UpdateOutputBoundsFromMinMaxInvoker();
        }

        public UpdateOutputBoundsFromMinMaxInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public UpdateOutputBoundsFromMinMaxInvoker SetResumeMode(bool ResumeMode)
        {
            _args["ResumeMode"] = ResumeMode;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class VerifyCandidateInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "VerifyCandidate";
        public static Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, int Index)
        {
            var invoker = new VerifyCandidateInvoker();
            invoker.SetModel(Model);
            invoker.SetIndex(Index);
            var candidateVerifiedValues = new Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>>();
            invoker.SetCandidateVerifiedValues(candidateVerifiedValues);
            context.InvokeAsync(Name, invoker._args);
            return candidateVerifiedValues;
        }

        public static Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object> InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, int Index)
        {
            var invoker = new VerifyCandidateInvoker();
            invoker.SetModel(Model);
            invoker.SetIndex(Index);
            var candidateVerifiedValues = new Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>>();
            invoker.SetCandidateVerifiedValues(candidateVerifiedValues);
            context.InvokeAsync(Name, invoker._args).Wait();
            return candidateVerifiedValues.Get();
        }

        public static VerifyCandidateInvoker Create()
        {
            return new VerifyCandidateInvoker();
        }

        public VerifyCandidateInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public VerifyCandidateInvoker SetIndex(int Index)
        {
            _args["Index"] = Index;
            return this;
        }

        public VerifyCandidateInvoker SetCandidateVerifiedValues(object CandidateVerifiedValues)
        {
            _args["CandidateVerifiedValues"] = CandidateVerifiedValues;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class VerifyPointsInvoker
    {
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "VerifyPoints";
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, object Points, bool PullFromCacheOnly)
        {
            var invoker = new VerifyPointsInvoker();
            invoker.SetModel(Model);
            invoker.SetPoints(Points);
            invoker.SetPullFromCacheOnly(PullFromCacheOnly);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, object Points, bool PullFromCacheOnly)
        {
            var invoker = new VerifyPointsInvoker();
            invoker.SetModel(Model);
            invoker.SetPoints(Points);
            invoker.SetPullFromCacheOnly(PullFromCacheOnly);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static VerifyPointsInvoker Create()
        {
            return new VerifyPointsInvoker();
        }

        public VerifyPointsInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public VerifyPointsInvoker SetPoints(object Points)
        {
            _args["Points"] = Points;
            return this;
        }

        public VerifyPointsInvoker SetPullFromCacheOnly(bool PullFromCacheOnly)
        {
            _args["PullFromCacheOnly"] = PullFromCacheOnly;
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
    }

}
