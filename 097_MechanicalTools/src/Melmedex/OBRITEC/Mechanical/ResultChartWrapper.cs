/*
 * Wraps a Mechanical result chart object and exposes its settings as ACT interface values. Each
 * property reads a field of the underlying IDSResultChartAuto and converts that field's enum into
 * the interface's enum, a string or a selection object. ChartSelection first checks whether the
 * chart type is one of three contact codes. If it is, ChartSelection walks the model's contact
 * group to tell a body interaction apart from a contact region; otherwise it falls back to the
 * geometry-define-by setting and then the location method. EntitySelection calls ChartSelection to
 * decide which id field to return. The only state is the two fields set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using MechanicalTools;

namespace Melmedex.OBRITEC.Mechanical
{
    /// <summary>
    /// Read-only adapter: no member writes back to the chart object, and every value is read fresh
    /// on each property access.
    /// </summary>
    public class ResultChartWrapper : DataObjectWrapper, IResulChartDataObject
    {
        private readonly MechanicalExtensionAPI _main;
        /// <summary>
        /// Typed view of the wrapped chart that every property and helper reads from.
        /// </summary>
        private readonly IDSResultChartAuto _chartObj;

        public ResultChartWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            _main = main;
            // The cast uses `as`, so the field is null when internalObj does not implement
            // IDSResultChartAuto.
            _chartObj = internalObj as IDSResultChartAuto;
        }

        /// <summary>
        /// Builds a geometry-entity selection from the chart's attached references by copying each
        /// reference's GeomReferenceId into an int array.
        /// </summary>
        private ISelectionInfo GetGeometrySelection()
        {
            var ids = _chartObj as IDSAttached;

            var reference_coll = ids.GetReferences(0, false);
            var refList = new int[reference_coll.Count];

            // The reference collection is indexed from 1, so item i goes to slot i-1; a collection
            // with Count 3 fills refList[0], [1] and [2].
            for (uint i = 1; i <= reference_coll.Count; ++i)
            {
                var ref_obj = reference_coll[i];
                refList[i-1] = (int)ref_obj.GeomReferenceId;
            }

            return new SelectionInfo(SelectionTypeEnum.GeometryEntities) { Ids = refList };
        }
        
        public ISelectionInfo GeometrySelection 
        {
            get 
            {
                var geomDefinitionBy = _chartObj.GeometryDefineBy;
                // Only direct geometry and named-selection scoping produce a populated selection;
                // in the named case the chart's ComponentSelection id is wrapped in a
                // NamedSelection.
                switch (geomDefinitionBy)
                {
                    case DSGeometryDefineByType.Geometry:
                        return GetGeometrySelection();
                    case DSGeometryDefineByType.Named:
                        var id = _chartObj.ComponentSelection;
                        var ns = new Melmedex.ACT.Mechanical.NamedSelection(_main, id);
                        return ns;
                    default:
                        break;
                }
                
                // For any other define-by kind, such as global maximum or minimum, the result is a
                // geometry selection with no ids set.
                return new SelectionInfo(SelectionTypeEnum.GeometryEntities);
            }
        }

        public GeoCellTypeEnum GeometryType 
        {
            get
            {
                var scoping_type = _chartObj.ScopedType;
                // Maps the scoping kind to a topology kind; scoping by cells is reported as
                // bodies, and any other scoping gives GeoUnknown.
                switch (scoping_type)
                {
                    case DSScopingType.Faces:
                        return GeoCellTypeEnum.GeoFace;
                    case DSScopingType.Edges:
                        return GeoCellTypeEnum.GeoEdge;
                    case DSScopingType.Vertices:
                        return GeoCellTypeEnum.GeoVertex;
                    case DSScopingType.Cells:
                        return GeoCellTypeEnum.GeoBody;

                    default:
                        return GeoCellTypeEnum.GeoUnknown;
                }

            }
        }

        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                if (_main.DataModel is MechanicalDataModel dataModel){
                    // A location coordinate system id of 0 is treated as the global system, so the
                    // global one is looked up first.
                    if (_chartObj.LocationCoordinateSystem == 0){
                        var gcs = dataModel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                        if (gcs != null){
                            return gcs;
                        }
                    }
                    // Falls back to a match on Id, which returns null when no coordinate system
                    // has that id, including id 0 when no global system was found.
                    return dataModel.CoordinateSystems.ToList().Find(o => o.Id == _chartObj.LocationCoordinateSystem);
                }
                return null;
            }
        }

        /// <summary>
        /// returns the type of result selected by the user in the chart
        /// </summary>
        public ResultChartTypeEnum ResultChartType
        {
            get
            {
                // The raw value is cast straight to the enum, so the numbering of the two enums
                // must agree.
                return (ResultChartTypeEnum)_chartObj.ResultChartType;
            }
        }

        /// <summary>
        /// Returns the orientation of a normal or shear chart
        /// </summary>
        public string Orientation
        {
            get
            {
                // The normal orientation is checked first, so a shear orientation is reported only
                // when the normal orientation is none of the six listed axes.
                switch (_chartObj.NormalOrientation)
                {
                    case NormalOrientationType.XAxis:
                        return "X Axis";
                    case NormalOrientationType.YAxis:
                        return "Y Axis";
                    case NormalOrientationType.ZAxis:
                        return "Z Axis";
                    case NormalOrientationType.XYAxis:
                        return "XY Axis";
                    case NormalOrientationType.XZAxis:
                        return "XZ Axis";
                    case NormalOrientationType.YZAxis:
                        return "YZ Axis";
                }

                // The shear orientation offers only the three two-axis planes.
                switch (_chartObj.ShearOrientation)
                {
                    case ShearOrientationType.YZAxis:
                        return "YZ Axis";
                    case ShearOrientationType.XYAxis:
                        return "XY Axis";
                    case ShearOrientationType.XZAxis:
                        return "XZ Axis";
                }

                // An empty string means neither orientation matched a listed value.
                return "";
            }
        }

        public bool Suppressed
        {
            get
            {
                var suppressState = _chartObj.Suppressed;
                return suppressState;
            }
        }

        public ChartSelectionTypeEnum ChartSelection
        {
            get
            {
                // The contact chart types take priority over every other scoping, and within them
                // a match against a body interaction id wins over a contact region.
                if (HasContactSelection())
                {
                    if (EntityIsBodyInteraction()) return ChartSelectionTypeEnum.ChartBodyInteractionSelection;

                    return ChartSelectionTypeEnum.ChartContactRegionSelection;
                }

                // Global maximum and global minimum scoping map to ChartGlobalMaximum and ChartGlobalMinimum.
                if (_chartObj.GeometryDefineBy == DSGeometryDefineByType.GlobalMaximum)
                    return ChartSelectionTypeEnum.ChartGlobalMaximum;
                // The global extremes are checked before the location method, so they override
                // whatever the location method holds.
                if (_chartObj.GeometryDefineBy == DSGeometryDefineByType.GlobalMinimum)
                    return ChartSelectionTypeEnum.ChartGlobalMinimum;

                // Unlisted location methods fall through to ChartNoSelection, the same as an
                // explicit no-selection.
                switch (_chartObj.LocationMethod)
                {
                    case DSLocationDefinitionMethod.BCFaceListSelection:
                        return ChartSelectionTypeEnum.ChartBoundaryConditionSelection;
                    case DSLocationDefinitionMethod.ContactRegionSelection:
                        return ChartSelectionTypeEnum.ChartContactRegionSelection;
                    case DSLocationDefinitionMethod.GeometrySelection:
                        return ChartSelectionTypeEnum.ChartGeometrySelection;
                    case DSLocationDefinitionMethod.NamedSelection:
                        return ChartSelectionTypeEnum.ChartNamedSelection;
                    case DSLocationDefinitionMethod.NoSelection:
                        return ChartSelectionTypeEnum.ChartNoSelection;
                    case DSLocationDefinitionMethod.SpringScopingMethod:
                        return ChartSelectionTypeEnum.ChartSpringConnectionSelection;
                    case DSLocationDefinitionMethod.RemotePointSelection:
                        return ChartSelectionTypeEnum.ChartRemotepointSelection;
                    case DSLocationDefinitionMethod.BearingConnectionSelection:
                        return ChartSelectionTypeEnum.ChartBearingConnectionSelection;
                    case DSLocationDefinitionMethod.MeshconnectionScopingMethod:
                        return ChartSelectionTypeEnum.ChartMeshconnectionSelection;
                    case DSLocationDefinitionMethod.RecfMaxPntSelName:
                        return ChartSelectionTypeEnum.ChartUserDefinedCoordinates;

                    default:
                        return ChartSelectionTypeEnum.ChartNoSelection;
                }
            }
        }

        public uint EntitySelection
        {
            get
            {
                // The id field to read depends on the selection kind worked out by ChartSelection;
                // body interactions and contact regions both read ContactRegionID.
                var selectionTypeEnum = ChartSelection;
                switch (selectionTypeEnum)
                {
                    case ChartSelectionTypeEnum.ChartBeamConnectionSelection:
                        return _chartObj.BeamConnectionSelection;
                    case ChartSelectionTypeEnum.ChartBoundaryConditionSelection:
                        return (uint)_chartObj.BoundaryConditionSelection;
                    case ChartSelectionTypeEnum.ChartContactRegionSelection:
                        return _chartObj.ContactRegionID;
                    case ChartSelectionTypeEnum.ChartBodyInteractionSelection:
                        return _chartObj.ContactRegionID;
                    case ChartSelectionTypeEnum.ChartNamedSelection:
                        return (uint)_chartObj.ComponentSelection;
                    case ChartSelectionTypeEnum.ChartRemotepointSelection:
                        return _chartObj.RemotePointSelection;
                    case ChartSelectionTypeEnum.ChartSpringConnectionSelection:
                        return _chartObj.SpringConnectionSelection;
                }

                // Selection kinds without an id field, such as geometry selection or the global
                // extremes, return 0.
                return default(uint);
            }
        }

        public ChartContactSideEnum ContactSide 
        { 
            get
            {
                var contactSide = _chartObj.ContactSide;
                // Only the two contact sides named here are recognised; any other scoping value
                // gives Unknown.
                if (contactSide == DSContactSideScoping.Slave)
                    return ChartContactSideEnum.Slave;
                if (contactSide == DSContactSideScoping.Master)
                    return ChartContactSideEnum.Master;

                return ChartContactSideEnum.Unknown;
            }
        }

        private bool HasContactSelection()
        {
            // True when the raw chart type equals one of three fixed codes; ChartSelection and
            // EntityIsBodyInteraction both use this test to choose contact handling.
            return _chartObj.ResultChartType == 186u || _chartObj.ResultChartType == 187u || _chartObj.ResultChartType == 188u;
        }

        private bool EntityIsBodyInteraction()
        {
            // Checks whether the chart's contact region id appears among the ids of the model's
            // body interactions.
            if (HasContactSelection()){
                var entityId = _chartObj.ContactRegionID;
                var bodyInteractionsIds = GetBodyInteractionsIds();
                if (bodyInteractionsIds.Any() && bodyInteractionsIds.Contains(entityId)){
                    return true;
                }
            }

            return false;
        }

        private List<uint> GetBodyInteractionsIds()
        {
            var ids = new List<uint>();

            // Follows the model's contact group into every body-interaction group and collects the
            // ID of each body interaction inside it; if any link in that chain is missing, the
            // result is empty.
            if (_main.DataModel is MechanicalDataModel dataModel){
                // The data model's internal object is expected to be a dictionary that holds the
                // automation model under the "model" key.
                var internal_dict = dataModel.InternalObject as Dictionary<string, Object>;
                if (internal_dict != null){
                    var internalModel = internal_dict["model"] as IDSModelAuto;
                    if (internalModel != null){
                        var contactGroup = internalModel.ContactGroup as IDSContactGroupAuto;
                        if (contactGroup != null){
                            var children = contactGroup.Children as IDSCollectionAuto;
                            if (children != null){
                                // Automation collections are indexed from 1, so both loops run
                                // from 1 to Count inclusive.
                                for (var i = 1; i <= children.Count; ++i){
                                    // Children of other types in the contact group are skipped, so
                                    // only body-interaction groups add ids.
                                    if (children[i] is IDSBodyInteractionGroupAuto){
                                        var bodyInteractionGroup = children[i] as IDSBodyInteractionGroupAuto;
                                        if (bodyInteractionGroup != null){
                                            var bodyInteractionList = bodyInteractionGroup.Children as IDSCollectionAuto;
                                            if (bodyInteractionList != null){
                                                for (var j = 1; j <= bodyInteractionList.Count; ++j){
                                                    var bodyInteraction = bodyInteractionList[j] as IDSBodyInteractionAuto;
                                                    if (bodyInteraction != null){
                                                        ids.Add((uint)bodyInteraction.ID);
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                            


                        }
                    }
                }

            }

            // The list is rebuilt on every call; no ids are cached.
            return ids;
        }

    }
}
