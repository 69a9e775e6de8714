/*
 * Drives one analysis user object backed by a ROM project. It builds or restores the object's
 * property groups for input parameters, field selection and tools, loads the mesh named in the
 * object's attributes, and evaluates a chosen field. Initialize creates properties from
 * RomProject's parameters and fields, while Resume rebuilds controllers over properties already
 * saved in the groups. Both read RomProject and call the mesh manager, so RomProject and
 * DataModelController must be set first. EvaluateResult feeds each input parameter's converted
 * value into a steady evaluation, records it in history and hands it to the scene graph for
 * display.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomApi.DataModel;
using Melmedex.DesignXplorer.RomViewer.Core.UserObjectControllers;
using Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers;
using Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers.Tools;
using Melmedex.DesignXplorer.RomViewer.History;
using Melmedex.DesignXplorer.RomViewer.Mesh;
using Melmedex.DesignXplorer.RomViewer.Utils;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.UserObjectControllers
{
    /// <summary>
    /// Custom user object class for analysis user object type.
    /// </summary>
    public class AnalysisUserObjectController : CustomUserObjectController, IDisposable
    {
        private DataModelController _dataModelController;
        /// <summary>
        /// Only the mesh's file path is persisted, under the "MeshPath" attribute; the mesh object
        /// itself is rebuilt by LoadMesh.
        /// </summary>
        private MeshDataContainer _mesh;
        private Project _romProject;
        private List<ScalarParameterPropertyController> _parameterPropertyControllers;
        private FieldPropertyController _fieldController;
        private ToolsPropertyController _toolsController;

        /// <summary>
        /// Set once Dispose(bool) has run, so later calls return without touching members that are
        /// already null.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="api"></param>
        /// <param name="userObject"></param>
        public AnalysisUserObjectController(ICustomAppExtAPI api, ICustomUserObject userObject)
            : base(api, userObject)
        {
            _parameterPropertyControllers = new List<ScalarParameterPropertyController>();
        }

        /// <summary>
        /// Gets the property controllers for the input parameters.
        /// </summary>
        public List<ScalarParameterPropertyController> InputParameters
        {
            get { return _parameterPropertyControllers; }
        }

        /// <summary>
        /// Gets the property controller for computed ROM field(s).
        /// </summary>
        public FieldPropertyController FieldPropertyController
        {
            get
            {
                return _fieldController;
            }

            internal set
            {
                _fieldController = value;
            }
        }

        /// <summary>
        /// Gets or sets the data model controller.
        /// </summary>
        public DataModelController DataModelController
        {
            get { return _dataModelController; }
            internal set { _dataModelController = value; }
        }

        /// <summary>
        /// Object containing the ROM that computes the fields from scalar parameter values.
        /// </summary>
        public Project RomProject
        {
            get { return _romProject; }
            internal set { _romProject = value; }
        }

        /// <summary>
        /// String path to the ROM project.
        /// </summary>
        public string RomProjectPath
        {
            // Kept in the user object's attributes rather than a field, so the path stays with the
            // object; the Project itself must be assigned separately through RomProject.
            get { return UserObject.Attributes.GetStringValue("RomProjectPath"); }
            internal set { UserObject.Attributes.SetValue("RomProjectPath", value); }
        }

        /// <summary>
        /// Property controller for the "Tools" property group.
        /// </summary>
        public ToolsPropertyController ToolsController
        {
            get { return _toolsController; }
            internal set { _toolsController = value; }
        }

        private SimPropertyFactory SimPropertyFactory
        {
            get { return ApplicationController.SimPropertyFactory; }
        }

        private SimPropertyGroup ParametersPropertyGroup
        {
            get
            {
                // Returns the existing "InputParameters" group, or creates it on first access, so
                // the first read from AddScalarParameterProperty or Resume adds the group to the
                // user object as a side effect.
                return (UserObject.Properties["InputParameters"] as SimPropertyGroup) ?? SimPropertyFactory.AddPropertyGroupToUserObject("InputParameters", "Input Parameters", UserObject, PropertyDisplayEnum.REQUIRED);
            }
        }

        private SimPropertyGroup FieldsPropertyGroup
        {
            get
            {
                // Same create-if-missing lookup for the "Fields" group, which is displayed with
                // the caption "Results".
                return (UserObject.Properties["Fields"] as SimPropertyGroup) ?? SimPropertyFactory.AddPropertyGroupToUserObject("Fields", "Results", UserObject, PropertyDisplayEnum.REQUIRED);
            }
        }

        /// <summary>
        /// Gets or sets the mesh to use to display result on.
        /// </summary>
        public MeshDataContainer Mesh
        {
            get { return _mesh; }

            internal set
            {
                _mesh = value;

                // Assigning null clears only the field and leaves the previous "MeshPath"
                // attribute in place, so a later LoadMesh would reload that file.
                if (value != null)
                {
                    UserObject.Attributes.SetValue("MeshPath", value.Path);
                }
            }
        }

        /// <summary>
        /// Initializes the user object by setting up properties for the corresponding Rom asset.
        /// </summary>
        internal void Initialize()
        {
            // Adds one float property per ROM parameter, in the order RomProject.Parameters lists
            // them, and InputParameters keeps that same order; existing entries are not checked.
            foreach (var parameter in RomProject.Parameters)
            {
                this.AddScalarParameterProperty(parameter);
            }

            this.AddScalarFieldListProperty(RomProject.Fields);

            AddTools();
            // Loads a mesh only if a "MeshPath" attribute was already set, for example through the
            // Mesh setter or SetMeshFile.
            LoadMesh();
        }

        /// <summary>
        /// Resumes a saved project by loading the tool properties.
        /// </summary>
        internal void Resume()
        {
            // Matches each saved property to a ROM parameter by its Name, which
            // AddScalarParameterProperty set to the parameter's short id; blank names and ids not
            // found in the ROM are skipped, so those properties get no controller and take no part
            // in evaluation.
            foreach (SimProperty property in this.ParametersPropertyGroup.AllDescendants)
            {
                string parameterShortId = property.Name;

                if (string.IsNullOrWhiteSpace(parameterShortId)) continue;

                var parameter = this.RomProject.GetParameterByShortId(parameterShortId);

                if (parameter != null)
                {
                    this.InputParameters.Add(new ScalarParameterPropertyController(this.Api, this, property, parameter));
                    property.OnInit();
                }
            }
            {
                // Expects the Fields group to hold the single "FieldList" property created by
                // AddScalarFieldListProperty, at index 0.
                var property = (SimProperty) this.FieldsPropertyGroup.Properties[0];

                this.FieldPropertyController = new FieldPropertyController(this.Api, this, property, this.RomProject.Fields);
                property.OnInit();
            }

            // The Tools group is looked up directly, not through a create-if-missing accessor; the
            // cast yields null if "Tools" is not a SimPropertyGroup.
            this.ToolsController = new ToolsPropertyController(this.Api, this.UserObject, this.UserObject.Properties["Tools"] as SimPropertyGroup);
            this.ToolsController.Resume();

            LoadMesh();
        }

        /// <summary>
        /// Adds a new scalar parameter property to the user object corresponding to the given ROM parameter.
        /// </summary>
        /// <param name="parameter">Scalar parameter of the ROM.</param>
        internal void AddScalarParameterProperty(Parameter parameter)
        {
            // The property name is the parameter's short id, which lets Resume find the parameter
            // again and which EvaluateResult uses as the key when setting values.
            var simProperty = this.SimPropertyFactory.AddPropertyToSimPropertyGroup(parameter.GetShortId(), parameter.Caption, "float", this.ParametersPropertyGroup);

            this.InputParameters.Add(new ScalarParameterPropertyController(this.Api, this, simProperty, parameter));
            
            // OnInit is called only after the controller for this property exists, the same order
            // Resume uses.
            simProperty.OnInit();
        }

        /// <summary>
        /// Adds a new scalar field list property to the user object corresponding to the given list of ROM scalar fields.
        /// </summary>
        /// <param name="fields">List of scalar fields of the ROM.</param>
        internal void AddScalarFieldListProperty(List<Field> fields)
        {
            // One "select" property with an empty caption covers the whole list of fields.
            var simProperty = this.SimPropertyFactory.AddPropertyToSimPropertyGroup("FieldList", string.Empty, "select", this.FieldsPropertyGroup);

            this.FieldPropertyController = new FieldPropertyController(this.Api, this, simProperty, fields);

            simProperty.OnInit();
        }


        /// <summary>
        /// Adds a tool group to the user object.
        /// </summary>
        internal void AddTools()
        {
            // An existing controller is reused, so a repeat call runs CreateTools again without
            // adding a second "Tools" group.
            if (this.ToolsController == null)
            {
                var group = this.SimPropertyFactory.AddPropertyGroupToUserObject("Tools", "Tools", this.UserObject, PropertyDisplayEnum.REQUIRED);

                this.ToolsController = new ToolsPropertyController(this.Api, this.UserObject, group);
            }

            this.ToolsController.CreateTools();
        }

        /// <summary>
        /// Set mesh path to file.
        /// </summary>
        /// <param name="path"></param>
        internal void SetMeshFile(string path)
        {
            // Only the attribute changes here; unlike the Mesh setter, _mesh keeps its old value
            // until LoadMesh is called.
            UserObject.Attributes.SetValue("MeshPath", path);
        }

        /// <summary>
        /// Load mesh from path to file.
        /// </summary>
        internal void LoadMesh()
        {
            string path = UserObject.Attributes.GetStringValue("MeshPath");

            // With no path, no load is attempted and _mesh keeps its current value.
            if (string.IsNullOrWhiteSpace(path))
                return;

            // Assigns the field directly rather than through the Mesh setter, so the attribute is
            // not rewritten with the same path.
            _mesh = this.DataModelController.MeshManager.LoadMeshFromFile(path);
        }

        /// <summary>
        /// Evaluate ROM-computed field.
        /// </summary>
        internal void EvaluateResult(string fieldId, int fieldComponent = 0)
        {
            Field field = RomProject.GetFieldByShortId(fieldId);

            if (field == null)
                throw new ArgumentException(string.Format("Unable to find field with id \"{0}\".", fieldId));

            // Valid components run from 0 to Dimension - 1; for a field of dimension 3, indices 0,
            // 1 and 2 pass and 3 or -1 throws.
            if (fieldComponent >= field.Dimension || fieldComponent < 0)
                throw new ArgumentOutOfRangeException(string.Format("Given index {0} for field component is out of range.", fieldComponent));
            
            // Mesh is passed as it is and may be null if no mesh path was ever set.
            var fieldEvaluation = new SteadyResultEvaluation(field, Mesh, fieldComponent);

            foreach (var propertyController in this.InputParameters)
            {
                // Each controller in InputParameters supplies its converted value under its short
                // id; a parameter without a controller contributes no value.
                fieldEvaluation.SetParameterValue(propertyController.ParameterShortId, propertyController.ConvertedValue);
            }

            fieldEvaluation.Evaluate();
            {
                var historyEntry = AddEvaluationToHistory(fieldEvaluation);

                this.DisplayNewResult(historyEntry);

                this.DataModelController.HistoryManager.SelectedEntry = historyEntry;

                // Selects the last item in the toolbar history list, which assumes AddEntry
                // appended the new entry at the end; with 4 items, index 3 is selected.
                ApplicationController.MainPanelController.MainToolbarController.HistoryList.SelectedIndex = ApplicationController.MainPanelController.MainToolbarController.HistoryList.Items.Count - 1;
                ApplicationController.MainPanelController.MainToolbarController.RefreshComponent();
            }
        }

        private ResultHistoryEntry AddEvaluationToHistory(SteadyResultEvaluation evaluation)
        {
            var historyEntry = this.DataModelController.HistoryManager.AddEntry(evaluation, true);

            // Notifies the application of a modification once the entry has been added to the
            // history.
            ApplicationController.NotifyModification();

            return historyEntry;
        }

        internal void DisplayNewResult(ResultHistoryEntry historyEntry)
        {
            // A field caption ending in "@Nodes" selects nodal display; any other caption is shown
            // as an elemental result.
            if (historyEntry.Result.EvaluatedField.Caption.EndsWith("@Nodes"))
            {
                ApplicationController.MainPanelController.SceneGraphController.DisplayNodalResult(historyEntry);
            }
            else
            {
                ApplicationController.MainPanelController.SceneGraphController.DisplayElementalResult(historyEntry);
            }

            this.DataModelController.HistoryManager.SelectedEntry = historyEntry;

            ApplicationController.MainPanelController.SceneGraphController.ShowCurrentMesh(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Makes Dispose safe to call more than once: a second call returns here immediately.
            if (_disposed) return;

            // Only the explicit Dispose path releases the ROM project and drops references; the
            // finalizer path just sets the flag.
            if (disposing)
            {
                if (_romProject != null) _romProject.Dispose();
                _romProject = null;
                _dataModelController = null;
                _mesh = null;
                // The list is cleared before being dropped, so any caller still holding the list
                // returned by InputParameters sees it empty.
                _parameterPropertyControllers.Clear();
                _parameterPropertyControllers = null;
                _fieldController = null;
                _toolsController = null;
            }

            _disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization; it
        /// passes false, so no other objects are touched.
        /// </summary>
        ~AnalysisUserObjectController()
        {
            Dispose(false);
        }
    }
}
