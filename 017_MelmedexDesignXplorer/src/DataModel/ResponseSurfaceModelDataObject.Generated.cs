namespace Melmedex.DesignXplorer.DataModel 
{
        using System.Collections.Generic;
        using Melmedex.Core.DataModel;
        using Melmedex.Core.DataModel.ProjectSystem;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class ResponseSurfaceModelDataObjectEntityWriter : ResponseSurfaceModelDataObjectEntityReader
        {
            private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
            
            public ResponseSurfaceModelDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
            {
                _project = project;
            }

            public new object FittingType 
            {
                get { return base.FittingType; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("FittingType", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object KernelVariationType 
            {
                get { return base.KernelVariationType; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("KernelVariationType", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int NumberOfCells 
            {
                get { return base.NumberOfCells; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("NumberOfCells", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new bool ScreeningMode 
            {
                get { return base.ScreeningMode; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("ScreeningMode", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int RandomGeneratorSeed 
            {
                get { return base.RandomGeneratorSeed; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("RandomGeneratorSeed", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int MaximumNumberOfGenerations 
            {
                get { return base.MaximumNumberOfGenerations; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaximumNumberOfGenerations", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object DisplayLevel 
            {
                get { return base.DisplayLevel; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("DisplayLevel", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new string LogFile 
            {
                get { return base.LogFile; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("LogFile", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object RefinementType 
            {
                get { return base.RefinementType; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("RefinementType", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int MaxNumberRefinementPointsKriging 
            {
                get { return base.MaxNumberRefinementPointsKriging; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaxNumberRefinementPointsKriging", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int MaxNumberRefinementPointsGA 
            {
                get { return base.MaxNumberRefinementPointsGA; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaxNumberRefinementPointsGA", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int NumberRefinementPoints 
            {
                get { return base.NumberRefinementPoints; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("NumberRefinementPoints", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new double MaxPredictedRelativeError 
            {
                get { return base.MaxPredictedRelativeError; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaxPredictedRelativeError", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new double PredictedRelativeError 
            {
                get { return base.PredictedRelativeError; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("PredictedRelativeError", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new double MaximumRelativeErrorSparseGrid 
            {
                get { return base.MaximumRelativeErrorSparseGrid; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaximumRelativeErrorSparseGrid", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int MaximumDepth 
            {
                get { return base.MaximumDepth; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaximumDepth", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new double CurrentRelativeError 
            {
                get { return base.CurrentRelativeError; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("CurrentRelativeError", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int MaxNumberRefinementPointsSparseGrid 
            {
                get { return base.MaxNumberRefinementPointsSparseGrid; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaxNumberRefinementPointsSparseGrid", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new bool Converged 
            {
                get { return base.Converged; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("Converged", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object ConvergenceState 
            {
                get { return base.ConvergenceState; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("ConvergenceState", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object RefinementCombinationType 
            {
                get { return base.RefinementCombinationType; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("RefinementCombinationType", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object OutputVarCombinations 
            {
                get { return base.OutputVarCombinations; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("OutputVarCombinations", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object ErrorMinimizationCriteria 
            {
                get { return base.ErrorMinimizationCriteria; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("ErrorMinimizationCriteria", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new double CrowdingDistSeparationPercentage 
            {
                get { return base.CrowdingDistSeparationPercentage; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("CrowdingDistSeparationPercentage", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new double CrowdingDistSeparationPercentageGA 
            {
                get { return base.CrowdingDistSeparationPercentageGA; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("CrowdingDistSeparationPercentageGA", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new bool GenerateVerificationPoints 
            {
                get { return base.GenerateVerificationPoints; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("GenerateVerificationPoints", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int NumberVerificationPoints 
            {
                get { return base.NumberVerificationPoints; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("NumberVerificationPoints", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new int MaximumNumberRefinementPointsPerIteration 
            {
                get { return base.MaximumNumberRefinementPointsPerIteration; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("MaximumNumberRefinementPointsPerIteration", value);
                    _project.SetProperties(_entity, dict); 
                }
            }
        }
}
