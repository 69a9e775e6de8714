/*
 * Provides import of design, refinement and verification points from CSV files through three
 * context-menu operations that differ only in the point type they pass to their shared base.
 * ImportOperationsHelper decides, for one point type and the current view, which model an
 * operation targets and whether its entry is visible and enabled. Its analysis runs once, in the
 * constructor, so each check builds a new helper. The analysis resolves a model reference from a
 * table, data-tree or project-schematic selection and binds it to a model data object. It then
 * applies per-model rules: custom DOE models take design points, and response-surface models take
 * refinement and verification points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Queries;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.Graphics;

using Melmedex.ProjectSchematic;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Each subclass only fixes the point type, and the priorities 11.1 to 11.3 order the three
    /// entries in the context menu.
    /// </summary>
    [RecentlyUsedFilesAttribute("CSVFileType", FileFilter = "CSV Files (*.csv)|*.csv")]
    [GuiOperationAttribute("Import Design Points...", ImageName = "import", AllowNestedOperations = true)]
    [ContextMenuAttribute(Priority = 11.1f)]
    public class ImportDesignPointsFromFileGuiOp : ImportPointsFromFileBaseGuiOp
    {
        public ImportDesignPointsFromFileGuiOp() : base(enumPointTypes.DesignPoint) { }
    }

    
    [RecentlyUsedFilesAttribute("CSVFileType", FileFilter = "CSV Files (*.csv)|*.csv")]
    [GuiOperationAttribute("Import Refinement Points...", ImageName = "import", AllowNestedOperations = true)]
    [ContextMenuAttribute(Priority = 11.2f)]
    public class ImportRefinementPointsFromFileGuiOp : ImportPointsFromFileBaseGuiOp
    {
        public ImportRefinementPointsFromFileGuiOp() : base(enumPointTypes.RefinementPoint) { }
    }

    
    [GuiOperationAttribute("Import Verification Points...", ImageName = "import", AllowNestedOperations = true)]
    [RecentlyUsedFilesAttribute("CSVFileType", FileFilter = "CSV Files (*.csv)|*.csv")]
    [ContextMenuAttribute(Priority = 11.3f)]
    public class ImportVerificationPointsFromFileGuiOp : ImportPointsFromFileBaseGuiOp
    {
        public ImportVerificationPointsFromFileGuiOp() : base(enumPointTypes.VerificationPoint) { }
    }
}

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Both constructors store the view and the point type, take the query context from the
    /// information or operation context, and run Analyze at once.
    /// </summary>
    public class ImportOperationsHelper
    {
        /// <summary>
        /// Whenever a project is needed, this context is cast to IExecutionContext, so the context
        /// passed in must support that cast.
        /// </summary>
        private IQueryContext _queryContext = null;
        private View _view = null;
        private ModelDataObject _model = null;
        private enumPointTypes _type;
        public ImportOperationsHelper(GuiInformationContext context, enumPointTypes type)
        {
            _queryContext = context.QueryContext;
            _view = context.View;
            _type = type;
            Analyze();
        }

        public ImportOperationsHelper(GuiOperationContext context, enumPointTypes type)
        {
            _queryContext = context.CommandContext;
            _view = context.View;
            _type = type;
            Analyze();
        }

        public bool OperationVisible { get; private set; }
        public bool OperationEnabled { get; private set; }
        /// <summary>
        /// Null until Analyze binds a model; the copy operation skips its work when it is null.
        /// </summary>
        public DataReference Model
        {
            get { return _model == null ? null : _model.GetDataReference(); }
        }
        /// <summary>
        /// Set only for custom DOE models with the design-point type, and cleared again when the
        /// parameter cache holds a random variable.
        /// </summary>
        public bool ModelSupportsExpandRanges { get; private set; }

        private void Analyze()
        {
            // Both flags are reset first, so each early return leaves the entry hidden and
            // disabled.
            OperationVisible = false;
            OperationEnabled = false;
            IComponentSelection selection = _view.GetSingleUISelection<IComponentSelection>();
            // A component selection whose container failed to load stops the analysis before any
            // model is looked up.
            if (null != selection && Commands.Addin.ContainerFailedToLoad(selection.Container))
            {
                return;
            }

            DataReference modelRef = null;
            // A DX table model needs a selected row whose sheet matches the point type before a
            // model is looked up; GOF and tolerance tables stop here.
            if (_view is TabularView)
            {
                DXTableModel tableModel = _view.Model as DXTableModel;
                if (tableModel != null)
                {
                    // the sheets could be coming from any source tightly coupled with a single pair { Model, Type }
                    // (because operations could end up modifying the table data)
                    // so iterate over the selected rows, get sheet reference, compare it to the expected sheet name,
                    // return true if finds a match
                    HashSet<int> indeces = new HashSet<int>();
                    HashSet<DataReference> sheetReferences = new HashSet<DataReference>();
                    bool match = false;
                    // Each row index and each sheet reference is checked once, and the loop ends
                    // at the first matching sheet. Design and refinement points both match
                    // 'DesignPoints', verification points match 'VerificationPoints', and response
                    // gradients match 'ResponsePoints'.
                    foreach (Coordinate pos in _view.GetSelection<Coordinate>().Items)
                    {
                        if (indeces.Add(pos.ViewRowIndex))
                        {
                            DataReference sheetRef = tableModel.GetSheetDataReference(pos.ViewRowIndex);
                            if (sheetRef != null && sheetReferences.Add(sheetRef))
                            {
                                var sheetModel = ((Core.IExecutionContext)_queryContext).Project.TryBind<ParametricTableDataObject>(sheetRef);
                                if (sheetModel != null)
                                {
                                    switch (_type)
                                    {
                                        case enumPointTypes.DesignPoint:
                                        case enumPointTypes.RefinementPoint:
                                            if (sheetModel.Name == "DesignPoints")
                                                match = true;
                                            break;
                                        case enumPointTypes.VerificationPoint:
                                            if (sheetModel.Name == "VerificationPoints")
                                                match = true;
                                            break;
                                        case enumPointTypes.ResponseGradient:
                                            if (sheetModel.Name == "ResponsePoints")
                                                match = true;
                                            break;
                                    }

                                    if (match)
                                        break;
                                }
                            }
                        }
                    }

                    // With no matching sheet, including when no cell is selected, the entry stays
                    // hidden.
                    if (!match)
                    {
                        return;
                    }
                }
                else if (_view.Model is GoodnessOfFitTableModel ||
                        _view.Model is TolerancesTableModel)
                {
                    // do not show import operations for table view of GOF
                    return;
                }

                // The model comes from the workspace's selected model, not from the matched sheet;
                // tabular views with other table models reach this point without a sheet check.
                modelRef = Addin.SelectedModel(_view.Workspace);
            }
            else if (_view is DataView)
            {
                // In the data tree, the model is the outline entity of the single selected node,
                // if it has one.
                IDXTreeNodeTag tag = _view.GetSingleUISelection<IDXTreeNodeTag>();
                if (null != tag && tag.HasOutlineEntity())
                {
                    modelRef = tag.GetOutlineEntity();
                }
            }
            else if (_view is Melmedex.ProjectSchematic.View.ProjectSchematicView)
            {
                DataContainerReference container = _view.GetSingleUISelection<DataContainerReference>();
                if (container != null)
                {
                    IComponentSelection scomp = _view.GetSingleUISelection<IComponentSelection>();
                    // Sets visible to false for a sharing slave and stops, so later steps cannot
                    // set it true.
                    if (scomp != null && scomp.IsSharingSlave())
                    {
                        OperationVisible = false;
                        return;
                    }
                    // In the schematic, the model is the meta-model of the selected container.
                    modelRef = Commands.Addin.GetMetaModelFromContainer(_queryContext, container);
                }
            }

            if (modelRef != null)
            {
                _model = ((Core.IExecutionContext)_queryContext).Project.TryBind<ModelDataObject>(modelRef);
            }

            // When no model is bound, both flags stay false.
            if (null != _model)
            {
                var customDOEModel = _model as DOEModelDataObject;
                if (null != customDOEModel)
                {
                    // DOE models offer only design-point import: the entry shows for any DOE model
                    // but is enabled only for a custom one.
                    if (_type == enumPointTypes.DesignPoint)
                    {
                        OperationVisible = true;
                        if (customDOEModel.IsCustom(_queryContext))
                        {
                            OperationEnabled = true;
                            ModelSupportsExpandRanges = true;
                            // Range expansion is withdrawn again when the parametric context's
                            // parameter cache reports a random variable.
                            DataReference containerRef = Commands.Addin.GetSourceEntity(_queryContext, modelRef.Container, "ParametricContext");
                            if (containerRef != null)
                            {
                                ParametricContextDataObject parametricContext = ((Core.IExecutionContext)_queryContext).Project.Bind<ParametricContextDataObject>(containerRef);
                                if (parametricContext != null)
                                {
                                    ParameterDataCache parameterDataCache = parametricContext.ParameterDataCache;
                                    if (parameterDataCache != null &&
                                        parameterDataCache.HasRandomVariable)
                                    {
                                        ModelSupportsExpandRanges = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    var customRSModel = _model as ResponseSurfaceModelDataObject;
                    if (null != customRSModel)
                    {
                        // Response-surface models show refinement import, enabled only for the
                        // Custom refinement type, and verification import, enabled whenever shown;
                        // design-point import stays hidden for them.
                        if (_type == enumPointTypes.RefinementPoint)
                        {
                            OperationVisible = true;
                            if (ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.Custom ==
                                customRSModel.RefinementType)
                            {
                                OperationEnabled = true;
                            }
                        }
                        else if (_type == enumPointTypes.VerificationPoint)
                        {
                            OperationVisible = true;
                            OperationEnabled = true;
                        }
                    }
                }
            }
        }
    }
}
