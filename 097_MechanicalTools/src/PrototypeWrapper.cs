/*
 * Presents a part prototype through IModelIdealization by translating the host's enumerations into
 * the interface's and turning numeric values into quantities. The stiffness behavior first checks
 * whether the active extension is named "LSDYNA". If so, and an unsuppressed ExplicitRigidBodies
 * user load lists this body's id, the result is forced to Rigid. The idealization type is derived
 * partly from that stiffness behavior. Thickness and offset take the first geometry assembly's
 * unit, or "mm" without one. Cross-section area and volume are converted through a unit category
 * that the prototype reports for a display id. Reference frame and beam section type need the
 * prototype to also implement IDSPrototype.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Mechanical.User;

using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.DSPartMgr;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Core.Units;

namespace MechanicalTools
{
    public class PrototypeWrapper : IModelIdealization
    {
        /// <summary>
        /// Wrapped prototype that every getter reads from; InternalObject hands it back unchanged.
        /// </summary>
        private IDSPrototypeAuto _proto;
        private MechanicalExtensionAPI _main;

        public PrototypeWrapper(MechanicalExtensionAPI main, 
                                IDSPrototypeAuto proto)
        {
            _proto = proto;
            _main = main;
        }

        /// <summary>
        /// Prototype ID
        /// </summary>
        public int ID { get { return _proto.ID; } }

        /// <summary>
        /// Stiffness behavior type
        /// </summary>
        public StiffnessTypeEnum StiffnessBehavior
        {
            get 
            {
                // The LS-DYNA check runs first, so a body listed in the rigid-body load reports
                // Rigid even when the prototype's own behavior is, say, Flexible.
                StiffnessTypeEnum LsDynaRigidType = this.GetLSDYNAStiffnessBehavior();

                if (LsDynaRigidType == StiffnessTypeEnum.Rigid)
                    return StiffnessTypeEnum.Rigid;

                // Prototype values not listed below map to Unknown.
                switch (_proto.StiffnessBehavior)
                {
                    case DSStiffnessBehavior.DSSTIFFBEH_BEAM:
                        return StiffnessTypeEnum.Beam;

                    case DSStiffnessBehavior.DSSTIFFBEH_RIGID:
                        return StiffnessTypeEnum.Rigid;

                    case DSStiffnessBehavior.DSSTIFFBEH_FLEXIBLE:
                        return StiffnessTypeEnum.Deformable;

                    case DSStiffnessBehavior.DSSTIFFBEH_GASKET:
                        return StiffnessTypeEnum.Gasket;

                    case DSStiffnessBehavior.DSSTIFFBEH_SUPERELEMENT:
                        return StiffnessTypeEnum.Superelement;

                    case DSStiffnessBehavior.DSSTIFFBEH_RIGID_BEAM:
                        return StiffnessTypeEnum.RigidBeam;

                    default:
                        return StiffnessTypeEnum.Unknown;
                }
            }
        }

        /// <summary>
        /// LS DYNA Stiffness behavior type
        /// </summary>
        private StiffnessTypeEnum GetLSDYNAStiffnessBehavior()
        {
            // Outside an extension named "LSDYNA" this returns Unknown, which makes
            // StiffnessBehavior use the prototype's own value.
            if (_main.Extension.Name == "LSDYNA")
            {
                // Only the first matching user object is examined. It must be a MechanicalUserLoad
                // named "ExplicitRigidBodies" that is not suppressed.
                var ExplicitRigidBodies = _main.DataModel.UserObjects.FirstOrDefault(
                    o => o is MechanicalUserLoad && o.Name == "ExplicitRigidBodies" && !((MechanicalUserLoad)o).Suppressed);

                if (ExplicitRigidBodies != null)
                {
                    // If the load's Geometry property value is not an ISelectionInfo, Info is null
                    // and the body is not treated as rigid.
                    ISelectionInfo Info =
                        ExplicitRigidBodies.Properties.GetByName("Geometry").Value as ISelectionInfo;

                    // BodyID is cast to int to compare with the selection ids. For example, BodyID
                    // 17 with Ids {5, 17} gives Rigid, and Ids {5, 9} gives Unknown.
                    if (Info != null && Info.Ids != null && Info.Ids.Any() && Info.Ids.Contains((int)this.BodyID))
                        return StiffnessTypeEnum.Rigid;
                }
            }

            return StiffnessTypeEnum.Unknown;
        }

        /// <summary>
        /// 2D element behavior type
        /// </summary>
        public Behavior2DTypeEnum Model2DType
        {
            get
            {
                // Unlisted 2D behaviors map to Unknown.
                switch (_proto.Model2DBehavior)
                {
                    case DS2DModelBehavior.DS2DB_AXI_SYMM:
                        return Behavior2DTypeEnum.AxiSymmetric;
                    case DS2DModelBehavior.DS2DB_PLANE_STRAIN:
                        return Behavior2DTypeEnum.PlaneStrain;
                    case DS2DModelBehavior.DS2DB_PLANE_STRESS:
                        return Behavior2DTypeEnum.PlaneStress;
                    case DS2DModelBehavior.DS2DB_BYBODY:
                        return Behavior2DTypeEnum.ByBody;
                    case DS2DModelBehavior.DS2DB_GEN_PLANE_STRAIN:
                        return Behavior2DTypeEnum.GeneralizedPlaneStrain;

                    default:
                        return Behavior2DTypeEnum.Unknown;
                }
            }
        }

        /// <summary>
        /// Integration type of shell and solid elements
        /// </summary>
        public IntegrationTypeEnum IntegrationType
        {
            get
            {
                // Only full and reduced integration are recognized; any other scheme maps to
                // Unknown.
                switch (_proto.BrickIntegrationScheme)
                {
                    case DSBrickIntegrationScheme.DSBIS_FULL_INT:
                        return IntegrationTypeEnum.Full;

                    case DSBrickIntegrationScheme.DSBIS_REDUCED_INT:
                        return IntegrationTypeEnum.Reduced;

                    default:
                        return IntegrationTypeEnum.Unknown;
                }
            }
        }

        /// <summary>
        /// Formulation type
        /// </summary>
        public FormulationTypeEnum FormulationType
        {
            get
            {
                // Returned as ProgramControlled without consulting the prototype.
                return FormulationTypeEnum.ProgramControlled;
            }
        }

        /// <summary>
        /// Idealization type
        /// </summary>
        public IdealizationTypeEnum IdealizationType
        {
            get
            {
                // The checks run in order, and each StiffnessBehavior read repeats the LS-DYNA
                // lookup. A curve with a model type other than Beam, Fluid or Pipe is neither
                // solid nor sheet, so it ends as StructuralGasket or Unknown. A solid whose
                // stiffness is Gasket skips Solid and becomes StructuralGasket.
                if (_proto.GeometryType == DSGeometryType.DSGT_CURVE)
                {
                    switch (_proto.ModelType)
                    {
                        case EPrototypeModelType.ePrototypeModelTypeBeam:
                            return IdealizationTypeEnum.Beam;
                        case EPrototypeModelType.ePrototypeModelTypeFluid:
                            return IdealizationTypeEnum.Fluid;
                        case EPrototypeModelType.ePrototypeModelTypePipe:
                            return IdealizationTypeEnum.Pipe;
                    }
                }

                // If body type is solid and stiffness behavior is not gasket, return solid
                if (_proto.GeometryType == DSGeometryType.DSGT_SOLID && 
                    this.StiffnessBehavior != StiffnessTypeEnum.Gasket)
                    return IdealizationTypeEnum.Solid;

                // If body type is surface, return shell
                if (_proto.GeometryType == DSGeometryType.DSGT_SHEET_SOLID)
                    return IdealizationTypeEnum.Shell;

                // If stiffness behavior is gasket, return structural gasket
                if (this.StiffnessBehavior == StiffnessTypeEnum.Gasket)
                    return IdealizationTypeEnum.StructuralGasket;

                // For all other case, return unknown
                return IdealizationTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// Shell's coordinate system
        /// </summary>
        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                // Same resolution as elsewhere: selection 0 prefers the global system, any other
                // value is matched by Id, and a non-mechanical data model gives null.
                if (_main.DataModel as MechanicalDataModel != null)
                {
                    var dataModel = (MechanicalDataModel)_main.DataModel;
                    if (_proto.CoordinateSystemSelection == 0)
                    {
                        var csSystem = dataModel.CoordinateSystems.ToList().Find(o => o.IsGlobal()); ;
                        if (csSystem != null)
                            return csSystem;
                    }
                    return dataModel.CoordinateSystems.ToList().Find(o => o.Id == _proto.CoordinateSystemSelection);
                }

                return null;
            }
        }

        /// <summary>
        /// Thickness for surface
        /// </summary>
        public Quantity Thickness
        {
            get 
            {
                // The raw prototype thickness is paired with the first assembly's unit, falling
                // back to "mm" when there is no assembly. Unlike the area and volume, it is not
                // converted to the consistent unit system.
                var ga = _main.DataModel.GeoData.Assemblies.FirstOrDefault();
                string unit = "mm";
                if (ga != null)
                {
                    unit = ga.Unit;
                }
                return new Quantity(_proto.Thickness, unit);
            }
        }

        /// <summary>
        /// Offset type
        /// </summary>
        public ShellSectionOffsetTypeEnum ShellOffsetType
        {
            get
            {
                // Any unlisted offset type is reported as Mid.
                switch (_proto.ShellOffsetType)
                {
                    case DSShellOffsetType.DSShellOffsetMid:
                        return ShellSectionOffsetTypeEnum.Mid;
                    case DSShellOffsetType.DSShellOffsetTop:
                        return ShellSectionOffsetTypeEnum.Top;
                    case DSShellOffsetType.DSShellOffsetUser:
                        return ShellSectionOffsetTypeEnum.User;
                    case DSShellOffsetType.DSShellOffsetBottom:
                        return ShellSectionOffsetTypeEnum.Bot;
                    default:
                        return ShellSectionOffsetTypeEnum.Mid;
                }
            }
        }

        /// <summary>
        /// Offset distance
        /// </summary>
        public Quantity ShellOffset
        {
            get 
            {
                // Uses the same unit fallback as Thickness; the offset distance is taken from
                // OffsetX.
                var ga = _main.DataModel.GeoData.Assemblies.FirstOrDefault();
                string unit = "mm";
                if (ga != null)
                {
                    unit = ga.Unit;
                }
                return new Quantity(_proto.OffsetX, unit);
            }
        }

        /// <summary>
        /// Reference frame
        /// </summary>
        public ReferenceFrameEnum ReferenceFrame
        {
            get 
            {
                // Needs the prototype to also implement IDSPrototype. If the cast fails, type
                // stays DSRefFrameNone and the result is Unknown.
                var prototype = _proto as Melmedex.Common.Interop.DSObjects.IDSPrototype;

                DSReferenceFrameType type = DSReferenceFrameType.DSRefFrameNone;
                if (prototype != null)
                {
                    // The call fills type through the ref parameter.
                    prototype.getReferenceFrame(ref type);
                }
                switch (type)
                {
                    case (DSReferenceFrameType.DSRefFrameLagrangian):
                        return ReferenceFrameEnum.Lagrangian;
                    case (DSReferenceFrameType.DSRefFrameEulerian ):
                        return ReferenceFrameEnum.Eulerian;
                    case (DSReferenceFrameType.DSRefFrameNone):
                        return ReferenceFrameEnum.Unknown;
                    default:
                        return ReferenceFrameEnum.Unknown;
                }
            }
        }                

        /// <summary>
        /// All command editors
        /// </summary>
        public List<ICommandEditor> CommandEditors
        {
            get
            {
                // Returns null when the prototype has no command-editor collection, or when it is
                // not an IDSCollectionAuto. An existing collection with no entries gives an empty
                // list instead.
                var allCommandEditors = new List<ICommandEditor>();
                if (_proto.CommandEditors != null)
                {
                    var commandEditorsColl = _proto.CommandEditors as IDSCollectionAuto;
                    if (commandEditorsColl != null)
                    {
                        // The collection is indexed from 1 through Count inclusive; a Count of 3
                        // reads items 1, 2 and 3.
                        for (int i = 1; i <= commandEditorsColl.Count; i++)
                        {
                            var editor = commandEditorsColl[i] as IDSCommandEditorAuto;
                            // Each entry is wrapped with the host API so callers work with
                            // ICommandEditor.
                            var wrapper = new CommandEditorWrapper(_main, editor);
                            allCommandEditors.Add(wrapper);
                        }
                        return allCommandEditors;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Cross section solver type
        /// </summary>
        public BeamSectionTypeEnum BeamSolverCrossSectionType
        {
            get
            {
                // A failed IDSPrototype cast or an unmapped beam type both end in Unknown.
                var prototype = _proto as Melmedex.Common.Interop.DSObjects.IDSPrototype;

                eBeamType type = eBeamType.eNone;
                if (prototype != null)
                {
                    prototype.getBeamSolverCrossSectionType(ref type);
                    switch (type)
                    {
                        case(eBeamType.eNone):
                            return BeamSectionTypeEnum.Unknown;
                        case (eBeamType.eRectangular):
                            return BeamSectionTypeEnum.Rectangular;
                        case(eBeamType.eQuadrilateral):
                            return BeamSectionTypeEnum.Quadrilateral;
                        case(eBeamType.eCircular):
                            return BeamSectionTypeEnum.Circular;
                        case(eBeamType.eTube):
                            return BeamSectionTypeEnum.TubeShaped;
                        case(eBeamType.eChannel):
                            return BeamSectionTypeEnum.ChannelShaped;
                        case (eBeamType.eZSection):
                            return BeamSectionTypeEnum.ZShaped;
                        case (eBeamType.eLSection):
                            return BeamSectionTypeEnum.LShaped;
                        case (eBeamType.eISection):
                            return BeamSectionTypeEnum.IShaped;
                        case (eBeamType.eTSection):
                            return BeamSectionTypeEnum.TShaped;
                        case (eBeamType.eHatSection):
                            return BeamSectionTypeEnum.HatShaped;
                        case (eBeamType.eHollowRectangular):
                            return BeamSectionTypeEnum.HollowRectanglar;
                        case(eBeamType.eCustom):
                            return BeamSectionTypeEnum.ArbitraryShaped;
                        case (eBeamType.eMeshSection):
                            return BeamSectionTypeEnum.MeshSection;
                    }
                }

                return BeamSectionTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// Body ID
        /// </summary>
        public uint BodyID
        {
            // The prototype's Part, cast to IPmPart, maps its TopoId to a reference id. The
            // LS-DYNA rigid-body check compares this id against the load's selection.
            get { return ((IPmPart)_proto.Part).GetReferenceId(_proto.TopoId); }
        }

        /// <summary>
        /// Component ID
        /// </summary>
        public string TransferId
        {
            get { return _proto.TransferId; }
        }

        /// <summary>
        /// Cross Section Area
        /// </summary>
        public Quantity CrossSectionArea
        {
            get
            {
                // get_DispId turns the property name into a display id. The prototype then reports
                // the unit category for that id, and the same category is used for both the
                // conversion and the unit string.
                int dispid = (int)this.get_DispId("Cross Section Area");
                WBUnitCategoryType type = (WBUnitCategoryType)_proto.get_UnitTypeByDispid(dispid);
                var AreaVal = UnitsLayer.ConvertToConsistentUnitSystem(_proto.CrossSectionArea, _main, type);
                var unit = UnitsLayer.CurrentConsistentUnitString(_main, type);
                return new Quantity(AreaVal, unit);
            }
        }

        /// <summary>
        /// Volume
        /// </summary>
        public Quantity Volume
        {
            get
            {
                    // Follows the same display-id route as CrossSectionArea, using the volume id.
                    int dispid = (int)this.get_DispId("Volume");
                    WBUnitCategoryType type = (WBUnitCategoryType)_proto.get_UnitTypeByDispid(dispid);
                    var VolVal = UnitsLayer.ConvertToConsistentUnitSystem(_proto.Volume, _main, type);
                    var unit = UnitsLayer.CurrentConsistentUnitString(_main, type);
                    return new Quantity(VolVal, unit);
            }
        }

        /// <summary>
        /// Return DisplayID
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        private kDispId_ProtoType get_DispId(string component)
        {
            // Only the two names used by this class are mapped; any other name returns DISPID_ID.
            switch (component)
            {
                case ("Cross Section Area"):
                    return kDispId_ProtoType.DISPID_CROSS_SECTION_AREA; 
                case ("Volume"):
                    return kDispId_ProtoType.DISPID_VOLUME; 
                default:
                    return kDispId_ProtoType.DISPID_ID; 
            }
        }

        /// <summary>
        /// Return internal object
        /// </summary>
        public object InternalObject
        {
            get
            {
                // Exposes the wrapped automation object itself for callers that need the
                // underlying prototype.
                return _proto;
            }
        }
    }
}
