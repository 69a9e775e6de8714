using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CorrelationModelDataObjectEntityReader
    {
        public const string TypeString = "CorrelationModelDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CorrelationModelDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type CorrelationModelDataObject, got " + entityReference.Type, "entityReference");

            _entity = entityReference;
            _project = project;
                    }

        #region LinearCorrelationType
        public object LinearCorrelationType
        {
            get { return _project.GetProperty(_entity, "LinearCorrelationType"); }
        }
        #endregion
        #region NumberSamples
        public int NumberSamples
        {
            get { return (int)_project.GetProperty(_entity, "NumberSamples"); }
        }
        #endregion
        #region RestartMode
        public bool RestartMode
        {
            get { return (bool)_project.GetProperty(_entity, "RestartMode"); }
        }
        #endregion
        #region AutoStopType
        public object AutoStopType
        {
            get { return _project.GetProperty(_entity, "AutoStopType"); }
        }
        #endregion
        #region MeanValueAccuracy
        public double MeanValueAccuracy
        {
            get { return (double)_project.GetProperty(_entity, "MeanValueAccuracy"); }
        }
        #endregion
        #region StandardDeviationAccuracy
        public double StandardDeviationAccuracy
        {
            get { return (double)_project.GetProperty(_entity, "StandardDeviationAccuracy"); }
        }
        #endregion
        #region ConvergenceCheckFrequency
        public int ConvergenceCheckFrequency
        {
            get { return (int)_project.GetProperty(_entity, "ConvergenceCheckFrequency"); }
        }
        #endregion
        #region SampleSetSize
        public int SampleSetSize
        {
            get { return (int)_project.GetProperty(_entity, "SampleSetSize"); }
        }
        #endregion
        #region Converged
        public bool Converged
        {
            get { return (bool)_project.GetProperty(_entity, "Converged"); }
        }
        #endregion
        #region RelevanceThreshold
        public double RelevanceThreshold
        {
            get { return (double)_project.GetProperty(_entity, "RelevanceThreshold"); }
        }
        #endregion
        #region CorrelationFiltering
        public bool CorrelationFiltering
        {
            get { return (bool)_project.GetProperty(_entity, "CorrelationFiltering"); }
        }
        #endregion
        #region R2ContributionFiltering
        public bool R2ContributionFiltering
        {
            get { return (bool)_project.GetProperty(_entity, "R2ContributionFiltering"); }
        }
        #endregion
        #region MaximumNumberMajorInputs
        public int MaximumNumberMajorInputs
        {
            get { return (int)_project.GetProperty(_entity, "MaximumNumberMajorInputs"); }
        }
        #endregion

        public static object GetLinearCorrelationType(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).LinearCorrelationType;
        }

        public static void SetLinearCorrelationType(DataReference entity, object LinearCorrelationType, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).LinearCorrelationType = LinearCorrelationType;
        }

        public static int GetNumberSamples(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).NumberSamples;
        }

        public static void SetNumberSamples(DataReference entity, int NumberSamples, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).NumberSamples = NumberSamples;
        }

        public static bool GetRestartMode(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).RestartMode;
        }

        public static void SetRestartMode(DataReference entity, bool RestartMode, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).RestartMode = RestartMode;
        }

        public static object GetAutoStopType(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).AutoStopType;
        }

        public static void SetAutoStopType(DataReference entity, object AutoStopType, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).AutoStopType = AutoStopType;
        }

        public static double GetMeanValueAccuracy(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).MeanValueAccuracy;
        }

        public static void SetMeanValueAccuracy(DataReference entity, double MeanValueAccuracy, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).MeanValueAccuracy = MeanValueAccuracy;
        }

        public static double GetStandardDeviationAccuracy(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).StandardDeviationAccuracy;
        }

        public static void SetStandardDeviationAccuracy(DataReference entity, double StandardDeviationAccuracy, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).StandardDeviationAccuracy = StandardDeviationAccuracy;
        }

        public static int GetConvergenceCheckFrequency(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).ConvergenceCheckFrequency;
        }

        public static void SetConvergenceCheckFrequency(DataReference entity, int ConvergenceCheckFrequency, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).ConvergenceCheckFrequency = ConvergenceCheckFrequency;
        }

        public static int GetSampleSetSize(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).SampleSetSize;
        }

        public static void SetSampleSetSize(DataReference entity, int SampleSetSize, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).SampleSetSize = SampleSetSize;
        }

        public static bool GetConverged(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).Converged;
        }

        public static void SetConverged(DataReference entity, bool Converged, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).Converged = Converged;
        }

        public static double GetRelevanceThreshold(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).RelevanceThreshold;
        }

        public static void SetRelevanceThreshold(DataReference entity, double RelevanceThreshold, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).RelevanceThreshold = RelevanceThreshold;
        }

        public static bool GetCorrelationFiltering(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).CorrelationFiltering;
        }

        public static void SetCorrelationFiltering(DataReference entity, bool CorrelationFiltering, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).CorrelationFiltering = CorrelationFiltering;
        }

        public static bool GetR2ContributionFiltering(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).R2ContributionFiltering;
        }

        public static void SetR2ContributionFiltering(DataReference entity, bool R2ContributionFiltering, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).R2ContributionFiltering = R2ContributionFiltering;
        }

        public static int GetMaximumNumberMajorInputs(DataReference entity, IReadDataModel project)
        {
            return new CorrelationModelDataObjectEntityReader(entity, project).MaximumNumberMajorInputs;
        }

        public static void SetMaximumNumberMajorInputs(DataReference entity, int MaximumNumberMajorInputs, Project project)
        {
            new CorrelationModelDataObjectEntityWriter(entity, project).MaximumNumberMajorInputs = MaximumNumberMajorInputs;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CorrelationModelDataObjectEntityWriter : CorrelationModelDataObjectEntityReader
    {
        private readonly Project _project;

        public CorrelationModelDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        #region LinearCorrelationType
        public new object LinearCorrelationType
        {
            get { return base.LinearCorrelationType; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("LinearCorrelationType", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region NumberSamples
        public new int NumberSamples
        {
            get { return base.NumberSamples; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("NumberSamples", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region RestartMode
        public new bool RestartMode
        {
            get { return base.RestartMode; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("RestartMode", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region AutoStopType
        public new object AutoStopType
        {
            get { return base.AutoStopType; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("AutoStopType", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region MeanValueAccuracy
        public new double MeanValueAccuracy
        {
            get { return base.MeanValueAccuracy; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("MeanValueAccuracy", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region StandardDeviationAccuracy
        public new double StandardDeviationAccuracy
        {
            get { return base.StandardDeviationAccuracy; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("StandardDeviationAccuracy", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region ConvergenceCheckFrequency
        public new int ConvergenceCheckFrequency
        {
            get { return base.ConvergenceCheckFrequency; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("ConvergenceCheckFrequency", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region SampleSetSize
        public new int SampleSetSize
        {
            get { return base.SampleSetSize; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("SampleSetSize", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region Converged
        public new bool Converged
        {
            get { return base.Converged; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("Converged", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region RelevanceThreshold
        public new double RelevanceThreshold
        {
            get { return base.RelevanceThreshold; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("RelevanceThreshold", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region CorrelationFiltering
        public new bool CorrelationFiltering
        {
            get { return base.CorrelationFiltering; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("CorrelationFiltering", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region R2ContributionFiltering
        public new bool R2ContributionFiltering
        {
            get { return base.R2ContributionFiltering; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("R2ContributionFiltering", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region MaximumNumberMajorInputs
        public new int MaximumNumberMajorInputs
        {
            get { return base.MaximumNumberMajorInputs; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("MaximumNumberMajorInputs", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
    }
}
