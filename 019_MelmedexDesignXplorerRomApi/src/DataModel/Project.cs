using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.DesignXplorer.RomApi.DataModel
{
    /// <summary>
    /// A class for a ROM project, that reads only certain data from a ROM project.
    /// </summary>
    public class Project : IDisposable
    {
        #region Fields

        private string _projectPath;
        private readonly IntPtr _projectPtr;
        private Dictionary<string, Field> _fields;
        private Dictionary<string, Parameter> _parameters;
        private bool _disposed;

        #endregion

        /// <summary>
        /// Constructor for the project
        /// </summary>
        /// <param name="romProjectPath">ROM project path inside the ROM study folder</param>
        public Project(string romProjectPath)
        {
            // A null, empty or whitespace path is rejected before any native handle is created, so
            // a bad path leaves nothing to release.
            if (string.IsNullOrWhiteSpace(romProjectPath))
            {
                throw new ArgumentException("Given ROM project path is null or empty.");
            }

            if (!Directory.Exists(romProjectPath))
            {
                throw new DirectoryNotFoundException(string.Format("Directory was not found: {0}",
                    romProjectPath));
            }

            _projectPath = romProjectPath;

            // The handle must be initialised with the path before InitFields and InitParameters
            // run, because both read their counts and ids from it.
            _projectPtr = Wrapper.CreateNewProject();
            Wrapper.InitProject(_projectPtr, _projectPath);

            _fields = new Dictionary<string, Field>();
            _parameters = new Dictionary<string, Parameter>();

            InitFields();
            InitParameters();
        }

        /// <summary>
        /// Gets all the fields inside the given project.
        /// </summary>
        public List<Field> Fields
        {
            // Returns a new list on each call, so changes to that list do not affect the project.
            get { return _fields.Values.ToList(); }
        }

        /// <summary>
        /// Gets all the parameters inside the given project.
        /// </summary>
        public List<Parameter> Parameters
        {
            get { return _parameters.Values.ToList(); }
        }

        #region Public Methods

        /// <summary>
        /// Gets a field from its id.
        /// </summary>
        /// <param name="id">Given field id</param>
        /// <returns>A field object.</returns>
        public Field GetFieldById(string id)
        {
            Field field;
            // Returns null when the id is unknown. A null id throws ArgumentNullException from the
            // dictionary.
            _fields.TryGetValue(id, out field);
            return field;
        }

        /// <summary>
        /// Gets a parameter from its id.
        /// </summary>
        /// <param name="id">Given parameter id</param>
        /// <returns>A parameter object</returns>
        public Parameter GetParameterById(string id)
        {
            Parameter parameter;
            _parameters.TryGetValue(id, out parameter);
            return parameter;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the fields in this project.
        /// </summary>
        private void InitFields()
        {
            //Get the field count from API and create new fields from the given id's.
            var fieldCount = Wrapper.GetProjectFieldsCount(_projectPtr);
            for (var i = 0; i < fieldCount; i++)
            {
                var fieldId = Wrapper.GetProjectFieldId(_projectPtr, i);
                var field = new Field(fieldId, this);

                // The indexer makes a repeated id replace the earlier field instead of throwing,
                // so the dictionary can hold fewer entries than fieldCount.
                _fields[fieldId] = field;
            }
        }

        /// <summary>
        /// Initializes the parameters in this project.
        /// </summary>
        private void InitParameters()
        {
            //Get the parameter count from API and create new parameters from the given id's.
            var parameterCount = Wrapper.GetProjectParametersCount(_projectPtr);
            for (var i = 0; i < parameterCount; i++)
            {
                var parameterId = Wrapper.GetProjectParameterId(_projectPtr, i);
                var parameter = new Parameter(parameterId, this);

                // As with fields, a repeated parameter id replaces the earlier one.
                _parameters[parameterId] = parameter;
            }
        }

        #endregion

        #region Dispose Pattern

        /// <summary>
        /// Dispose method to clear all the file pointers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already done the finalizer's work, so finalization is skipped.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // This guard makes repeated calls no-ops, so the native project is deleted only once.
            if (this._disposed)
            {
                return;
            }

            // Managed members are touched only on the Dispose path. From the finalizer they may
            // already have been collected.
            if (disposing)
            {
                // Free any other managed objects here.
                _projectPath = null;

                //Clear fields
                if (_fields != null)
                {
                    _fields.Clear();
                    _fields = null;
                }

                //Clear parameters
                if (_parameters != null)
                {
                    _parameters.Clear();
                    _parameters = null;
                }
            }

            // The native project is released on both paths, including from the finalizer, because
            // the garbage collector cannot free it.
            Wrapper.DeleteProject(_projectPtr);
            this._disposed = true;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~Project()
        {
            Dispose(false);
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Components use this handle to create their own native handles against this project.
        /// </summary>
        internal IntPtr ProjectPtr
        {
            get { return _projectPtr; }
        }

        #endregion
    }
}
