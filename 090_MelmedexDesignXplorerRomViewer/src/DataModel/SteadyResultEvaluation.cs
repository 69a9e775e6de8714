/*
 * Holds one steady-state evaluation of a field component for a set of parameter values, backed by
 * a Result, and maps mesh ids onto that result's values. Evaluate runs Result.Evaluate, times it
 * and moves Status from InProgress to Evaluated, or to Failed and rethrows. Summary and
 * ShortDescription are built lazily from the field, the parameters and the elapsed time, then
 * cached. GetValueFor* turns an element, node or corner-node id into an index through the mesh's
 * dictionaries and reads Result.Values. Dispose releases the Result and clears every reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Melmedex.DesignXplorer.RomApi.DataModel;
using Melmedex.DesignXplorer.RomViewer.Interfaces;
using Melmedex.DesignXplorer.RomViewer.DataModel.UserObjectControllers;
using Melmedex.DesignXplorer.RomViewer.Mesh;
using Melmedex.DesignXplorer.RomViewer.Utils;

namespace Melmedex.DesignXplorer.RomViewer.DataModel
{
    public class SteadyResultEvaluation : IEvaluationResult, IDisposable
    {
        private long _elapsedMilliseconds;
        private Result _result;
        private MeshDataContainer _mesh;
        private EvaluationResultStatus _status;

        private bool _disposed;
        private string _summary;
        private string _shortDescription;

        public SteadyResultEvaluation(Field evaluatedField, MeshDataContainer mesh, int evaluatedComponent = 0)
        {
            _result = new Result(string.Empty, evaluatedField, evaluatedComponent);
            _mesh = mesh;
            _status = EvaluationResultStatus.NotEvaluated;
        }

        internal SteadyResultEvaluation(EvaluationDescription description, AnalysisUserObjectController analysis)
        {
            // _result must exist before the loop below, because SetParameterValue looks parameters
            // up through Result.Project.
            Field field = analysis.RomProject.GetFieldByShortId(description.FieldShortId);

            _result = new Result(string.Empty, field, description.FieldComponent);
            _status = EvaluationResultStatus.NotEvaluated;

            foreach (var kvp in description.ParametersValues)
            {
                // Each key goes through short-id resolution, so one unknown key throws
                // ArgumentException and construction fails.
                SetParameterValue(kvp.Key, kvp.Value);
            }

            _mesh = analysis.Mesh;
        }

        public Result Result
        {
            get { return _result; }
        }

        public long ElapsedMilliseconds
        {
            get { return _elapsedMilliseconds; }
        }

        public void Evaluate()
        {
            _status = EvaluationResultStatus.InProgress;

            Stopwatch sw = Stopwatch.StartNew();

            try
            {
                // On success the measured time and the Evaluated status are set only after this
                // call returns.
                Result.Evaluate();
            }
            catch (Exception)
            {
                // The stopwatch is never stopped on failure, so ElapsedMilliseconds keeps its
                // earlier value, 0 if nothing was evaluated before.
                _status = EvaluationResultStatus.Failed;
                throw;
            }

            sw.Stop();

            _elapsedMilliseconds = sw.ElapsedMilliseconds;
            _status = EvaluationResultStatus.Evaluated;
        }

        /// <summary>
        /// Lists only parameters whose key matches a project parameter's Id or short id. Any other key is
        /// left out of the text.
        /// </summary>
        private string GenerateSummary()
        {
            StringBuilder sb = new StringBuilder();

            Field field = Result.EvaluatedField;
            // EvaluatedComponent indexes ComponentCaptions directly, so it must lie within that
            // array.
            sb.AppendFormat("{0} ({1}) for:", field.Caption, field.ComponentCaptions[Result.EvaluatedComponent]);
            sb.AppendLine();

            Project activeProject = Result.Project;
            foreach (var kvp in Result.ParametersValues)
            {
                Parameter parameter = activeProject.Parameters.FirstOrDefault(param => param.Id == kvp.Key || param.GetShortId() == kvp.Key);
                if (parameter != null)
                {
                    sb.AppendFormat("\t- {0} = {1} {2}", parameter.Caption, kvp.Value, parameter.Unit);
                    sb.AppendLine();
                }
            }

            // Shows whatever _elapsedMilliseconds holds when the summary is first built, 0 if this
            // runs before Evaluate.
            sb.AppendFormat("Evaluated in {0} ms", ElapsedMilliseconds);

            return sb.ToString();
        }

        private string GenerateShortDescription()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(EvaluatedField.Caption);

            // Component 0 gets no suffix. For example, caption "T", component 0 and values 3.5 and
            // 2 give "T: 3.5: 2", with the values in dictionary enumeration order.
            if (EvaluatedComponent > 0)
            {
                sb.AppendFormat("_{0}", EvaluatedField.ComponentCaptions[EvaluatedComponent]);
            }

            foreach (var kvp in ParametersValues)
            {
                sb.AppendFormat(": {0}", kvp.Value);
            }

            return sb.ToString();
        }

        public Field EvaluatedField
        {
            get { return Result.EvaluatedField; }
        }

        public int EvaluatedComponent
        {
            get { return Result.EvaluatedComponent; }
        }

        public string ShortDescription
        {
            get
            {
                // After the first build the text is cached and not rebuilt when parameters or
                // timing change.
                if (string.IsNullOrWhiteSpace(_shortDescription))
                {
                    _shortDescription = GenerateShortDescription();
                }
                return _shortDescription;
            }
        }


        public string Summary
        {
            get
            {
                // Same caching as ShortDescription, so a summary read before Evaluate keeps its "0
                // ms" line.
                if (string.IsNullOrWhiteSpace(_summary))
                {
                    _summary = GenerateSummary();
                }
                return _summary;
            }
        }

        public MeshDataContainer Mesh
        {
            get { return _mesh; }
        }

        public string QuantityName
        {
            get { return EvaluatedField.Quantity; }
        }

        public string Unit
        {
            get { return EvaluatedField.Unit; }
        }

        public EvaluationResultStatus Status
        {
            get { return _status; }
        }

        public void SetParameterValue(string id, double value)
        {
            // Accepts a short id only. The value is stored under the parameter's full Id, so an
            // existing entry for that parameter is overwritten.
            Parameter parameter = Result.Project.GetParameterByShortId(id);

            if (parameter == null)
            {
                throw new ArgumentException(string.Format("Unable to find parameter with id \"{0}\".", id));
            }
            Result.ParametersValues[parameter.Id] = value;
        }

        public bool GetParameterValue(string id, out double value)
        {
            // Callers get 0 and false when the id is unknown or the parameter has no stored value.
            value = 0;
            Parameter parameter = Result.Project.GetParameterByShortId(id);

            return parameter != null && Result.ParametersValues.TryGetValue(parameter.Id, out value);
        }

        public Dictionary<string, double> ParametersValues
        {
            get { return Result.ParametersValues; }
        }

        public double GetValueForElement(int elementId)
        {
            int elementIndex;
            // Throws a plain Exception rather than a KeyNotFoundException when the mesh has no
            // such element.
            if (!Mesh.ElementIndexByIds.TryGetValue(elementId, out elementIndex))
            {
                throw new Exception(string.Format("Unable to find index for element id: {0}.", elementId));
            }
            
            // Guards against a mesh index beyond the evaluated values, for example index 10 when
            // only 10 values exist.
            if (elementIndex >= Result.Values.Count)
            {
                throw new IndexOutOfRangeException();
            }

            return Result.Values[elementIndex];
        }

        public double GetValueForNode(int nodeId)
        {
            int nodeIndex;
            // Node and element lookups read the same Result.Values list; only the id-to-index
            // dictionary differs.
            if (!Mesh.NodeIndexByIds.TryGetValue(nodeId, out nodeIndex))
            {
                throw new Exception(string.Format("Unable to find index for node id: {0}.", nodeId));
            }

            if (nodeIndex >= Result.Values.Count)
            {
                throw new IndexOutOfRangeException();
            }

            return Result.Values[nodeIndex];
        }

        public double GetValueForCornerNode(int nodeId)
        {
            int nodeIndex;
            // Uses the corner-node map, whose indexes can differ from NodeIndexByIds for the same
            // node id.
            if (!Mesh.CornerNodeIndexByIds.TryGetValue(nodeId, out nodeIndex))
            {
                throw new Exception(string.Format("Unable to find index for node id: {0}.", nodeId));
            }

            if (nodeIndex >= Result.Values.Count)
            {
                throw new IndexOutOfRangeException();
            }

            return Result.Values[nodeIndex];
        }

        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at once, so _result.Dispose runs at most once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // The finalizer passes false, so managed members are touched only on an explicit
            // Dispose. After that, members that read Result throw NullReferenceException.
            if (disposing)
            {
                if (_result != null)
                {
                    _result.Dispose();
                }

                _result = null;
                _mesh = null;
                _summary = null;
                _shortDescription = null;
            }

            _disposed = true;
        }

        ~SteadyResultEvaluation()
        {
            Dispose(false);
        }
        #endregion
    }
}
