using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResponseSurfaceModelDataObjectEntityReader
    {
        public const string TypeString = "ResponseSurfaceModelDataObject";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ResponseSurfaceModelDataObjectEntityReader(DataReference entityReference,
            IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                string.Format("Expected entity of type {0}, got {1}", TypeString, entityReference.Type), "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

#region Properties
        
    
        public Object FittingType { get { return _project.GetProperty(_entity, "FittingType"); } }

        public Object KernelVariationType { get { return _project.GetProperty(_entity, "KernelVariationType"); } }

        public int NumberOfCells { get { return (int)_project.GetProperty(_entity, "NumberOfCells"); } }

        public bool ScreeningMode { get { return (bool)_project.GetProperty(_entity, "ScreeningMode"); } }

        public int RandomGeneratorSeed { get { return (int)_project.GetProperty(_entity, "RandomGeneratorSeed"); } }

        public int MaximumNumberOfGenerations { get { return (int)_project.GetProperty(_entity, "MaximumNumberOfGenerations"); } }

        public Object DisplayLevel { get { return _project.GetProperty(_entity, "DisplayLevel"); } }

        public string LogFile { get { return (string)_project.GetProperty(_entity, "LogFile"); } }

        public Object RefinementType { get { return _project.GetProperty(_entity, "RefinementType"); } }

        public int MaxNumberRefinementPointsKriging { get { return (int)_project.GetProperty(_entity, "MaxNumberRefinementPointsKriging"); } }

        public int MaxNumberRefinementPointsGA { get { return (int)_project.GetProperty(_entity, "MaxNumberRefinementPointsGA"); } }

        public int NumberRefinementPoints { get { return (int)_project.GetProperty(_entity, "NumberRefinementPoints"); } }

        public double MaxPredictedRelativeError { get { return (double)_project.GetProperty(_entity, "MaxPredictedRelativeError"); } }

        public double PredictedRelativeError { get { return (double)_project.GetProperty(_entity, "PredictedRelativeError"); } }

        public double MaximumRelativeErrorSparseGrid { get { return (double)_project.GetProperty(_entity, "MaximumRelativeErrorSparseGrid"); } }

        public int MaximumDepth { get { return (int)_project.GetProperty(_entity, "MaximumDepth"); } }

        public double CurrentRelativeError { get { return (double)_project.GetProperty(_entity, "CurrentRelativeError"); } }

        public int MaxNumberRefinementPointsSparseGrid { get { return (int)_project.GetProperty(_entity, "MaxNumberRefinementPointsSparseGrid"); } }

        public bool Converged { get { return (bool)_project.GetProperty(_entity, "Converged"); } }

        public Object ConvergenceState { get { return _project.GetProperty(_entity, "ConvergenceState"); } }

        public Object RefinementCombinationType { get { return _project.GetProperty(_entity, "RefinementCombinationType"); } }

        public Object OutputVarCombinations { get { return _project.GetProperty(_entity, "OutputVarCombinations"); } }

        public Object ErrorMinimizationCriteria { get { return _project.GetProperty(_entity, "ErrorMinimizationCriteria"); } }

        public double CrowdingDistSeparationPercentage { get { return (double)_project.GetProperty(_entity, "CrowdingDistSeparationPercentage"); } }

        public double CrowdingDistSeparationPercentageGA { get { return (double)_project.GetProperty(_entity, "CrowdingDistSeparationPercentageGA"); } }

        public bool GenerateVerificationPoints { get { return (bool)_project.GetProperty(_entity, "GenerateVerificationPoints"); } }

        public int NumberVerificationPoints { get { return (int)_project.GetProperty(_entity, "NumberVerificationPoints"); } }

        public int MaximumNumberRefinementPointsPerIteration { get { return (int)_project.GetProperty(_entity, "MaximumNumberRefinementPointsPerIteration"); } }

        
#endregion
    
        public static Object GetFittingType(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).FittingType;
        }

        public static void SetFittingType(DataReference entity, Object FittingType, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).FittingType = FittingType;
        }

        public static Object GetKernelVariationType(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).KernelVariationType;
        }

        public static void SetKernelVariationType(DataReference entity, Object KernelVariationType, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).KernelVariationType = KernelVariationType;
        }

        public static int GetNumberOfCells(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).NumberOfCells;
        }

        public static void SetNumberOfCells(DataReference entity, int NumberOfCells, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).NumberOfCells = NumberOfCells;
        }

        public static bool GetScreeningMode(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).ScreeningMode;
        }

        public static void SetScreeningMode(DataReference entity, bool ScreeningMode, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).ScreeningMode = ScreeningMode;
        }

        public static int GetRandomGeneratorSeed(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).RandomGeneratorSeed;
        }

        public static void SetRandomGeneratorSeed(DataReference entity, int RandomGeneratorSeed, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).RandomGeneratorSeed = RandomGeneratorSeed;
        }

        public static int GetMaximumNumberOfGenerations(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaximumNumberOfGenerations;
        }

        public static void SetMaximumNumberOfGenerations(DataReference entity, int MaximumNumberOfGenerations, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaximumNumberOfGenerations = MaximumNumberOfGenerations;
        }

        public static Object GetDisplayLevel(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).DisplayLevel;
        }

        public static void SetDisplayLevel(DataReference entity, Object DisplayLevel, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).DisplayLevel = DisplayLevel;
        }

        public static string GetLogFile(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).LogFile;
        }

        public static void SetLogFile(DataReference entity, string LogFile, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).LogFile = LogFile;
        }

        public static Object GetRefinementType(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).RefinementType;
        }

        public static void SetRefinementType(DataReference entity, Object RefinementType, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).RefinementType = RefinementType;
        }

        public static int GetMaxNumberRefinementPointsKriging(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaxNumberRefinementPointsKriging;
        }

        public static void SetMaxNumberRefinementPointsKriging(DataReference entity, int MaxNumberRefinementPointsKriging, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaxNumberRefinementPointsKriging = MaxNumberRefinementPointsKriging;
        }

        public static int GetMaxNumberRefinementPointsGA(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaxNumberRefinementPointsGA;
        }

        public static void SetMaxNumberRefinementPointsGA(DataReference entity, int MaxNumberRefinementPointsGA, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaxNumberRefinementPointsGA = MaxNumberRefinementPointsGA;
        }

        public static int GetNumberRefinementPoints(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).NumberRefinementPoints;
        }

        public static void SetNumberRefinementPoints(DataReference entity, int NumberRefinementPoints, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).NumberRefinementPoints = NumberRefinementPoints;
        }

        public static double GetMaxPredictedRelativeError(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaxPredictedRelativeError;
        }

        public static void SetMaxPredictedRelativeError(DataReference entity, double MaxPredictedRelativeError, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaxPredictedRelativeError = MaxPredictedRelativeError;
        }

        public static double GetPredictedRelativeError(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).PredictedRelativeError;
        }

        public static void SetPredictedRelativeError(DataReference entity, double PredictedRelativeError, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).PredictedRelativeError = PredictedRelativeError;
        }

        public static double GetMaximumRelativeErrorSparseGrid(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaximumRelativeErrorSparseGrid;
        }

        public static void SetMaximumRelativeErrorSparseGrid(DataReference entity, double MaximumRelativeErrorSparseGrid, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaximumRelativeErrorSparseGrid = MaximumRelativeErrorSparseGrid;
        }

        public static int GetMaximumDepth(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaximumDepth;
        }

        public static void SetMaximumDepth(DataReference entity, int MaximumDepth, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaximumDepth = MaximumDepth;
        }

        public static double GetCurrentRelativeError(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).CurrentRelativeError;
        }

        public static void SetCurrentRelativeError(DataReference entity, double CurrentRelativeError, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).CurrentRelativeError = CurrentRelativeError;
        }

        public static int GetMaxNumberRefinementPointsSparseGrid(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaxNumberRefinementPointsSparseGrid;
        }

        public static void SetMaxNumberRefinementPointsSparseGrid(DataReference entity, int MaxNumberRefinementPointsSparseGrid, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaxNumberRefinementPointsSparseGrid = MaxNumberRefinementPointsSparseGrid;
        }

        public static bool GetConverged(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).Converged;
        }

        public static void SetConverged(DataReference entity, bool Converged, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).Converged = Converged;
        }

        public static Object GetConvergenceState(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).ConvergenceState;
        }

        public static void SetConvergenceState(DataReference entity, Object ConvergenceState, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).ConvergenceState = ConvergenceState;
        }

        public static Object GetRefinementCombinationType(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).RefinementCombinationType;
        }

        public static void SetRefinementCombinationType(DataReference entity, Object RefinementCombinationType, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).RefinementCombinationType = RefinementCombinationType;
        }

        public static Object GetOutputVarCombinations(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).OutputVarCombinations;
        }

        public static void SetOutputVarCombinations(DataReference entity, Object OutputVarCombinations, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).OutputVarCombinations = OutputVarCombinations;
        }

        public static Object GetErrorMinimizationCriteria(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).ErrorMinimizationCriteria;
        }

        public static void SetErrorMinimizationCriteria(DataReference entity, Object ErrorMinimizationCriteria, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).ErrorMinimizationCriteria = ErrorMinimizationCriteria;
        }

        public static double GetCrowdingDistSeparationPercentage(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).CrowdingDistSeparationPercentage;
        }

        public static void SetCrowdingDistSeparationPercentage(DataReference entity, double CrowdingDistSeparationPercentage, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).CrowdingDistSeparationPercentage = CrowdingDistSeparationPercentage;
        }

        public static double GetCrowdingDistSeparationPercentageGA(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).CrowdingDistSeparationPercentageGA;
        }

        public static void SetCrowdingDistSeparationPercentageGA(DataReference entity, double CrowdingDistSeparationPercentageGA, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).CrowdingDistSeparationPercentageGA = CrowdingDistSeparationPercentageGA;
        }

        public static bool GetGenerateVerificationPoints(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).GenerateVerificationPoints;
        }

        public static void SetGenerateVerificationPoints(DataReference entity, bool GenerateVerificationPoints, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).GenerateVerificationPoints = GenerateVerificationPoints;
        }

        public static int GetNumberVerificationPoints(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).NumberVerificationPoints;
        }

        public static void SetNumberVerificationPoints(DataReference entity, int NumberVerificationPoints, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).NumberVerificationPoints = NumberVerificationPoints;
        }

        public static int GetMaximumNumberRefinementPointsPerIteration(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceModelDataObjectEntityReader(entity, project).MaximumNumberRefinementPointsPerIteration;
        }

        public static void SetMaximumNumberRefinementPointsPerIteration(DataReference entity, int MaximumNumberRefinementPointsPerIteration, Project project)
        {
            new ResponseSurfaceModelDataObjectEntityWriter(entity, project).MaximumNumberRefinementPointsPerIteration = MaximumNumberRefinementPointsPerIteration;
        }
    }
}
