using System;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.RomApi.DataModel
{
    /// <summary>
    /// Class to store the result for 1 set of parameter values.
    /// </summary>
    public class Result : ProjectComponent, IDisposable
    {
        private Dictionary<string, double> _parameterValues;
        private IList<double> _values;

        private Field _evaluatedField;
        /// <summary>
        /// The component is fixed for the life of the result. Each Evaluate uses the same one.
        /// </summary>
        private readonly int _evaluatedComponent;

        private bool _disposed;

        #region Constructor and Dispose Pattern

        /// <summary>
        /// Constructor for a result object which evaluates a field in a project.
        /// </summary>
        /// <param name="id">The unique id</param>
        /// <param name="field">Field to use for evaluation</param>
        /// <param name="component">Component to use for elvaluation(-1 signifies all components)</param>
        public Result(string id, Field field, int component) : base(id, field.Project)
        {
            _evaluatedField = field;
            _evaluatedComponent = component;

            _parameterValues = new Dictionary<string, double>();
            _values = new List<double>();
        }

        /// <summary>
        /// Dispose method to clear all the file pointers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _evaluatedField = null;
                if (_parameterValues != null)
                {
                    _parameterValues.Clear();
                    _parameterValues = null;
                }

                if (_values != null)
                {
                    _values.Clear();
                    _values = null;
                }
            }

            // The native parameter-values handle is released on both paths. The _disposed guard
            // ensures it is freed only once.
            Wrapper.DeleteParameterValues(InternalPtr);
            _disposed = true;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~Result()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Gets the internal set of values in the results
        /// </summary>
        public IList<double> Values
        {
            // This is null after Dispose. Each Evaluate replaces it with a new set of values.
            get { return _values; }
            internal set { _values = value; }
        }

        /// <summary>
        /// Gets the field object, which needs to be evaluted.
        /// </summary>
        public Field EvaluatedField
        {
            get
            {
                return _evaluatedField;
            }
        }

        /// <summary>
        /// Gets the evaluated component.
        /// </summary>
        public int EvaluatedComponent
        {
            get { return _evaluatedComponent; }
        }

        /// <summary>
        /// Gets the parameters and their values which will be used to evaluate the field.
        /// </summary>
        public Dictionary<string, double> ParametersValues
        {
            get
            {
                return _parameterValues;
            }
        }

        #region Internal Overriding Methods

        /// <summary>
        /// Creates the internal pointer from wrapper.
        /// </summary>
        /// <returns>The internal pointer.</returns>
        protected override IntPtr GetInternalPtrFromApi()
        {
            // The parameter-values handle is created against the owning project's native handle.
            return Wrapper.CreateNewParameterValues(Project.ProjectPtr);
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Sets the parameter values from the project.
        /// </summary>
        public void SetParametersValueFromProject()
        {
            foreach (var parameter in Project.Parameters)
            {
                // The project's current values are copied in. Entries with the same id are
                // overwritten, and other entries are kept.
                _parameterValues[parameter.Id] = parameter.Value;
            }
        }

        /// <summary>
        /// Evaluates the results by using the evaluated field and the given parameter values.
        /// </summary>
        public void Evaluate()
        {
            // Every entry is pushed to the native handle before the values are read. An empty
            // dictionary sends nothing.
            foreach (var parameter in ParametersValues)
            {
                Wrapper.SetParameterValue(InternalPtr, parameter.Key, parameter.Value);
            }
            // Only a component above zero selects a single component. Zero or -1 evaluates the
            // whole field.
            Values = new List<double>(_evaluatedComponent > 0
                ? Wrapper.GetFieldComponentValues(_evaluatedField.InternalPtr, InternalPtr, _evaluatedComponent)
                : Wrapper.GetFieldValues(_evaluatedField.InternalPtr, InternalPtr));
        }

        #endregion

    }
}
