/*
 * Presents one material as a tree table in a property view. Top-level rows are its properties;
 * nested rows are qualifiers, variables, tabular data and curve-fit or response-function results;
 * the data columns are value, unit, suppression and parameter. Assigning EntityReference binds the
 * material, works out read-only and suppression access and triggers a view update. GetChildren and
 * the recursive, lazy GetPropertyDataChildren then build the rows, mostly under container read
 * locks, recording the tags of a pending new property or qualifier that AdjustSavedUIState later
 * focuses and clears. Cell edits route by column index through SetCellData, and toolbox drags add
 * properties or custom models.
 */
namespace Melmedex.EngineeringData.Gui.Models
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Commands.Deportment;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.GraphGeneration;
    using Melmedex.EngineeringData.GUI;
    using Melmedex.EngineeringData.GUI.Operations;
    using Melmedex.EngineeringData.Gui.Operations;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities;
    using Melmedex.EngineeringData.Utilities.Locking;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Toolkit.Drawing;
    using static Melmedex.UI.Toolkit.GridView;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Table;
    using Melviren.TabularData;
    using Locale = Melmedex.EngineeringData.Gui.Locale;
    using Util = Melmedex.EngineeringData.Gui.Util;
    using Addin = Melmedex.EngineeringData.Gui.Addin;
    using Color = Melmedex.UI.Toolkit.Drawing.Color;

    [TreeModelEntity("Material", true)]
    public partial class DetailModel : TreeTableModel
    {
        protected const string DetailViewModelName = "Detail view model";

        /// <summary>
        /// Column indexes used by SetCellData. They follow the order in which ColumnLabels,
        /// ColumnImages and ColumnToolTips add their entries: value, unit, the suppression image
        /// column, then the parameter image column.
        /// </summary>
        private const int VALUE_COLUMN = 0;
        private const int UNIT_COLUMN = 1;
        private const int SUPPRESSION_COLUMN = 2;
        private const int PARAMETER_COLUMN = 3;

        protected SelectionTag _tmpEventSelectionTag;

        /// <summary>
        /// Used to update selected cell display text only when needed.
        /// When user clicks around on cells in data view, this reduces controller update call
        /// </summary>
        protected bool _selectedDisplayTextNeedsRefreshed = false;
        protected bool _selectedDisplayTextBeginRefresh = false;

        /// <summary>
        /// Backing value for SelectedCellDisplayText. It starts empty and only changes through that
        /// property's protected setter, which also pushes the text to the chart title.
        /// </summary>
        protected string _selectedCellDisplayText = string.Empty;

        /// <summary>
        /// Reference to the displayed material. The EntityReference setter admits only null or
        /// references whose Type is "Material", and the getter drops the reference once it is no
        /// longer alive.
        /// </summary>
        private Melmedex.Core.DataModel.DataReference _entityRef;

        /// <summary>
        /// Material bound from _entityRef through the project's TryBind. The setter keeps it so it
        /// can tell whether the same reference now wraps a different underlying object; it is null
        /// whenever _entityRef is null.
        /// </summary>
        private IMaterial _material;

        // Store string key with value of cell display text
        protected Dictionary<MaterialPropertyKey, string> _cellDisplayTextCache = new Dictionary<MaterialPropertyKey, string>();

        /// <summary>
        /// Backing field for View. The EntityReference setter attaches this model to it as its
        /// TableModel, and SelectedCellDisplayText, CreateCurveFitCells and GetPropertyDataChildren
        /// read it directly, so those paths need a view to be set first.
        /// </summary>
        protected PropertyView _view;

        /// <summary>
        /// Indicate whether current selected cell is read only
        /// </summary>
        private bool _isReadOnly = true;

        /// <summary>
        /// Starts at -1, which lies below any valid row index.
        /// </summary>
        protected int _propertiesRowStartIndex = -1;

        protected bool _propTableBeingUpdated = true;

        /// <summary>
        /// Focused cell remembered per material reference, so switching back to a material can
        /// restore its focus. AdjustSavedUIState reads this map and seeds Point(1, 0) for a
        /// material that has properties but no entry yet.
        /// </summary>
        private Dictionary<Melmedex.Core.DataModel.DataReference, Point> _selectedCell = new Dictionary<Melmedex.Core.DataModel.DataReference, Point>();

        /// <summary>
        /// Data of a newly added qualifier that should receive focus. Together with _newQualifier
        /// and _newQualifierTag, MakeQualifierSelected matches it while rows are built, and
        /// AdjustSavedUIState resets all three once the focus has been set.
        /// </summary>
        private IVariableTable _newQualifierPropData;

        private string _newQualifier = string.Empty;
        /// <summary>
        /// Tag of the first row that matched the pending qualifier. It stays null until a match is
        /// found; once set, further matches are ignored.
        /// </summary>
        private object _newQualifierTag = null;
        private string _newProperty = string.Empty;
        /// <summary>
        /// Tag of the first top-level row whose display text equals NewProperty. AdjustSavedUIState
        /// consumes it and resets it to null.
        /// </summary>
        private object _newPropertyTag = null;

        /// <summary>
        /// Names of three material properties held as an exclusion list; each model instance gets
        /// its own mutable copy.
        /// </summary>
        private List<string> _matPropExclutions = new List<string>() { "Gasket Model", "Shear Data - Viscoelastic", "Bulk Data - Viscoelastic" };

        public DetailModel()
            : base()
        {
        }

        /// <summary>
        /// Looks up the model attached as custom data to a workspace. A null workspace falls back
        /// to the static lookup on the current workspace.
        /// </summary>
        internal static DetailModel Instance(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<DetailModel>(null);
            }
            return workspace.GetCustomData<DetailModel>(null);
        }

        /// <summary>
        /// Attaches the model as custom data of the workspace so that Instance can find it later.
        /// Unlike Instance, this method dereferences workspace directly, so it must not be null.
        /// </summary>
        internal static void SetInstance(Workspace workspace, DetailModel model)
        {
            workspace.AttachCustomData<DetailModel>(model);
        }

        public Melmedex.Core.DataModel.DataReference EntityReference
        {
            get
            {
                // A reference whose entity is gone is cleared through the setter, not just the
                // field. That makes suppression access and _isReadOnly read-only, drops _material
                // and, when the view shows this model, triggers an update. Reading the property
                // can therefore change state.
                if (_entityRef != null && !_entityRef.IsAlive)
                {
                    this.EntityReference = null;
                }
                return _entityRef;
            }
            set
            {
                // Exit if the view model only handles materials, and the new value is not a material.
                if ((value != null) && (value.Type != "Material"))
                {
                    // Anything that is not a material is ignored outright: read-only state, view
                    // binding and the current material all stay as they were.
                    return;
                }

                // Find suppression status
                if (value != null)
                {
                    // True when the material sits in the project's engineering data container
                    // while the edit operation reports IsViewingSlaveEDCell. It feeds both the
                    // suppression access and _isReadOnly below.
                    bool isCurrentContainerLibrary = Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(CurrentContext.AsQueryContext, value.Container) && Operations.EditEngineeringData.IsViewingSlaveEDCell;
                    // The conditional operator binds after ||, so this reads (suppressed ||
                    // isCurrentContainerLibrary) ? ReadOnly : ReadWrite. The suppression test
                    // passes true as its third argument, while _isReadOnly uses the separate
                    // IsEntitySuppressedForEditing test, so the two flags can differ.
                    _specSuppression.Access = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressed(CurrentContext.AsQueryContext, value, true) || isCurrentContainerLibrary ? SpecAccess.ReadOnly : SpecAccess.ReadWrite;
                    // _isReadOnly is what IsReadOnly reports, and it blocks drag-and-drop in
                    // OnDragEnter and OnDragDrop. Any one of the three conditions makes the
                    // material read-only.
                    _isReadOnly = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, value)
                                  // for library editing
                                  || !Util.IsEDContainerEditable(CurrentContext.AsQueryContext, value.Container)
                                  // while in a project, if you have EngineeringData cells of that project selected for read-only viewing, disable editing
                                  || isCurrentContainerLibrary;
                }
                else
                {
                    // With no material, both the suppression column and the model as a whole are
                    // read-only.
                    _specSuppression.Access = SpecAccess.ReadOnly;
                    _isReadOnly = true;
                }

                // The model takes over the view before the change check, so the early returns
                // below still leave this model attached as the view's table model.
                if ((View != null) && !Object.ReferenceEquals(View.TableModel, this))
                {
                    View.TableModel = this;
                }

                // See if a refresh is needed.  The EntityReference could both be non-null but point to different entities,
                // or the reference could have stayed the same, but since Material is a wrapper the underlying object could have changed.
                if (_entityRef == value)
                {
                    // The reference is the same as before. Null twice means there is nothing to
                    // show, so the method stops here without refreshing.
                    if (value == null)
                    {
                        return;
                    }
                    // The reference is unchanged, but binding it again may yield a different
                    // material object, and only an identical object lets the refresh be skipped.
                    // Example: if the material is replaced under the same reference, TryBind
                    // returns a new object, ReferenceEquals is false, and the code falls through
                    // to rebind and update.
                    IMaterial boundMaterial = CurrentContext.AsQueryContext.Project.TryBind<IMaterial>(value);
                    if (Object.ReferenceEquals(_material, boundMaterial))
                    {
                        return;
                    }
                }

                _entityRef = value;
                // The material is bound once here and cached in _material. Label, GetChildren,
                // OnDragEnter and AdjustSavedUIState read that cached value directly.
                if (_entityRef != null)
                {
                    _material = CurrentContext.AsQueryContext.Project.TryBind<IMaterial>(value);
                }
                else
                {
                    _material = null;
                }
                if ((View != null) && Object.ReferenceEquals(View.TableModel, this))
                {
                    // Refreshes only when a view is present and currently shows this model.
                    TriggerUpdate();
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the graph title for the selected cell display text
        /// </summary>
        /// <value>
        /// Selected cell display text
        /// </value>
        public string SelectedCellDisplayText
        {
            get { return _selectedCellDisplayText; }
            protected set
            {
                    // The new text is appended to the chart title of the graphing controller for
                    // View's workspace, and the chart is redrawn before the field is stored.
                    // View.Workspace is read without a check, so View must be set. A null
                    // controller skips the chart, but the value is still stored.
                    GraphingController cntrl = Addin.GraphingController(View.Workspace);
                    if (cntrl != null)
                    {
                        cntrl.ChartAppendTitle = value;
                        cntrl.RefreshChartView();
                    }
                _selectedCellDisplayText = value;
            }
        }

        internal PropertyView View
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// Reflects the last EntityReference assignment. It starts true, so a model without a
        /// material refuses drops.
        /// </summary>
        protected bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        public override List<string> ColumnLabels
        {
            get
            {
                // With a material, the four-column layout is offered only when the container's
                // type string is the engineering data container type. Every other container, and a
                // model with no material, gets the two-column value and unit layout. Both lists
                // are created once and then reused, while the container check runs on every read.
                if (_entityRef != null)
                {
                    // Get the material from the library
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, _entityRef.Container))
                    {
                        // only add the following columns if editing mat editable materials
                        if (CurrentContext.AsQueryContext.Project.GetContainerType(_entityRef.Container) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                        {
                            // Returning inside the using block disposes the read lock before the
                            // caller sees the list.
                            if (_columns == null)
                            {
                                _columns = new List<string>();
                                _columns.Add(Locale.Value);
                                _columns.Add(Locale.Unit);
                                // The image columns carry no text label. ColumnImages supplies
                                // their icons at the same positions, indexes 2 and 3, which match
                                // SUPPRESSION_COLUMN and PARAMETER_COLUMN.
                                _columns.Add(null); // Add column with image Suppress16x16  resource
                                _columns.Add(null); // Add column with image Parameter16x16 resource
                            }
                            return _columns;
                        }
                    }
                }

                // else create column labels for arraystores
                if (_libColumns == null)
                {
                    _libColumns = new List<string>();
                    _libColumns.Add(Locale.Value);
                    _libColumns.Add(Locale.Unit);
                }
                return _libColumns;
            }
        }

        public override List<Image> ColumnImages
        {
            get
            {
                // Always four entries once built: null for the two text columns and icons from
                // Addin.Images for the other two. The count does not depend on whether
                // ColumnLabels currently reports two or four columns.
                if (_colImages == null)
                {
                    _colImages = new List<Image>();
                    _colImages.Add(null);
                    _colImages.Add(null);
                    _colImages.Add(Addin.Images["Suppress16x16"]);
                    _colImages.Add(Addin.Images["Parameter16x16"]);
                }
                return _colImages;
            }
        }

        public override List<string> ColumnToolTips
        {
            get
            {
                // Tooltips follow the same four-position order as the labels, so the image columns
                // still get text here.
                if (_tooltips == null)
                {
                    _tooltips = new List<string>();
                    _tooltips.Add(Locale.Value);
                    _tooltips.Add(Locale.Unit);
                    _tooltips.Add(Locale.SuppressionColumn);
                    _tooltips.Add(Locale.ParameterColumn);
                }
                return _tooltips;
            }
        }

        public override TableCellInfo TreeColumnTitle
        {
            get
            {
                // Created on first read and reused afterwards; the header text is the localized
                // property column title.
                if (_treeColumnHeader == null)
                {
                    _treeColumnHeader = new TableCellInfo(Locale.PropertyColumnHeader, true);
                }
                return _treeColumnHeader;
            }
        }



        public override string Label
        {
            get
            {
                // This goes through the property getter, so a dead reference is cleared first and
                // the label falls back to base.Label. Example: with base label "Properties" and a
                // material displayed as "Steel", the result is "Properties Steel".
                if (EntityReference != null)
                {
                    return base.Label + " " + _material.DisplayName;
                }
                else
                {
                    return base.Label;
                }
            }
            set
            {
                base.Label = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets the children list of the material.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>The list.</returns>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // This is an iterator, so nothing runs until the view enumerates it. With no material,
            // the sequence is empty and no lock is taken.
            if (_entityRef == null)
            {
                yield break;
            }
            // Get the material from the library
            using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, _entityRef.Container))
            {
                // The field-variables row is considered only for the root call. The loop stops at
                // the first property that itself has field variables; otherwise it counts
                // properties. The row is added when exactly one property was counted. Example: A
                // (no field variables) then B (has some) gives count 1 and a row, while A and C
                // (both without) give count 2 and no row.
                if (parent == null && _entityRef != null)
                {
                    // Add Material Field Variable node first
                    string fieldvar = Locale.LocalizeString("&Field Variable");
                    int count = 0;
                    foreach (IMaterialProperty prop in _material.MaterialProperties)
                    {
                        if (prop.GetFieldVariables().Count > 0)
                        {
                            fieldvar += Locale.LocalizeString(" &for multiple objects&");
                            break;
                        }
                        else
                        {
                            IMaterialPropertyData propData = prop.ActiveMaterialPropertyData;
                            List<IVariable> fieldVariables = propData.GetFieldVariables();
                            count++;
                            if (fieldVariables.Count > 0)
                            {
                                fieldvar += Locale.LocalizeString(GetMaterialPropName(prop, propData));
                            }
                        }
                    }
                    if (count == 1)
                    {
                        yield return CreateFieldVariablesProperty();
                    }
                }
                // get toplevel tags.
                foreach (IMaterialProperty prop in _material.MaterialProperties)
                {
                    //The FullDisplayName currently only works for database materials.         
                    IEnumerable<TreeNodeInfo> infos = GetPropertyDataChildren(CurrentContext.AsQueryContext, new SelectionTag(CurrentContext.AsCommandContext, _entityRef, prop.DataReference, (IQualifierColl)null, SelectionTag.ESelectionType.NotApplicable)).ToArray<TreeNodeInfo>();
                    // infos was materialized with ToArray, which runs GetPropertyDataChildren in
                    // full once for this property. The same children are built again, lazily, for
                    // info.Children below.
                    IMaterialPropertyData propData = prop.ActiveMaterialPropertyData;

                    // HACK: 2008 R2 Backward Compat: If only TableData or Correlation exist on data type (not Input or Output)
                    // then set the definition method to Tabular.
                    if (infos.Count() == 1)
                    {
                        // Applies when a property has exactly one child row and that row is a
                        // plain node (no table cell name, curve number -1) labelled with the
                        // localized TableData or Correlation text. In that case the property
                        // data's definition method is set to Tabular, which writes to the material
                        // data while rows are being built.
                        TreeNodeInfo node = infos.First();
                        if ((node.Tag is SelectionTag) && string.IsNullOrEmpty((node.Tag as SelectionTag).TableCellName) && ((node as TreeNodeInfo).Tag as SelectionTag).CurveNumber == -1)
                        {
                            if ((node.DisplayText == Locale.LocalizeString("TableData")) || (node.DisplayText == Locale.LocalizeString("Correlation")))
                            {
                                propData.SetDefinitionMethodByName("Tabular");
                            }
                        }
                    }
                    // Display name built by GetDisplayText; it is also the text compared with
                    // NewProperty.
                    string propertyName = GetDisplayText(prop, propData);
                    // The suppression status string is passed to the row as its fourth constructor
                    // argument.
                    string suppressed = Util.DetermineEntitySuppressionStatus(CurrentContext.AsQueryContext, CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(propData.DataReference), propertyName);
                    TreeNodeInfo info = new TreeNodeInfo(null, new SelectionTag(CurrentContext.AsCommandContext, _entityRef, prop.DataReference, (IQualifierColl)null, SelectionTag.ESelectionType.NotApplicable), "Property", suppressed);
                    info.BackColor = TableView.ReadWriteCellColor;
                    info.DisplayText = propertyName;
                    SelectionTag tag = info.Tag as SelectionTag;
                    info.Cells = CreateAppendixCells(info, CurrentContext.AsQueryContext, tag);
                    // Records this row's tag if its text matches the pending NewProperty, so
                    // AdjustSavedUIState can focus it afterwards.
                    MakeNewPropertySelected(info.DisplayText, info.Tag);
                    // Children stay lazy and are built only when the view enumerates them; they
                    // use the same tag as the row's appendix cells.
                    info.Children = GetPropertyDataChildren(CurrentContext.AsQueryContext, tag as SelectionTag);
                    yield return info;
                }
            }
        }

        private TreeNodeInfo CreateFieldVariablesProperty()
        {
            // Field variable defines the Tag and the Spec
            SelectionTag tag = new SelectionTag(CurrentContext.AsCommandContext, null, null, null, SelectionTag.ESelectionType.FieldVariables)
            {
                DefinitionIndex = -1
            };
            // The synthetic Material Field Variables row has a tag that references no entity or
            // property and has DefinitionIndex -1. The row is read-only and takes part in
            // NewProperty matching like a real property row.
            TreeNodeInfo fieldVarProperty = new TreeNodeInfo(new DataReferenceSpec(), tag, "MaterialPropertyData24x16", string.Empty);
            fieldVarProperty.DisplayText = Locale.LocalizeString("Material Field Variables");
            fieldVarProperty.ReadOnly = true;
            fieldVarProperty.BackColor = TableView.ReadWriteCellColor;
            fieldVarProperty.Cells = CreateAppendixCells(fieldVarProperty, CurrentContext.AsQueryContext, tag);
            MakeNewPropertySelected(fieldVarProperty.DisplayText, fieldVarProperty.Tag);
            return fieldVarProperty;
        }

        /// <summary>
        /// Set the property data variable cell Read only 
        /// </summary>
        private void SetCellReadOnly(IMaterialPropertyData propData, string variableName, TreeNodeInfo child, TreeNodeInfo deriveChild, bool ReadOnly)
        {
            // set cell read only
            if (ReadOnly)
            {
                // ReadOnly true greys every cell of child and sets each cell spec to read-only;
                // deriveChild is left untouched in this case.
                foreach (TableCellInfo cell in child.Cells)
                {
                    cell.BackColor = TableView.ReadOnlyCellColor;
                    cell.Spec.Access = SpecAccess.ReadOnly;
                }
            }
            else
            {
                // Otherwise only the derived row can change: it is greyed when the variable of
                // that type name is parameterized. A missing variable or a null deriveChild leaves
                // everything as it is.
                IDataVariable var = propData.GetVariableByType(variableName);
                if (var == null)
                {
                    return;
                }

                bool parameterized = Util.IsParameterized(CurrentContext.AsQueryContext, var);

                if (parameterized && deriveChild != null)
                {
                    foreach (TableCellInfo cell in deriveChild.Cells)
                    {
                        cell.BackColor = TableView.ReadOnlyCellColor;
                        cell.Spec.Access = SpecAccess.ReadOnly;
                    }
                }

            }
        }

        /// <summary>
        /// Load Isotropic Elasticity Derive From Map, since we only need to make all child cells readonly for Bulk Modulus and Shear Modulus
        /// </summary>
        private Dictionary<string, bool> LoadIsoElasticRewOnlyMap(SelectionTag selectionTag, string propertyName, string behavior)
        {
            // All four moduli start editable, and true later means the row becomes read-only. The
            // map is keyed by row display text. The indexer writes below use localized keys, which
            // add new entries when a localized name differs from these literals.
            Dictionary<string, bool> IsoElasticReadMap = new Dictionary<string, bool>();
            IsoElasticReadMap.Add("Young's Modulus", false);
            IsoElasticReadMap.Add("Poisson's Ratio", false);
            IsoElasticReadMap.Add("Bulk Modulus", false);
            IsoElasticReadMap.Add("Shear Modulus", false);

            // Only isotropic elasticity has derived moduli here; any other property or behavior
            // returns the all-editable map.
            if (propertyName != "Elasticity" || behavior != "Isotropic")
            {
                return IsoElasticReadMap;
            }

            // Scans the rows GetPropertyDataChildren builds for the same tag and acts on the
            // Derive from row. The active option itself is read from the property data, not from
            // the row.
            foreach (TreeNodeInfo child in this.GetPropertyDataChildren(CurrentContext.AsQueryContext, selectionTag))
            {
                if (child.DisplayText == Locale.LocalizeString("Derive from"))
                {
                    IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
                    // The chosen pair stays editable, and the other two are marked read-only
                    // because they are derived from it. Example: "Bulk Modulus and Shear Modulus"
                    // sets Young's Modulus and Poisson's Ratio to true. An option not listed
                    // leaves all four false.
                    switch (propData.GetQualifierActiveOptionByName("Derive from"))
                    {
                        case "Young's Modulus and Poisson's Ratio":
                            IsoElasticReadMap[Locale.LocalizeString("Bulk Modulus")] = true;
                            IsoElasticReadMap[Locale.LocalizeString("Shear Modulus")] = true;
                            break;
                        case "Bulk Modulus and Shear Modulus":
                            IsoElasticReadMap[Locale.LocalizeString("Young's Modulus")] = true;
                            IsoElasticReadMap[Locale.LocalizeString("Poisson's Ratio")] = true;
                            break;
                        case "Bulk Modulus and Young's Modulus":
                            IsoElasticReadMap[Locale.LocalizeString("Shear Modulus")] = true;
                            IsoElasticReadMap[Locale.LocalizeString("Poisson's Ratio")] = true;
                            break;
                        case "Bulk Modulus and Poisson's Ratio":
                            IsoElasticReadMap[Locale.LocalizeString("Shear Modulus")] = true;
                            IsoElasticReadMap[Locale.LocalizeString("Young's Modulus")] = true;
                            break;
                        case "Shear Modulus and Young's Modulus":
                            IsoElasticReadMap[Locale.LocalizeString("Bulk Modulus")] = true;
                            IsoElasticReadMap[Locale.LocalizeString("Poisson's Ratio")] = true;
                            break;
                        case "Shear Modulus and Poisson's Ratio":
                            IsoElasticReadMap[Locale.LocalizeString("Bulk Modulus")] = true;
                            IsoElasticReadMap[Locale.LocalizeString("Young's Modulus")] = true;
                            break;
                    }
                }

            }

            return IsoElasticReadMap;
        }

        /// <summary>
        /// Load Bilinear S-N Curve Derive From Map, since we only need to make 
        /// (1)First Fatigue Strength Coefficient and Second Fatigue Strength Coefficient read-only when "Derive From  Transition Point"
        /// (2)Number of Cycles at Transition Point and Stress Amplitude at Transition Point read-only when "Derive From Coefficients and Exponents"
        /// different Derive From options lead to different ReadOnly scenario
        /// </summary>
        private Dictionary<string, bool> LoadBilinearReadOnlyMap(SelectionTag selectionTag, string propertyName, string defMethod)
        {
            // All six S-N parameters start editable; as with the elasticity map, true means the
            // row becomes read-only.
            Dictionary<string, bool> BilinearSNCurvemap = new Dictionary<string, bool>();
            BilinearSNCurvemap.Add("First Fatigue Strength Coefficient, A", false);
            BilinearSNCurvemap.Add("First Fatigue Strength Exponent, m", false);
            BilinearSNCurvemap.Add("Second Fatigue Strength Coefficient, C", false);
            BilinearSNCurvemap.Add("Second Fatigue Strength Exponent, r", false);
            BilinearSNCurvemap.Add("Number of Cycles at Transition Point, Nq", false);
            BilinearSNCurvemap.Add("Stress Amplitude at Transition Point, Sq", false);


            // The early return needs both tests to differ. A property named S-N Curve with another
            // method, or a Bilinear method on another property, still goes on to the scan.
            if (propertyName != "S-N Curve" && defMethod != "Bilinear")
            {
                return BilinearSNCurvemap;
            }

            foreach (TreeNodeInfo child in this.GetPropertyDataChildren(CurrentContext.AsQueryContext, selectionTag))
            {
                if (child.DisplayText == Locale.LocalizeString("Derive from"))
                {
                    IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
                    // Example: "Transition Point" marks coefficients A and C read-only while the
                    // exponents and transition values stay editable; "Coefficients and Exponents"
                    // marks Nq and Sq read-only. Other options change nothing.
                    switch (propData.GetQualifierActiveOptionByName("Derive from"))
                    {
                        case "Coefficients and Exponents":
                            BilinearSNCurvemap[Locale.LocalizeString("Number of Cycles at Transition Point, Nq")] = true;
                            BilinearSNCurvemap[Locale.LocalizeString("Stress Amplitude at Transition Point, Sq")] = true;
                            break;
                        case "Transition Point":
                            BilinearSNCurvemap[Locale.LocalizeString("First Fatigue Strength Coefficient, A")] = true;
                            BilinearSNCurvemap[Locale.LocalizeString("Second Fatigue Strength Coefficient, C")] = true;
                            break;
                    }
                }
            }

            return BilinearSNCurvemap;
        }

        private string CZMDebondingMode(SelectionTag selectionTag, string propertyName)
        {
            // Only the two debonding property names carry an interface mode; any other name gives
            // null. GetPropertyDataChildren passes the result as the fourth argument of a
            // definition-method row.
            if (propertyName != "Separation-Distance based Debonding" && propertyName != "Fracture-Energies based Debonding")
            {
                return null;
            }

            IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
            return propData.GetQualifierActiveOptionByName("Debonding Interface Mode");
        }

        private string GetDisplayText(IMaterialProperty prop, IMaterialPropertyData propData)
        {
            // Despite its name, this local holds the display name. The steps run in order, and
            // each may replace or wrap the text before it: base name, symbol-based name, UserMat
            // mark, then feature-level mark.
            string suppressed;
            // use display name instead of type name if possible
            if (Melmedex.EngineeringData.Core.Preference.Instance.UseDefinitionMethodInName)
            {
                // With the preference on, the name is built from type, definition method and
                // affix, plus behavior when present. Otherwise the localized type name of the data
                // is used.
                suppressed = propData.Behavior == null
                        ? Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(prop.TypeName, propData.DefinitionMethod, propData.DefinitionAffix, null, "prefix", false)
                        : Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(prop.TypeName, propData.DefinitionMethod, propData.DefinitionAffix, propData.Behavior, "prefix", false);
            }
            else
            {
                suppressed = Locale.GetTypeName(propData.Name);
            }

            // A non-empty symbol replaces whatever name was chosen above. The symbol is passed
            // where the definition method went, with true as the last flag.
            if (propData.Symbol() != string.Empty)
            {
                suppressed = propData.Behavior == null
                        ? Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(prop.TypeName, propData.Symbol(), propData.DefinitionAffix, null, "prefix", true)
                        : Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(prop.TypeName, propData.Symbol(), propData.DefinitionAffix, propData.Behavior, "prefix", true);
            }

            if (Melmedex.EngineeringData.Commands.Util.PropertyDataHasQualifier(propData, "UserMat"))
            {
                suppressed = Locale.MarkAsUserMat(suppressed);
            }

            // Development and Experimental levels wrap the name with their markers, after any
            // UserMat mark; other levels leave it as is.
            switch (FeatureHelper.FeatureLevel(propData))
            {
                case Melmedex.Utilities.FeatureLevel.Development:
                    suppressed = Locale.MarkAsDevelopment(suppressed);
                    break;
                case Melmedex.Utilities.FeatureLevel.Experimental:
                    suppressed = Locale.MarkAsBeta(suppressed);
                    break;
            }

            return suppressed;
        }

        private bool IsHiddenQualifier(string qualifierName)
        {
            // Matches fixed names exactly and case-sensitively, plus any name ending in "Option"
            // or containing "Field Variable". EndsWith(string) compares with the current culture,
            // while == and Contains are ordinal. A null name fails every == test and then throws
            // at EndsWith.
            return qualifierName == "Table" ||
                   qualifierName == "Definition" ||
                   qualifierName == "Behavior" ||
                   qualifierName == "Behavior" ||
                   qualifierName == "BETA" ||
                   qualifierName == "Data Set" ||
                   qualifierName == "Display" ||
                    (qualifierName == "Data Set Information") ||
                   qualifierName == "source" ||
                   qualifierName.EndsWith("Option") ||
                   qualifierName == "UserMat" ||
                   qualifierName == "UserMat Constant" ||
                   qualifierName == "Default Data" ||
                   qualifierName == "Lower Limit" ||
                   qualifierName == "Upper Limit" ||
                   qualifierName == "Field Units" ||
                   qualifierName.Contains("Field Variable");
        }

        protected IEnumerable<TreeNodeInfo> GetPropertyDataChildren(IQueryContext context, SelectionTag selectedItemTag)
        {
            // A null tag is tested as NormalSelection. The selection type is converted to an int
            // and reinterpreted as ECheck so its flag bits can be tested; without the Extended bit
            // the sequence is empty and no property data is bound.
            Enum check = selectedItemTag != null ? selectedItemTag.CheckForExtendedSelection : SelectionTag.ESelectionType.NormalSelection;
            ECheck cast = (ECheck)Convert.ToInt32(check);
            if ((cast & ECheck.Extended) == ECheck.NormalSelection)
            {
                yield break;
            }

            // From here on selectedItemTag is non-null, and its property data reference must bind,
            // because propData is dereferenced without a check.
            IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectedItemTag.PropertyDataDataReference);

            //Build map for Isotropic Elasticity "Derive From" special case
            Dictionary<string, bool> IsotropicElasticityReadWriteMap = LoadIsoElasticRewOnlyMap(selectedItemTag, propData.Name, propData.Behavior);
            // Both read-only maps are built once per call and applied by row text to the
            // dispatched cells below. Properties they do not concern get all-false maps.
            Dictionary<string, bool> BilinearSNCurveReadWriteMap = LoadBilinearReadOnlyMap(selectedItemTag, propData.Name, propData.DefinitionMethod);

            // This what makes the top-level properties show up above things like inputs/outputs.
            TreeNodeInfo definitionMethodHolder = GetDefinitionMethodNode(context, context.Project.TryBind<IMaterialProperty>(selectedItemTag.PropertyDataReference));

            // loop through data children
            foreach (IMaterialPropertyData data in propData.GetSupportingPropertyData())
            {
                // Rows are named by the data's label, or by its name when the label is null. This
                // text is also the key into both read-only maps.
                string str = data.Label;
                if (str == null)
                {
                    str = data.Name;
                }

                // |Name|DefaultValue|Unit|
                // If not hidden, create a TreeNodeInfo for this piece of data in the table.
                if (data.DefinitionMethod != "Correlation")
                {
                    // Correlation data produces no row at all; every other kind of supporting data
                    // goes through the branches below.
                    try
                    {
                        SelectionTag selectionTag = selectedItemTag.DeepClone(data.DataReference, (IQualifierColl)null, SelectionTag.ESelectionType.DefinitionMethod);
                        IDataVariable variable = data.DefaultVariable;


                        // This branch needs the RevealIndividualTableData preference, a default
                        // variable and a variable type other than TableVariable; the else-if chain
                        // below handles the remaining cases.
                        if ((Melmedex.EngineeringData.Core.Preference.Instance.RevealIndividualTableData && variable != null) && variable.TypeName != "TableVariable")
                        {

                            // If Table Data contains unit,Table definition method should indicate in table view
                            if (variable.Context != null && variable.Context.Units.Count > 0 && data.DefinitionMethod == "Tabular")
                            {
                                // Renames the data itself, not just the row: tabular data whose
                                // variable carries units is shown under the name "Table" from then
                                // on.
                                data.Name = "Table";
                            }

                            foreach (IClause clause in data.Clauses)
                            {
                                foreach (IQualifierEntry entry in clause.Entries)
                                {
                                    // MWF-1583: We are probably here because the carbon value is correctly owned by an expression-based IMaterialPropertyData
                                    // (Density Description), but the "Derive From" is a required IQualifierData owned by the post-material-creation curve fit.
                                    // switching the ownership of "Derive From" would easily fix this MWF-1583 problem, but it would introduce a regression with MWF-1581.
                                    // the reason is that during XML data injection, some qualifiers do not have values.  The "Derive from" qualifier does have one.
                                    // MWF-1583 would be unveiled by the fact that the "Derive from" qualifier doesn't have a value during the first line of code below.
                                    // Switching the ownership directly to the expression-based IMaterialPropertyData would not have this problem, since the value
                                    // is injected directly into the expression-based IMaterialPropertyData.
                                    if (Util.IsOwnedQualifier(entry.Qualifier, data) && (String.Equals(entry.Qualifier.Name, "Derive from", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        // Check if current qualifier can be visible
                                        TreeNodeInfo contextNode = null;
                                        // Only an owned qualifier named Derive from (compared
                                        // ignoring case) that has a value gets a row here. The
                                        // else-if below is reached only when the name differs from
                                        // "Derive from" in letter case; it then hides the
                                        // qualifier if its value equals its default option index
                                        // written as text.
                                        if (entry.Value() != null)
                                        {
                                            if (Util.ExtractQualifiersVisibilityFlags(propData))
                                            {
                                                entry.Qualifier.IsVisible = true;
                                            }
                                            else if (entry.Qualifier.Name != "Derive from")
                                            {
                                                if (entry.Value() != null && entry.Value().ToString() == entry.Qualifier.DefaultValueIndex.ToString(CultureInfo.InvariantCulture))
                                                {
                                                    entry.Qualifier.IsVisible = false;
                                                }
                                            }
                                            // A tooltip appears only for short option lists.
                                            // Example: with 4 options the tooltip is the value
                                            // text; with 5 or more it stays empty.
                                            string valueText = entry.Value() == null ? string.Empty : entry.Value().ToString();
                                            string toolTip = string.Empty;
                                            if (entry.Qualifier.Options.Count < 5)
                                            {
                                                toolTip = valueText;
                                            }
                                            // Curve variables get a read-only row with curve-fit
                                            // cells and lazy children. A Curve Fit Results row is
                                            // appended only when the property data's fit status is
                                            // Fitted.
                                            if (variable.TypeName == "CurveVariable")
                                            {
                                                contextNode = new TreeNodeInfo(null, selectionTag.Clone(QualifierTypeDefinitionMethodHelper.GetActiveTableName(entry.Qualifier, data), SelectionTag.ESelectionType.DefinitionMethod), "Property", str, toolTip);
                                                contextNode.Cells = CreateAppendixCellsForCurveFitDependent(contextNode, context, contextNode.Tag);
                                                contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);

                                                // Create "Curve Fit Result" and "Residuals" nodes
                                                if ((selectionTag.PropertyDataDataReference != null) &&
                                                    (CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference).FitStatus == FitStatus.Fitted))
                                                {
                                                    // Create "Results" registry nodes
                                                    TreeNodeInfo resultsNode = new TreeNodeInfo(new DataReferenceSpec(), selectionTag, "MaterialPropertyData24x16", string.Empty);
                                                    resultsNode.DisplayText = Locale.FittedDataRegistryResults;
                                                    resultsNode.ReadOnly = true;
                                                    resultsNode.BackColor = TableView.ReadOnlyCellColor;
                                                    resultsNode.Cells = CreateAppendixCellsForCurveFitDependent(resultsNode, CurrentContext.AsQueryContext, selectionTag);
                                                    resultsNode.Children = GetCurveFitChildren(CurrentContext.AsQueryContext, resultsNode.Tag as SelectionTag);
                                                    // Appends to any existing lazy children rather than
                                                    // replacing them; with no children, the results row
                                                    // becomes the only child.
                                                    contextNode.Children = contextNode.Children != null ? contextNode.Children.Concat(new TreeNodeInfo[] { resultsNode }) : new TreeNodeInfo[] { resultsNode };
                                                }

                                                contextNode.ReadOnly = true;
                                                contextNode.BackColor = TableView.ReadOnlyCellColor;
                                                string message;
                                                // If the qualifier's active definition method name
                                                // cannot be retrieved, the message is added to the
                                                // view's error list, so View must be set.
                                                if (!CurveFitResponseFunctionInfoProvider.TryRetrieveActiveDefinitionMethodName(entry.Qualifier, out message))
                                                {
                                                    this.View.ErrorsInView.AddError(message, View);
                                                }
                                            }
                                            else if (variable.TypeName == "ResponseFunctionVariable")
                                            {
                                                // Response-function variables follow the same
                                                // pattern, but their children are copied into a list
                                                // first so the results row can be added after them.
                                                contextNode = new TreeNodeInfo(null, selectionTag.Clone(QualifierTypeDefinitionMethodHelper.GetActiveTableName(entry.Qualifier, data), SelectionTag.ESelectionType.DefinitionMethod), "Property", str, toolTip);
                                                contextNode.Cells = CreateAppendixCellsForRespFuncDependent(contextNode, context, contextNode.Tag);

                                                IList<TreeNodeInfo> children = new List<TreeNodeInfo>();
                                                // The lazy children are enumerated right here, so
                                                // building this row also builds its sub-rows. The
                                                // later assignment replaces Children with the copied
                                                // list.
                                                var objectsInResponseAlteredDefMethod = contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);
                                                if (objectsInResponseAlteredDefMethod != null)
                                                {
                                                    foreach (TreeNodeInfo childOfResponse in objectsInResponseAlteredDefMethod)
                                                    {
                                                        children.Add(childOfResponse);
                                                    }
                                                }

                                                // Create "Curve Fit Result" and "Residuals" nodes
                                                MaterialPropertyKey key = new MaterialPropertyKey(CurrentContext.AsQueryContext, selectionTag.PropertyDataReference, selectionTag.PropertyDataDataReference);
                                                IResponseFunction respFunction;
                                                bool validResponseFunction = ResponseFunctionRegistry.TryGetSensitivity(key, out respFunction);
                                                // The results row needs a registered sensitivity
                                                // that is non-null and whose convergence Passed;
                                                // otherwise only the copied children remain.
                                                if ((validResponseFunction) && (respFunction != null) && (respFunction.Convergence == TraceValidationStatus.Passed))
                                                {
                                                    // Create "Results" registry nodes
                                                    TreeNodeInfo resultsNode = new TreeNodeInfo(new DataReferenceSpec(), selectionTag, "MaterialPropertyData24x16", string.Empty);
                                                    resultsNode.DisplayText = Locale.ResponseFunctionRegistryResults;
                                                    resultsNode.ReadOnly = true;
                                                    resultsNode.BackColor = TableView.ReadOnlyCellColor;
                                                    resultsNode.Cells = CreateAppendixCellsForRespFuncDependent(resultsNode, CurrentContext.AsQueryContext, selectionTag);
                                                    resultsNode.Children = GetResponseFunctionChildren(CurrentContext.AsQueryContext, resultsNode.Tag as SelectionTag);
                                                    children.Add(resultsNode);
                                                }

                                                contextNode.Children = children;

                                                contextNode.ReadOnly = true;
                                                contextNode.BackColor = TableView.ReadOnlyCellColor;

                                                // After the row is built, the qualifier is hidden
                                                // and CheckAndSetVariables is called on it with
                                                // null.
                                                entry.Qualifier.IsVisible = false;
                                                entry.Qualifier.CheckAndSetVariables(null);
                                            }
                                            else
                                            {
                                                // Any other variable type gets ordinary appendix
                                                // cells; only Tabular data also gets nested rows.
                                                contextNode = new TreeNodeInfo(null, selectionTag.Clone(QualifierTypeDefinitionMethodHelper.GetActiveTableName(entry.Qualifier, data), SelectionTag.ESelectionType.DefinitionMethod), "Property", str, toolTip);
                                                contextNode.Cells = CreateAppendixCells(contextNode, context, contextNode.Tag);
                                                if (data.DefinitionMethod == "Tabular")
                                                {
                                                    contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);
                                                }
                                            }
                                            // Checks the row against the pending new qualifier
                                            // before it is yielded, so AdjustSavedUIState can
                                            // focus it.
                                            MakeQualifierSelected(contextNode.DisplayText, contextNode.Tag, data);
                                            yield return contextNode;
                                            // Add matching tabular data for non-parameterized derive from conductivity/resistivity
                                            // Add thermal conductivity derive from cells that are not parameterized
                                            // derive from rules from class memo.
                                            if (entry.Qualifier.ActiveOption == "Orthotropic" || entry.Qualifier.ActiveOption == "Isotropic")
                                            {
                                                IMaterialPropertyData propDataOfEntry = entry.Qualifier.SupportingPropertyData;
                                                if (propDataOfEntry.Name == "Thermal Conductivity" || propDataOfEntry.Name == "Isotropic Thermal Resistivity")
                                                {
                                                    if (EltExpression.Create(null, variable.Expression).IsValidForParameter(CurrentContext.AsQueryContext.Project) == null)
                                                    {
                                                        // Make a synthetic tooltip so we're not shoving the contents of the Derive From string into it
                                                        string tabularDeriveFromToolTipText;

                                                        if (propDataOfEntry.Name == "Thermal Conductivity")
                                                        {
                                                            tabularDeriveFromToolTipText = Locale.ThermConductTabularDeriveFromTooltipText;
                                                        }
                                                        else
                                                        {
                                                            tabularDeriveFromToolTipText = Locale.ThermResistTabularDeriveFromTooltipText;
                                                        }

                                                        TreeNodeInfo tabularNode = new TreeNodeInfo(null, selectionTag.Clone("Tabular", SelectionTag.ESelectionType.DefinitionMethod), "Property", Locale.Tabular, tabularDeriveFromToolTipText);
                                                        tabularNode.Cells = CreateAppendixCells(tabularNode, context, tabularNode.Tag);
                                                        tabularNode.Children = GetPropertyDataChildren(context, tabularNode.Tag as SelectionTag);

                                                        // Make this node read-only because the equivalent qualifier that Tabular data is derived from is already read-only.
                                                        tabularNode.ReadOnly = true;
                                                        // Each cell of the Tabular row is greyed along with
                                                        // the row's read-only flag.
                                                        foreach (TableCellInfo cellInfo in tabularNode.Cells)
                                                        {
                                                            cellInfo.BackColor = TableView.ReadOnlyCellColor;
                                                        }

                                                        SetCellReadOnly(propData, variable.TypeName, contextNode, tabularNode, true);
                                                        yield return tabularNode;
                                                    }
                                                }
                                            }
                                            // continue moves to the next qualifier entry, not to
                                            // the next supporting data. The cell dispatch after
                                            // the two loops still runs for this data.
                                            continue;
                                        }
                                    }
                                }
                            }
                            // The variable's type name selects the cell kind. DispatchCellCreation
                            // fills child, and its result decides which of the two branches below
                            // applies.
                            string qualifierName = variable.VariableType.Name;
                            string currentSpecCellName = selectionTag.CurrentSpecCellName;
                            TreeNodeInfo child;
                            if (this.DispatchCellCreation(context, qualifierName, str, selectionTag, currentSpecCellName, out child))
                            {
                                // Rows named in the S-N map get their read-only flag and colour
                                // from it, and their appendix cells are rebuilt after the flag
                                // changes.
                                if (BilinearSNCurveReadWriteMap.ContainsKey(str))
                                {
                                    child.ReadOnly = BilinearSNCurveReadWriteMap[str];
                                    if (child.ReadOnly)
                                    {
                                        child.BackColor = TableView.ReadOnlyCellColor;
                                    }
                                    else
                                    {
                                        child.BackColor = TableView.ReadWriteCellColor;
                                    }
                                    child.Cells = CreateAppendixCells(child, context, child.Tag);

                                }
                                // Set "Youngs Modulus" and "Bulk Modulus" read-only AND "Poisson's Ratio" and "Shear Modulus" read-only for Isotropic material
                                if (IsotropicElasticityReadWriteMap.ContainsKey(str))
                                {
                                    // The elasticity map is applied after the S-N map. Their
                                    // literal keys differ, so at most one of them sets a given
                                    // row.
                                    child.ReadOnly = IsotropicElasticityReadWriteMap[str];
                                    if (child.ReadOnly)
                                    {
                                        child.BackColor = TableView.ReadOnlyCellColor;
                                    }
                                    else
                                    {
                                        child.BackColor = TableView.ReadWriteCellColor;
                                    }

                                    child.Cells = CreateAppendixCells(child, context, child.Tag);

                                }
                                // set cells read only
                                SetCellReadOnly(propData, variable.TypeName, child, null, false);
                            }

                            else if (child != null)
                            {
                                // A child produced without a true result is yielded unchanged.
                                yield return child;
                            }

                        }
                        // #2006565:Material with Poisson's Ratio defined as tabular data shows warning on loading.
                        // (XML round trip fails; does not load properly)
                        // HACK: Piecewise Linear Isotropic Elasticity content has to show Tabular Data if Elasticity Mod is indirectly 
                        // defined in terms of Youngs/Bulk/Shear.
                        else if ((data.Name == "Elasticity") && ((propData.Behavior == "Isotropic" && propData.DefinitionMethod == "Piecewise Linear") || (propData.Behavior == "Orthotropic" && (propData.DefinitionMethod == "Multi-Linear" || propData.DefinitionMethod == "Bi-Linear"))))
                        {
                            // Elasticity data for an isotropic piecewise-linear, or orthotropic
                            // multi-linear or bi-linear, definition is shown as a row over the
                            // "Elasticity Table" tabular data, with nested rows from a recursive
                            // call.
                            TreeNodeInfo contextNode = new TreeNodeInfo(null, new SelectionTag(context, AddTabularDataReferenceToPropertyDataDataReference(context, selectionTag.PropertyDataDataReference, Locale.LocalizeString("Elasticity Table")), selectionTag.PropertyDataReference), "Property", str);
                            contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);
                            contextNode.Cells = CreateAppendixCells(contextNode, context, contextNode.Tag);
                            contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);
                            yield return contextNode;
                        }
                        // MWF-726 Add thermal conductivity derive from cells that are not parameterized
                        // derive from rules from class memo.
                        else if ((data.Name == "Thermal Conductivity" || data.Name == "Isotropic Thermal Resistivity") && ((propData.Behavior == "Orthotropic" && EltExpression.Create(null, variable.Expression).IsValidForParameter(CurrentContext.AsQueryContext.Project) == null)))
                        {
                            // Make a synthetic tooltip so we're not shoving the contents of the Derive From string into it
                            string tabularDeriveFromToolTipText;

                            // Orthotropic thermal conductivity or resistivity with a non-parameter
                            // expression yields three rows in order: a definition-method row with
                            // a boolean spec, the Tabular row, then a read-only Derive from row.
                            // Each row gets its own tooltip text instead of the Derive from
                            // string.
                            if (data.Name == "Thermal Conductivity")
                            {
                                tabularDeriveFromToolTipText = Locale.ThermConductTabularDeriveFromTooltipText;
                            }
                            else
                            {
                                tabularDeriveFromToolTipText = Locale.ThermResistTabularDeriveFromTooltipText;
                            }

                            TreeNodeInfo contextNode = new TreeNodeInfo(null, new SelectionTag(context, AddTabularDataReferenceToPropertyDataDataReference(context, selectionTag.PropertyDataDataReference, Locale.LocalizeString("Tabular")), selectionTag.PropertyDataReference), "Property", Locale.Tabular, tabularDeriveFromToolTipText);
                            contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);
                            contextNode.Cells = CreateAppendixCells(contextNode, context, contextNode.Tag);
                            contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);

                            TreeNodeInfo deriveNode = null;
                            // Make a synthetic tooltip so we're not shoving the contents of the Derive From string into it
                            string deriveFromToolTipText;
                            if (data.Name == "Thermal Conductivity")
                            {
                                deriveFromToolTipText = Locale.ThermConductDeriveFromTooltipText;
                            }
                            else
                            {
                                deriveFromToolTipText = Locale.ThermResistDeriveFromTooltipText;
                            }
                            deriveNode = new TreeNodeInfo(null, new SelectionTag(context, AddTabularDataReferenceToPropertyDataDataReference(context, selectionTag.PropertyDataDataReference, Locale.LocalizeString("Derive from")), selectionTag.PropertyDataReference), "Property", Locale.DeriveFrom, deriveFromToolTipText);
                            deriveNode.ReadOnly = true;
                            deriveNode.Cells = CreateAppendixCells(deriveNode, context, deriveNode.Tag);
                            deriveNode.Children = GetPropertyDataChildren(context, deriveNode.Tag as SelectionTag);
                            deriveNode.BackColor = TableView.ReadOnlyCellColor;

                            // Because this is an iterator, the expression rewrite and the two
                            // later yields run only if the consumer keeps enumerating after this
                            // first row.
                            yield return new TreeNodeInfo(new BooleanSpec(), selectionTag.Clone(data.DataReference, (IQualifierColl)null, SelectionTag.ESelectionType.DefinitionMethod), ((definitionMethodHolder != null) ? (definitionMethodHolder.IconName + @"_folder") : null), this.CZMDebondingMode(selectionTag, propData.Name))
                            {
                                DisplayText = str,
                                Lookup = new StringLookup() { ValueMap = _expandableList },
                                Cells = PopulateDefMethodValue(selectionTag, data),
                                Tag = new SelectionTag(context, AddTabularDataReferenceToPropertyDataDataReference(context, selectionTag.PropertyDataDataReference, Locale.LocalizeString(data.DefinitionMethod)), selectionTag.PropertyDataReference)
                            };

                            // make xml output correct as if non thermal conductivity parameterized cell
                            variable.Expression = Util.GetString(((TableVariable)variable).Table.NameTagValuesAndTag(((TableVariable)variable).Units));
                            // The expression was just rewritten from the table's tagged name
                            // values and units, which requires the default variable to be a
                            // TableVariable. The Tabular row's cells are then greyed.
                            SetCellReadOnly(propData, variable.TypeName, contextNode, deriveNode, true);
                            yield return contextNode;
                            yield return deriveNode;
                            // Here continue skips to the next supporting data, because no inner
                            // loop encloses it.
                            continue;
                        }
                        // HACK: MWF-919 resolved
                        else if ((data.Name == "Young's Modulus Primary") && (propData.DefinitionMethod == "Orthotropic"))
                        {
                            // Check for whether a DataVariable exists in the IMaterialPropertyData that contains Young's Modulus directly.  If it doesn't
                            // exist, this is a pre-15.0r1 material, and Tabular Data has to be present in the Engineering Data cell.
                            foreach (IMaterialPropertyData arrayStoreData in propData.GetSupportingPropertyData())
                            {
                                // Scans all supporting data for "Tabular Data". When the current
                                // data's default variable has units, that entry is renamed "Table"
                                // and the variable's value type is given the same quantity
                                // context.
                                if (arrayStoreData.Name == "Tabular Data")
                                {
                                    IDataVariable arrayStoreVariable = data.DefaultVariable;

                                    if (variable.Context != null && variable.Context.Units.Count > 0)
                                    {
                                        arrayStoreData.Name = "Table";
                                        arrayStoreVariable.VariableType.ValueType.Set(varQtyContext: variable.Context);
                                    }
                                }
                            }

                            // Yields one double-spec row for the primary Young's modulus. Its tag
                            // points at the tabular data named after the property's definition
                            // method.
                            yield return new TreeNodeInfo(new DoubleSpec(), selectionTag.Clone(data.DataReference, (IQualifierColl)null, SelectionTag.ESelectionType.Variable), ((definitionMethodHolder != null) ? (definitionMethodHolder.IconName + @"_folder") : null))
                            {
                                DisplayText = str,
                                Cells = PopulateDefMethodValue(selectionTag, data),
                                Tag = new SelectionTag(context, AddTabularDataReferenceToPropertyDataDataReference(context, selectionTag.PropertyDataDataReference, Locale.LocalizeString(propData.DefinitionMethod)), selectionTag.PropertyDataReference)
                            };
                            continue;
                        }
                        else if (data.DefinitionMethod == "Tabular")
                        {
                            // Remaining Tabular data gets a row over its tabular data reference,
                            // plus nested rows.
                            TreeNodeInfo contextNode = new TreeNodeInfo(null, new SelectionTag(context, AddTabularDataReferenceToPropertyDataDataReference(context, selectionTag.PropertyDataDataReference, Locale.LocalizeString(data.DefinitionMethod)), selectionTag.PropertyDataReference), "Property", str);
                            contextNode.Cells = CreateAppendixCells(contextNode, context, contextNode.Tag);
                            contextNode.Children = GetPropertyDataChildren(context, contextNode.Tag as SelectionTag);
                            yield return contextNode;
                        }
                    }
                    finally
                    {
                    }
                }
            }

            // If definitionMethod node exists, then show additional
            if (definitionMethodHolder != null)
            {
                // Get the first child in the top-level definition node.
                if (definitionMethodHolder.Children != null)

                {
                    // With a holder, one identical extended-definition-methods row is yielded per
                    // holder child. GetDefinitionMethodNode returns null, so the holder is null in
                    // this class.
                    IEnumerator<TreeNodeInfo> en = definitionMethodHolder.Children.GetEnumerator();
                    if (en.MoveNext())
                    {
                        TreeNodeInfo child = en.Current;
                        do
                        {
                            yield return new TreeNodeInfo(null, new SelectionTag(context, (DataReference)null, selectedItemTag.PropertyDataReference, (IQualifierColl)null, SelectionTag.ESelectionType.DefinitionMethod), ((definitionMethodHolder != null) ? (definitionMethodHolder.IconName + @"_folder") : null))
                            {
                                Lookup = new StringLookup() { ValueMap = _expandableList },
                                Cells = PopulateDefMethodValue(selectedItemTag, propData),
                                Tag = new SelectionTag(context, AddTabularDataReferenceToPropertyDataDataReference(context, selectedItemTag.PropertyDataDataReference, Locale.LocalizeString(propData.DefinitionMethod)), selectedItemTag.PropertyDataReference),
                                DisplayText = Locale.ExtendedDefinitionMethods
                            };
                        }
                        while (en.MoveNext());
                    }
                }
            }
        }

        /// <summary>
        /// Creates the appentix cells or subtables.
        /// </summary>
        /// <returns>The enumerator.</returns>
        protected IEnumerable<TableCellInfo> CreateAppendixCellsForCurveFitDependent(TreeNodeInfo node, IQueryContext context, object tag)
        {
            SelectionTag dataTag = tag as SelectionTag;
            // Cells are produced only for a SelectionTag with no table cell name whose property
            // data binds and has a default variable; anything else yields an empty sequence.
            if (dataTag != null && string.IsNullOrEmpty(dataTag.TableCellName))
            {
                if (dataTag.PropertyDataDataReference != null)
                {
                    IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(dataTag.PropertyDataDataReference);
                    if (propData != null)
                    {
                        IDataVariable var = propData.DefaultVariable;
                        if (var != null)
                        {
                            // Whether the variable is parameterized decides, below, which fit
                            // cells are editable.
                            bool parameterized = Util.IsParameterized(context, var);

                            // Defs that are not fundamentally tabular, and need to appear like all other defs
                            if (dataTag.DefinitionMethod != "Piecewise Linear" && dataTag.DefinitionMethod != "Temperature Dependent")
                            {
                                // Parameter
                                TableCellInfo param = new TableCellInfo(new BooleanSpec(), tag);
                                // The Parameter cell is left out only for the Piecewise Linear and
                                // Temperature Dependent definition methods.
                                param.Tag = tag;
                                param.Marks = new string[] { "Parameter16x16" };
                                yield return param;
                            }
                            IMaterialPropertyDataVariable fittedVar;
                            // With a fitted variable for this data, the Selected cell appears only
                            // when UseDefinitionMethodInName is off. A parameterized variable that
                            // is not the fitted one gets read-only Selected and X cells. Example:
                            // parameterized, not fitted, preference off gives Parameter, Selected
                            // (read-only), then X (read-only).
                            if ((QualifierTypeDefinitionMethodHelper.TryGetFittedVariable(dataTag.PropertyDataDataReference.Container, dataTag.PropertyDataDataReference, CurrentContext.AsQueryContext, out fittedVar)))
                            {
                                bool isSelectedForFit = fittedVar == var;
                                if (!Melmedex.EngineeringData.Core.Preference.Instance.UseDefinitionMethodInName)
                                {
                                    // Selected
                                    TableCellInfo cell = new TableCellInfo(new BooleanSpec(), tag);
                                    cell.Tag = tag;
                                    cell.Marks = new string[] { "Selected16x16" };
                                    if (parameterized && !isSelectedForFit)
                                    {
                                        cell.Spec.Access = SpecAccess.ReadOnly;
                                        cell.BackColor = Melmedex.UI.Views.TableView.ReadOnlyCellColor;
                                    }
                                    yield return cell;
                                }

                                // X
                                TableCellInfo x = new TableCellInfo(new BooleanSpec(), tag);
                                x.Tag = tag;
                                x.Marks = new string[] { "X16x16" };
                                // For a parameterized variable, X is editable only on the fitted
                                // variable; a non-parameterized variable keeps the spec's default
                                // access.
                                if (parameterized)
                                {
                                    if (var == fittedVar)
                                    {
                                        x.Spec.Access = SpecAccess.ReadWrite;
                                    }
                                    else
                                    {
                                        x.Spec.Access = SpecAccess.ReadOnly;
                                        x.BackColor = Melmedex.UI.Views.TableView.ReadOnlyCellColor;
                                    }
                                }
                                yield return x;

                                // The two cells for the start and end of the temperature range are
                                // added only for the fitted curve variable of a formula-type
                                // definition method.
                                if ((var == fittedVar) && (QualifierTypeDefinitionMethodHelper.IsFormulaType(dataTag.DefinitionMethod)) && (var.TypeName == "CurveVariable"))
                                {
                                    // Temperature Range Start
                                    TableCellInfo firstPoint = new TableCellInfo(new DoubleSpec(), tag);
                                    firstPoint.Tag = tag;
                                    firstPoint.Marks = new string[] { "AlphaFirst16x16" };
                                    yield return firstPoint;

                                    // Temperature Range End
                                    TableCellInfo secondPoint = new TableCellInfo(new DoubleSpec(), tag);
                                    secondPoint.Tag = tag;
                                    secondPoint.Marks = new string[] { "AlphaSecond16x16" };
                                    yield return secondPoint;
                                }
                            }
                            else if (dataTag.DefinitionMethod == "Derive from")
                            {
                                // This adds the "Derive From" cell, with all custom handling, validation, etc.
                                if ((dataTag.PropertyDataReference.Container == "File_Linear_Material_Container") ||
                                    (dataTag.PropertyDataReference.Container == "File_Nonlinear_Material_Container") ||
                                    (String.Equals(dataTag.PropertyDataReference.Container.Name, "Control_Points_Linear_Material.xml", StringComparison.OrdinalIgnoreCase)) ||
                                    (CurrentContext.AsQueryContext.Project.GetContainerType(dataTag.PropertyDataReference.Container) == Melmedex.EngineeringData.Commands.Addin.EngineeringDataContainerType))
                                {
                                    // File-based linear or nonlinear containers, the
                                    // control-points file and engineering data containers get the
                                    // full Derive from cell from CreateNodeForDeriveFrom. The file
                                    // name comparison ignores case.
                                    yield return Util.CreateNodeForDeriveFrom(context, dataTag);
                                }
                                else
                                {
                                    // This adds some custom handling for the "Derive From" qualifiers to work with CurveFit and ResponseFunctions (after the creation of the material), which is only part of the Derive From functionality.
                                    TableCellInfo cell = new TableCellInfo(new StringSpec(), tag)
                                    {
                                        Tag = tag,
                                        ReadOnly = _readOnlyDisplayTextMap.Contains(node.DisplayText),
                                        Value = QualifierTypeDefinitionMethodHelper.GetActiveTableName(dataTag.Qualifier)
                                    };
                                    // Other containers get a plain string cell holding the active
                                    // table name. It is read-only when the row's display text is
                                    // listed in _readOnlyDisplayTextMap.
                                    yield return cell;
                                }
                            }
                        }
                    }
                }
            }
        }

        protected IEnumerable<TreeNodeInfo> GetCurveFitChildren(IQueryContext context, SelectionTag selectionTag)
        {
            Enum num = selectionTag != null ? selectionTag.CheckForExtendedSelection : (Enum)SelectionTag.ESelectionType.NormalSelection;
            // Same Extended-bit test as GetPropertyDataChildren, done on int values; a null tag is
            // tested as NormalSelection.
            if ((Convert.ToInt32(num) & Convert.ToInt32(ECheck.Extended)) == Convert.ToInt32((Enum)ECheck.NormalSelection))
            {
                yield break;
            }

            // The read lock covers building the single results row. Its Children sequence from
            // CreateCurveFitCells is lazy and runs later, when the view enumerates it.
            using (LockHelper.ContainerReadLock(context, selectionTag.PropertyDataDataReference.Container))
            {
                IEnumerable<TreeNodeInfo> definitionMethodHolder = CreateCurveFitCells(context, selectionTag);

                yield return new TreeNodeInfo(null, new SelectionTag(context, (DataReference)null, selectionTag.PropertyDataReference, (IQualifierColl)null, SelectionTag.ESelectionType.DefinitionMethod), null)
                {
                    DisplayText = Locale.CurveFitResults,
                    Cells = PopulateDefMethodValue(selectionTag, CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference)),
                    Tag = new SelectionTag(context, (DataReference)null, selectionTag.PropertyDataReference, (IQualifierColl)null, SelectionTag.ESelectionType.DefinitionMethod),
                    Children = definitionMethodHolder
                };
            }
        }

        protected IEnumerable<TreeNodeInfo> CreateCurveFitCells(IQueryContext context, SelectionTag selectionTag)
        {
            Enum check = selectionTag != null ? selectionTag.CheckForExtendedSelection : SelectionTag.ESelectionType.NormalSelection;
            ECheck cast = (ECheck)Convert.ToInt32(check);
            // Requires the PropertyData bit of the selection type; otherwise no cells are
            // produced.
            if ((cast & ECheck.PropertyData) == ECheck.NormalSelection)
            {
                yield break;
            }

            IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
            // With the DefinitionMethod bit set and a parameterized property, Strain-Life and
            // Stress-Life first get an error cell; the cells below still follow it.
            if ((Convert.ToInt32(cast) & Convert.ToInt32(ECheck.DefinitionMethod)) != Convert.ToInt32((Enum)ECheck.NormalSelection) && propData.GetPropertyIsParameterized())
            {
                string str = propData.Name.ToString(CultureInfo.InvariantCulture);
                switch (str)
                {
                    case "Strain-Life":
                    case "Stress-Life":
                        // Cell 1 - Error 
                        yield return CurveFitResponseFunctionInfoProvider.SetError(propData.ToString());
                        break;
                }
            }

            // Binds the same reference as propData; the validation branch works through this
            // second handle.
            IMaterialPropertyData mpd = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);

            // Validate curve fit against its responses /matching limits in case of data curve
            if (Util.DataCurveRequiresValidationTest(mpd))
            {
                //Validate fit convergence
                bool solveStatus = mpd.FitStatus == FitStatus.Fitted;
                // A curve-fitting transaction on the data's source project re-validates the fit.
                // The fit counts as valid only when the call succeeds and reports SOLVED.
                Melmedex.EngineeringData.CurveFitting.Transaction trans = new Melmedex.EngineeringData.CurveFitting.Transaction(mpd.SourceProject);
                Melmedex.Utilities.DynamicHFSS.NOptimizerReturn ret = trans.ValidateData(mpd);
                bool valid_fit = false;
                if (ret.Success == true && ret.errorCode == Melmedex.Utilities.DynamicHFSS.OptimizerErrors.outputResult.SOLVED)
                {
                    valid_fit = true;
                }

                // Any disagreement between the stored fit status and the fresh validation shows a
                // red non-convergence message on the chart and yields an error cell. Example:
                // status Fitted with validation not SOLVED gives the error, and so does status not
                // Fitted with validation SOLVED. Agreement yields no cells here.
                if (solveStatus != valid_fit)
                {
                    // Graph controller
                    GraphingController ctr = Addin.GraphingController(View.Workspace);
                    if (ctr != null && ctr.ChartView != null)
                    {
                        ctr.ChartView.BeginInit();
                        ctr.ChartView.DisplaySpecGraphMessage(Locale.LocalizeString("Error: Curve Fit did not converge."), Color.Red, false);
                        ctr.ChartView.EndInit();
                    }

                    // Cell 1 - Error
                    yield return CurveFitResponseFunctionInfoProvider.SetError(mpd.FitStatus.ToString());
                }
            }
            else
            {
                // Without validation, Elasticity, Stress-Life and Strain-Life first show the
                // active definition method.
                string str = propData.Name.ToString(CultureInfo.InvariantCulture);
                
                switch (str)
                {
                    case "Elasticity":
                    case "Stress-Life":
                    case "Strain-Life":
                        // Cell 1 - Active Definition Method
                        yield return CurveFitResponseFunctionInfoProvider.SetActiveDefinitionMethod(propData.ToString());
                        break;
                }

                // UnderDetermined and Error both use SetErrorUnderDetermined with the
                // underdetermined message. After this status cell come, in order: fit method with
                // auto-fit toggle, fitted variable, independent variable from AxisLabels[1], RMS
                // error, then the range minimum and maximum.
                switch (propData.FitStatus)
                {
                    case FitStatus.UnderDetermined:
                        // Cell 1 - Under Determined
                        yield return CurveFitResponseFunctionInfoProvider.SetErrorUnderDetermined(propData.FitStatus.ToString(), propData.GetUnderdeterminedCurveMsg());
                        break;
                    case FitStatus.Error:
                        // Cell 1 - Error
                        yield return CurveFitResponseFunctionInfoProvider.SetErrorUnderDetermined(propData.FitStatus.ToString(), propData.GetUnderdeterminedCurveMsg());
                        break;
                    default:
                        // NotFitted shows the localized "Not Calculated"; any other status shows
                        // the fit information string from the underdetermined data.
                        string fitInfo = propData.FitStatus.ToString() == "NotFitted" ? Melmedex.Utilities.Localize.Value("Not Calculated") : propData.GetUnderdetermined().getFitInformationString();
                        yield return CurveFitResponseFunctionInfoProvider.SetFitInformationString(fitInfo);
                        break;
                }

                // Cell 1 - Fit Method and Auto Fit toggle cell
                yield return CurveFitResponseFunctionInfoProvider.SetFitMethodandAutoFitToggleCell(view: View,
                                                                                                   model: this,
                                                                                                   autoFitEnabled: propData.AutoCurveFit,
                                                                                                   displayText: propData.GetDisplayFitMethodName(),
                                                                                                   selectedNode: selectionTag);

                // Cell 2 - Fitted Variable
                yield return CurveFitResponseFunctionInfoProvider.SetFittedVariable(context: CurrentContext.AsQueryContext,
                                                                                    cellValue: QualifierTypeDefinitionMethodHelper.GetFittedVariableName(propData.FittedVariableIndex));

                // Cell 3 - Independent Variable
                yield return CurveFitResponseFunctionInfoProvider.SetIndependentVariable(context: CurrentContext.AsQueryContext,
                                                                                         cellValue: QualifierTypeDefinitionMethodHelper.GetIndependentVariableName(propData.AxisLabels[1]));

                // Cell 4 - Root mean square (RMS) error
                yield return CurveFitResponseFunctionInfoProvider.SetRootMeanSquareError(propData.iRMS);

                // Cell 5 - Range of the Fit cells - Min and Max
                yield return CurveFitResponseFunctionInfoProvider.SetMinRange(propData.HasXData ? double.Parse(propData.iRangeMinimum).ToString("0.####") : null);

                // Both range bounds are parsed with double.Parse under the current culture and
                // written with "0.####", which keeps at most four decimals and drops trailing
                // zeros. Example: "12.345678" becomes "12.3457" and "2.50000" becomes "2.5".
                // Without X data both bounds are null.
                yield return CurveFitResponseFunctionInfoProvider.SetMaxRange(propData.HasXData ? double.Parse(propData.iRangeMaximum).ToString("0.####") : null);
            }
        }

        #region ResponseFunctionInfoProvider related methods

        /// <summary>
        /// Creates the appentix cells or subtables.
        /// </summary>
        /// <returns>The enumerator.</returns>
        protected IEnumerable<TableCellInfo> CreateAppendixCellsForRespFuncDependent(TreeNodeInfo node, IQueryContext context, object tag)
        {
            // Produces the same cell sequence under the same rules as
            // CreateAppendixCellsForCurveFitDependent. The two are separate copies, so a change to
            // one does not reach the other.
            SelectionTag dataTag = tag as SelectionTag;
            if (dataTag != null && string.IsNullOrEmpty(dataTag.TableCellName))
            {
                if (dataTag.PropertyDataDataReference != null)
                {
                    IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(dataTag.PropertyDataDataReference);
                    if (propData != null)
                    {
                        IDataVariable var = propData.DefaultVariable;
                        if (var != null)
                        {
                            bool parameterized = Util.IsParameterized(context, var);

                            // Defs that are not fundamentally tabular, and need to appear like all other defs
                            if (dataTag.DefinitionMethod != "Piecewise Linear" && dataTag.DefinitionMethod != "Temperature Dependent")
                            {
                                // Parameter
                                TableCellInfo param = new TableCellInfo(new BooleanSpec(), tag);
                                param.Tag = tag;
                                param.Marks = new string[] { "Parameter16x16" };
                                yield return param;
                            }
                            IMaterialPropertyDataVariable fittedVar;
                            if ((QualifierTypeDefinitionMethodHelper.TryGetFittedVariable(dataTag.PropertyDataDataReference.Container, dataTag.PropertyDataDataReference, CurrentContext.AsQueryContext, out fittedVar)))
                            {
                                bool isSelectedForFit = fittedVar == var;
                                if (!Melmedex.EngineeringData.Core.Preference.Instance.UseDefinitionMethodInName)
                                {
                                    // Selected
                                    TableCellInfo cell = new TableCellInfo(new BooleanSpec(), tag);
                                    cell.Tag = tag;
                                    cell.Marks = new string[] { "Selected16x16" };
                                    if (parameterized && !isSelectedForFit)
                                    {
                                        cell.Spec.Access = SpecAccess.ReadOnly;
                                        cell.BackColor = Melmedex.UI.Views.TableView.ReadOnlyCellColor;
                                    }
                                    yield return cell;
                                }

                                // X
                                TableCellInfo x = new TableCellInfo(new BooleanSpec(), tag);
                                x.Tag = tag;
                                x.Marks = new string[] { "X16x16" };
                                if (parameterized)
                                {
                                    if (var == fittedVar)
                                    {
                                        x.Spec.Access = SpecAccess.ReadWrite;
                                    }
                                    else
                                    {
                                        x.Spec.Access = SpecAccess.ReadOnly;
                                        x.BackColor = Melmedex.UI.Views.TableView.ReadOnlyCellColor;
                                    }
                                }
                                yield return x;

                                if ((var == fittedVar) && (QualifierTypeDefinitionMethodHelper.IsFormulaType(dataTag.DefinitionMethod)) && (var.TypeName == "CurveVariable"))
                                {
                                    // Temperature Range Start
                                    TableCellInfo firstPoint = new TableCellInfo(new DoubleSpec(), tag);
                                    firstPoint.Tag = tag;
                                    firstPoint.Marks = new string[] { "AlphaFirst16x16" };
                                    yield return firstPoint;

                                    // Temperature Range End
                                    TableCellInfo secondPoint = new TableCellInfo(new DoubleSpec(), tag);
                                    secondPoint.Tag = tag;
                                    secondPoint.Marks = new string[] { "AlphaSecond16x16" };
                                    yield return secondPoint;
                                }
                            }
                            else if (dataTag.DefinitionMethod == "Derive from")
                            {
                                // This adds the "Derive From" cell, with all custom handling, validation, etc.
                                if ((dataTag.PropertyDataReference.Container == "File_Linear_Material_Container") ||
                                    (dataTag.PropertyDataReference.Container == "File_Nonlinear_Material_Container") ||
                                    (String.Equals(dataTag.PropertyDataReference.Container.Name, "Control_Points_Linear_Material.xml", StringComparison.OrdinalIgnoreCase)) ||
                                    (CurrentContext.AsQueryContext.Project.GetContainerType(dataTag.PropertyDataReference.Container) == Melmedex.EngineeringData.Commands.Addin.EngineeringDataContainerType))
                                {
                                    yield return Util.CreateNodeForDeriveFrom(context, dataTag);
                                }
                                else
                                {
                                    // This adds some custom handling for the "Derive From" qualifiers to work with CurveFit and ResponseFunctions (after the creation of the material), which is only part of the Derive From functionality.
                                    TableCellInfo cell = new TableCellInfo(new StringSpec(), tag)
                                    {
                                        Tag = tag,
                                        ReadOnly = _readOnlyDisplayTextMap.Contains(node.DisplayText),
                                        Value = QualifierTypeDefinitionMethodHelper.GetActiveTableName(dataTag.Qualifier)
                                    };
                                    yield return cell;
                                }
                            }
                        }
                    }
                }
            }
        }

        protected IEnumerable<TreeNodeInfo> GetResponseFunctionChildren(IQueryContext context, SelectionTag selectionTag)
        {
            // Yields one Response Function Results row whose children come lazily from
            // CreateResponseFunctionCells. Unlike GetCurveFitChildren, there is no selection-type
            // test or lock here, and selectionTag must not be null.
            IEnumerable<TreeNodeInfo> definitionMethodHolder = CreateResponseFunctionCells(context, selectionTag);

            yield return new TreeNodeInfo(null, new SelectionTag(context, (DataReference)null, selectionTag.PropertyDataReference, (IQualifierColl)null, SelectionTag.ESelectionType.DefinitionMethod), null)
            {
                DisplayText = Locale.ResponseFunctionResults,
                Cells = PopulateDefMethodValue(selectionTag, CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference)),
                Tag = new SelectionTag(context, (DataReference)null, selectionTag.PropertyDataReference, (IQualifierColl)null, SelectionTag.ESelectionType.DefinitionMethod),
                Children = definitionMethodHolder
            };
        }

        protected IEnumerable<TreeNodeInfo> CreateResponseFunctionCells(IQueryContext context, SelectionTag selectionTag)
        {
            {
                // The read lock is taken when enumeration starts and held until enumeration ends
                // or the enumerator is disposed.
                using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, selectionTag.PropertyDataDataReference.Container))
                {
                    MaterialPropertyKey key;
                    IResponseFunction respFunction;

                    IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
                    // Data that does not depend on a response function yields no cells.
                    if (!Util.IsResponseFunctionDependent(propData.ActiveQualifierEntriesList))
                    {
                        yield break;
                    }

                    key = new MaterialPropertyKey(CurrentContext.AsQueryContext, selectionTag.PropertyDataReference, selectionTag.PropertyDataDataReference);
                    // The first cell reports the sensitivity lookup. It shows the active
                    // definition method when the sensitivity exists, converged and caught no
                    // error; the function's status text when it did not converge or caught an
                    // error; and a generic failure message when no sensitivity is registered.
                    bool validResponseFunction = ResponseFunctionRegistry.TryGetSensitivity(key, out respFunction);

                    //if modified by user and then fit failed will show error on cell 1 if canceled or d/n converge
                    if (validResponseFunction == true)
                    {
                        if (respFunction.Convergence == TraceValidationStatus.Passed)
                        {
                            if (respFunction.CatchingError() == false)
                            {
                                yield return CurveFitResponseFunctionInfoProvider.SetActiveDefinitionMethod(propData.ToString());
                            }
                            else
                            {
                                yield return CurveFitResponseFunctionInfoProvider.SetError(respFunction.Status());
                            }
                        }
                        else 
                        {
                            yield return CurveFitResponseFunctionInfoProvider.SetError(respFunction.Status());
                        }
                    }
                    else
                    {
                        yield return CurveFitResponseFunctionInfoProvider.SetError(Locale.ResponseFunctionFailed);
                    }

                    // Use the material property to check format and run fit operation. 
                    PropList propList = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference).FlattenedPropList;

                    // An empty flattened list falls back to the child qualifiers of the first
                    // option in the current option set. This happens only when the tag has a
                    // qualifier whose active option is empty.
                    if ((propList.Count == 0) && (selectionTag.Qualifier != null) && (selectionTag.Qualifier.ActiveOption == string.Empty))
                    {
                        propList = (selectionTag.Qualifier.CurrentOptionSet.Options[0] as IQualifierOption).ChildQualifiersList;
                    }

                    // With no properties to check, only the first cell is produced.
                    if (propList.Count > 0)
                    {
                        // Response Curve test
                        IList<IPropertyData> unformattedProps = ResponseFunctionRegistry.GetErroneousTraces(key);
                        // Erroneous traces are fetched for the same key and feed the formatted
                        // response message in both branches below.
                        string info;
                        // Case when fit exists and is valid
                        if (MathHelper.FitObjectContainsValidInformation(respFunction))
                        {
                            // Test if there are any critical errors in the fit's convergence
                            if (respFunction.Convergence != TraceValidationStatus.Passed)
                            {
                                // Cell 1 - Error 
                                info = respFunction.Status();
                                yield return CurveFitResponseFunctionInfoProvider.SetError(info);
                            }
                            else
                            {
                                // Cell 2 - Response Formatted
                                info = MathHelper.GetResponseFunctionFormattedMessage(unformattedProps, respFunction.ResType);
                                // A valid, converged fit shows the formatted response, the
                                // dependent variable from propList, and X bounds with at most four
                                // decimals. Example: 0.123456 is shown as "0.1235".
                                yield return CurveFitResponseFunctionInfoProvider.SetResponseFormatted(info);

                                yield return CurveFitResponseFunctionInfoProvider.SetDependentVariable2(info: ResponseFunctionRegistry.GetDependentVariable(propList));

                                // Cell 5 - X Min and Max
                                yield return CurveFitResponseFunctionInfoProvider.SetMinRange(respFunction.XMin.ToString("0.####"));
                                yield return CurveFitResponseFunctionInfoProvider.SetMaxRange(respFunction.XMax.ToString("0.####"));
                            }
                        }
                        else // "Not Calculated"
                        {
                            // Cell 1 - Error 
                            yield return CurveFitResponseFunctionInfoProvider.SetError(respFunction.Status());

                            // Cell 2 - Response Formatted (not calculated)
                            info = MathHelper.GetResponseFunctionFormattedMessage(unformattedProps, respFunction.ResType);
                            // Without valid fit information, the status error comes first. The
                            // dependent variable is taken from the erroneous traces when there are
                            // any, otherwise from propList.
                            yield return CurveFitResponseFunctionInfoProvider.SetResponseFormatted(info);

                            if (unformattedProps.Count > 0)
                            {
                                yield return CurveFitResponseFunctionInfoProvider.SetDependentVariable2(info: ResponseFunctionRegistry.GetPropListDependentVariable(unformattedProps));
                            }
                            else
                            {
                                yield return CurveFitResponseFunctionInfoProvider.SetDependentVariable2(info: ResponseFunctionRegistry.GetDependentVariable(propList));
                            }
                        }

                        // Cell 4 - DefMethod Name
                        yield return CurveFitResponseFunctionInfoProvider.SetActiveDefinitionMethod(propData.ToString());

                        // Cell 5 - Status
                        info = MathHelper.IsExtrapolate(key, ResponseFunctionRegistry.getAllInputs(key), false);
                        // An empty extrapolation message shows the default status text; any other
                        // message is shown as the status.
                        yield return CurveFitResponseFunctionInfoProvider.SetStatus((info == "") ? Locale.ResponseFunctionStatus : info);
                    }
                }
            }
        }

        #endregion

        protected TreeNodeInfo GetDefinitionMethodNode(IQueryContext context, IMaterialProperty prop)
        {
            // Returns null in this class, so callers in GetPropertyDataChildren see no
            // definition-method holder.
            return null;
        }

        public override void OnDragDrop(DragEventArgs args, View view, Row row, Column column)
        {
            // A read-only material ignores drops; OnDragEnter already sets no drop effect in that
            // case.
            if (IsReadOnly)
            {
                return;
            }

            // The two payload checks are independent: a data object carrying both a toolbox
            // property and a custom model tag runs both operations.
            ToolboxMaterialProperty prop = args.Data.GetData(typeof(ToolboxMaterialProperty)) as ToolboxMaterialProperty;
            if (prop != null && (EntityReference != null))
            {
                view.InvokeOperation("Include Property", () =>
                    {
                        // Runs inside the named view operation and holds a read lock on the
                        // material's container while the toolbox property is created.
                        using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, this.EntityReference.Container))
                        {
                            Melmedex.EngineeringData.Gui.Operations.CreateMaterialPropertyFromToolbox.DoCreateMaterialProperty(view, this.EntityReference, prop);
                        }
                    });
            }

            if (args.Data.GetData(typeof(CustomModelTag)) is CustomModelTag && (EntityReference != null))
            {
                view.InvokeOperation("Include Custom Model", () =>
                {
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, this.EntityReference.Container))
                    {
                        Melmedex.EngineeringData.GUI.Operations.CreateCustomModel.CreateModelFromDialog(view, this.EntityReference);
                    }
                });
            }
        }

        public override bool OnDragEnter(DragEventArgs args, View view, Row row, Column column)
        {
            // Read-only materials return true with no drop effect, without consulting the base
            // class.
            if (IsReadOnly)
            {
                args.Effect = DragDropEffects.None;
                return true;
            }

            ToolboxMaterialProperty prop = args.Data.GetData(typeof(ToolboxMaterialProperty)) as ToolboxMaterialProperty;
            if (prop != null && EntityReference != null)
            {
                bool result;
                using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, this.EntityReference.Container))
                {
                    // A property of the dragged type that already exists on the material can be
                    // dropped only when UseDefinitionMethodInName is on and that property has no
                    // table with deportment for the dragged method and behavior. A new property
                    // type can always be dropped.
                    IMaterialProperty dragProp = _material.MaterialProperties.GetByType(prop.Name);
                    if (dragProp != null)
                    {
                        if (Melmedex.EngineeringData.Core.Preference.Instance.UseDefinitionMethodInName && !Util.PropertyHasTableWithDeportment(dragProp, prop.Method, prop.Behavior))
                        {
                            args.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            args.Effect = DragDropEffects.None;
                        }

                    }
                    else
                    {
                        args.Effect = DragDropEffects.Move;
                    }
                    result = true;
                }
                return result;
            }
            else
            {
                CustomModelTag tag = args.Data.GetData(typeof(CustomModelTag)) as CustomModelTag;
                if (tag != null && EntityReference != null)
                {
                    args.Effect = DragDropEffects.Move;
                    return true;
                }

                // Drags with no material, or with any other payload, go to the base class.
                return base.OnDragEnter(args, view, row, column);

            }
        }

        public override void OnDragMove(DragEventArgs args, View view, Row row, Column column)
        {
            // Reuses OnDragEnter to set the effect on every move. A Move effect ends handling
            // here; any other effect, including None from a read-only material, lets the base
            // class handle the move.
            this.OnDragEnter(args, view, row, column);
            if (args.Effect == DragDropEffects.Move)
            {
                return;
            }
            base.OnDragMove(args, view, row, column);
        }

        internal string NewProperty
        {
            get
            {
                return _newProperty;
            }
            set
            {
                _newProperty = value;
            }
        }
        private void MakeNewPropertySelected(string displayText, object tag)
        {
            // Only the first matching row is recorded; later rows with the same text are ignored
            // until AdjustSavedUIState clears the tag. A null NewProperty never matches.
            if (_newPropertyTag == null && NewProperty != null && displayText == NewProperty)
            {
                _newPropertyTag = tag;
            }
        }

        private void MakeQualifierSelected(string displayText, object tag, IVariableTable propData)
        {
            // All three pending fields must be set, and no row may have matched yet. A row matches
            // on display text and data type name, then on definition method and behavior. For the
            // localized "Active Table" qualifier, the tag's own definition method is compared
            // instead of the pending data's.
            if (_newQualifierTag == null && _newQualifier != null && _newQualifierPropData != null)
            {
                if (displayText == _newQualifier && propData.TypeName == _newQualifierPropData.TypeName)
                {
                    string definitionMethod = _newQualifier == Locale.LocalizeString("Active Table") ? (tag as SelectionTag).DefinitionMethod : _newQualifierPropData.DefinitionMethod;
                    if (propData.DefinitionMethod == definitionMethod && propData.Behavior == _newQualifierPropData.Behavior)
                    {
                        _newQualifierTag = tag;
                    }
                }
            }
        }

        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // savedState is used without a check, so the UI state must be a TableViewUIState.
            TableViewUIState savedState = this.UIState as TableViewUIState;
            // set the default column widths & autosize modes
            if (this.UIState.InitRefresh)
            {
                // Defaults are filled only on the initial refresh and only into empty lists, so
                // widths and size modes restored from saved state are kept. The width list gets
                // five entries: 0.6, 0.2 and 0.2, then 22 twice. The size modes are three Fixed
                // entries followed by two DisplayedCells entries.
                List<float> colWidth = savedState.ColumnWidth;

                if (colWidth.Count == 0)
                {
                    colWidth.Add(0.6f);
                    colWidth.Add(0.2f);
                    colWidth.Add(0.2f);
                    colWidth.Add(22);
                    colWidth.Add(22);
                }

                List<GridViewAutoSizeMode> colSizeMode = savedState.ColumnAutoSizeMode;

                if (colSizeMode.Count == 0)
                {
                    colSizeMode.Add(GridViewAutoSizeMode.Fixed);
                    colSizeMode.Add(GridViewAutoSizeMode.Fixed);
                    colSizeMode.Add(GridViewAutoSizeMode.Fixed);
                    colSizeMode.Add(GridViewAutoSizeMode.DisplayedCells);
                    colSizeMode.Add(GridViewAutoSizeMode.DisplayedCells);
                }
            }
            // Control the mouse to resize
            List<bool> colResizable = savedState.ColumnResizable;
            // Resizability defaults apply on every call, not only on the initial refresh: the
            // first three columns are resizable, the last two are not.
            if (colResizable.Count == 0)
            {
                colResizable.Add(true);
                colResizable.Add(true);
                colResizable.Add(true);
                colResizable.Add(false);
                colResizable.Add(false);
            }

            if (this.EntityReference != null)
            {
                // Focus priority is: a pending new property, then a pending new qualifier, then
                // the cell remembered for this material, then Point(1, 0) for a material with
                // properties. Pending state is cleared once used, so the focus moves only once.
                savedState.ClearCurrentFocusedCells();
                if (_newPropertyTag != null)
                {
                    savedState.SetFocusedCell(-1, 0, _newPropertyTag, NewProperty);
                    _newPropertyTag = null;
                    NewProperty = string.Empty;
                }
                else if (_newQualifierTag != null || !string.IsNullOrEmpty(_newQualifier))
                {
                    // Only attempt to set the cell if there isn't a Property node being selected instead
                    savedState.SetFocusedCell(-1, 0, _newQualifierTag, _newQualifier);
                    // The qualifier branch also runs when only the name is pending and no row
                    // matched; in that case a null tag is passed together with the name.
                    _newQualifierTag = null;
                    _newQualifierPropData = null;
                    _newQualifier = string.Empty;
                }
                else if (_selectedCell.ContainsKey(this.EntityReference))
                {
                    savedState.SetFocusedCell(_selectedCell[this.EntityReference].X, _selectedCell[this.EntityReference].Y, null, string.Empty);
                }
                else
                {
                    // With no remembered cell and properties present, Point(1, 0) is stored and
                    // focused when the saved selection is empty. Otherwise the next test adds it,
                    // which always passes here because the entry was just found missing. A
                    // material with no properties gets no focus.
                    if (_material.MaterialProperties.Count > 0 && savedState.SelectedCell.IsEmpty)
                    {
                        _selectedCell[this.EntityReference] = new Point(1, 0);
                        savedState.SetFocusedCell(1, 0, null, null);
                    }
                    else if (_material.MaterialProperties.Count > 0 && !_selectedCell.ContainsKey(this.EntityReference))
                    {
                        _selectedCell.Add(this.EntityReference, new Point(1, 0));
                        savedState.SetFocusedCell(1, 0, null, null);
                    }
                }
            }

            // The base adjustment runs after the defaults and the focus are in place.
            base.AdjustSavedUIState(view, forModelHook);
        }

        public override bool SetCellValue(Row row, Column column, string value)
        {
            // Passes straight to the base implementation.
            return base.SetCellValue(row, column, value);
        }

        public override bool SetCellData(TreeNodeInfo node, int index, string value)
        {
            SelectionTag tag = node.Tag as SelectionTag;
            DataReference drRef = null;
            // Picks the reference whose container gets locked, in this order of precedence:
            // curve-fit registry, variable, property data data, property data. The tag must be a
            // SelectionTag carrying at least one of these, because drRef.Container is read
            // unconditionally.
            if (tag.CurveFitRegistry != null)
            {
                drRef = tag.CurveFitRegistry.CurveFittedDataReference;
            }
            else if (tag.VariableDataReference != null)
            {
                drRef = tag.VariableDataReference;
            }
            else if (tag.PropertyDataDataReference != null)
            {
                drRef = tag.PropertyDataDataReference;
            }
            else if (tag.PropertyDataReference != null)
            {
                drRef = tag.PropertyDataReference;
            }
            using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, drRef.Container))
            {
                // The column index selects the setter: 0 value, 1 unit, 2 suppression, 3
                // parameter. Each of these returns from inside the lock; any other index leaves
                // the lock and falls back to the base implementation.
                switch (index)
                {
                    case VALUE_COLUMN:
                        return SetValueCell(CurrentContext.AsCommandContext, node, value);
                    case UNIT_COLUMN:
                        return SetUnitCell(CurrentContext.AsCommandContext, node, value);
                    case SUPPRESSION_COLUMN:
                        return SetSuppressionCell(CurrentContext.AsCommandContext, node, value);
                    case PARAMETER_COLUMN:
                        return SetParameterizationCell(CurrentContext.AsCommandContext, node, value);
                    default:
                        break;
                }
            }

            return base.SetCellData(node, index, value);
        }
    }
}
