/*
 * Wraps Mechanical load and command-editor automation objects behind the extension API interfaces.
 * It maps their native enum codes, scoping and stored values onto interface enums and unit-tagged
 * Quantity values. BoundaryLoadWrapper is the base: LoadVariation collects raw values through
 * LoadVariationHelper according to the DefineBy mode. It then converts plain numbers into the
 * current consistent unit system or wraps variations in Variation objects, and in Vector mode it
 * spreads one magnitude along the normalised component direction. HydrostaticPressureWrapper and
 * DetonationWrapper read extra fields from the same wrapped load, and HydrostaticAcceleration
 * reads back through LoadVariation. The wrapper getters recompute from the wrapped object on each
 * call and cache nothing, while the two breakability classes simply hold four fixed quantities
 * each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Mechanical;
using Melmedex.Core.Units;
using Melmedex.Common.Interop.MelvirenMaterial;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.WBUnitTypes;
using ExtAPI = Melmedex.ACT.Mechanical.MechanicalExtensionAPI;

namespace MechanicalTools

{
    #region BoundaryLoadWrapper

    /// <summary>
    /// Generic Load object wrapper
    /// </summary>
    public class  BoundaryLoadWrapper : DataObjectWrapper, IBoundaryLoadDataObject
    {
        #region Private variables

        /// <summary>
        /// Set once in the constructor by an as-cast, so it is null when internalObj does not
        /// implement IDSLoadAuto; the derived wrappers read their extra fields from this same
        /// object.
        /// </summary>
        protected IDSLoadAuto _loadObj;
        /// <summary>
        /// API handle used for unit conversion, for building RemotePoint and NamedSelection objects
        /// and for reaching the data model.
        /// </summary>
        protected MechanicalExtensionAPI _main;

        #endregion

        #region Public Constructors

        /// <summary>
        /// creates a Wrapper for generic boundary loads
        /// </summary>
        /// <param name="main"></param>
        /// <param name="internalObj"></param>
        public  BoundaryLoadWrapper(MechanicalExtensionAPI main, object internalObj)
            : base(main, internalObj)
        {
            _loadObj = internalObj as IDSLoadAuto;
            _main = main;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Picks the selection source from GeometryDefineBy. Remote scoping with a point id above
        /// zero, and RemoteAndTransfer, build a RemotePoint; Remote with no point id falls back to
        /// the base wrapper's stored GeometrySelection property. Component scoping builds a
        /// NamedSelection from the component id, and any other mode gives an empty
        /// geometry-entities selection. A new object is built on every call.
        /// </summary>
        public ISelectionInfo GeometrySelection
        {
            get
            {
                switch (_loadObj.GeometryDefineBy)
                {
                    case DSGeometryDefineByType.Remote:
                        if (_loadObj.RemotePointSelection > 0)
                        {
                            var iD = (int)_loadObj.RemotePointSelection;
                            var mpr = new RemotePoint(_main, iD);
                            return mpr as ISelectionInfo;
                        }
                        else
                        {
                            // Remote scoping whose point id is zero or less is treated as direct
                            // geometry and read from the generic property store.
                            var sel = (SelectionInfo)PropertyValue("GeometrySelection");
                            return sel;
                        }

                    case DSGeometryDefineByType.Component:
                        {
                            var id = _loadObj.ComponentSelection;
                            var ns = new NamedSelection(_main, id);
                            return ns;

                        }

                    case DSGeometryDefineByType.RemoteAndTransfer:
                        {
                            // Here the RemotePoint is built from the id as it stands, with no
                            // fallback branch.
                            var iD = (int)_loadObj.RemotePointSelection;
                            var mpr = new RemotePoint(_main, iD);
                            return mpr as ISelectionInfo;
                        }

                    default:
                        return new SelectionInfo(SelectionTypeEnum.GeometryEntities);
                }
            }
        }

        /// <summary>
        /// Four solver boundary-condition codes are mapped explicitly, for example direction
        /// boundaries to StructuralPressure and the none code to Unknown. Every other code is cast
        /// straight into BoundaryLoadTypeEnum, so those codes rely on the two enums sharing numeric
        /// values.
        /// </summary>
        public BoundaryLoadTypeEnum BoundaryLoadType
        {
            get
            {
                if (_loadObj.MelvirenBCType == (uint)melvirenBCType_enum.melvirenBCVar_DIRECTION_BOUNDARIES)
                    return BoundaryLoadTypeEnum.StructuralPressure;

                if (_loadObj.MelvirenBCType == (uint)melvirenBCType_enum.melvirenBCVar_CONVECTION_BOUNDARIES)
                    return BoundaryLoadTypeEnum.StructuralConvection;
                if (_loadObj.MelvirenBCType == (uint)melvirenBCType_enum.melvirenBCVar_TEMPERATURE_BOUNDARIES)
                    return BoundaryLoadTypeEnum.StructuralTemperature;
                if (_loadObj.MelvirenBCType == (uint)melvirenBCType_enum.melvirenBCVar_NONE_BOUNDARIES)
                    return BoundaryLoadTypeEnum.Unknown;
                return (BoundaryLoadTypeEnum)(uint)_loadObj.MelvirenBCType;
            }
        }

        /// <summary>
        /// Converts the load's scoping type. Line bodies become edges, and both vertices and nodes
        /// become GeoVertex. Bodies and every other scoping give GeoUnknown.
        /// </summary>
        public GeoCellTypeEnum GeometryType
        {
            get
            {
                var type = _loadObj.ScopedType;
                switch ((DSScopingType)type)
                {
                    case DSScopingType.TypeFace:
                        return GeoCellTypeEnum.GeoFace;
                    case DSScopingType.TypeLineBody:
                        return GeoCellTypeEnum.GeoEdge;
                    case DSScopingType.TypeVertex:
                        return GeoCellTypeEnum.GeoVertex;
                    case DSScopingType.TypeNode:
                        return GeoCellTypeEnum.GeoVertex;
                    default:
                        return GeoCellTypeEnum.GeoUnknown;
                }
            }
        }

        /// <summary>
        /// Threshold under which a magnitude or a constant value counts as zero; used to guard the
        /// vector normalisation and in IsNullOrZero.
        /// </summary>
        private const double Epsilon = 1e-300;

        /// <summary>
        /// One-to-one translation of the load's DefineBy mode; any unlisted mode maps to Unknown.
        /// </summary>
        public BoundaryLoadDefinitionTypeEnum BoundaryLoadDefinitionType
        {
            get
            {
                var def = _loadObj.DefineBy;
                switch (def)
                {
                    case DefineByType.Normal: return BoundaryLoadDefinitionTypeEnum.NormalTo;
                    case DefineByType.Vectors: return BoundaryLoadDefinitionTypeEnum.Vector;
                    case DefineByType.Components: return BoundaryLoadDefinitionTypeEnum.Components;
                    case DefineByType.XComponent: return BoundaryLoadDefinitionTypeEnum.ComponentX;
                    case DefineByType.Ycomponent: return BoundaryLoadDefinitionTypeEnum.ComponentY;
                    case DefineByType.ZComponent: return BoundaryLoadDefinitionTypeEnum.ComponentZ;
                    default: return BoundaryLoadDefinitionTypeEnum.Unknown;
                }
            }
        }

        #endregion

        #region Public Methods

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps a component name to the load's dispatch id, which LoadVariation uses to ask the
        /// load for that value's unit category. Every key that LoadVariationHelper can produce has
        /// an entry here, and unknown names give 0.
        /// </summary>
        protected kDispId_Load get_DispId(string component)
        {
            switch (component)
            {
                case "Magnitude":
                    return kDispId_Load.kDispId_LoadMag;
                case "ComponentX":
                    return kDispId_Load.kDispId_LoadCompX;
                case "ComponentY":
                    return kDispId_Load.kDispId_LoadCompY;
                case "ComponentZ":
                    return kDispId_Load.kDispId_LoadCompZ;
                case "RotationComponentX":
                    return kDispId_Load.kDispId_LoadRotationCompX;
                case "RotationComponentY":
                    return kDispId_Load.kDispId_LoadRotationCompY;
                case "RotationComponentZ":
                    return kDispId_Load.kDispId_LoadRotationCompZ;
                case "FluidDensity":
                    return kDispId_Load.kDispId_LoadFluidDensity;
                default:
                    return (kDispId_Load)0;
            }
        }

        /// <summary>
        /// Collects the load's raw values into a dictionary whose keys are the property names, so
        /// they match get_DispId and getMelvirenBCLVType. Only the properties relevant to the
        /// current DefineBy mode are read, and null values are left out. An unlisted mode gives an
        /// empty dictionary.
        /// </summary>
        private Dictionary<string, object> LoadVariationHelper()
        {
            var retVal = new Dictionary<string, object>();

            DefineByType defBy = _loadObj.DefineBy;

            switch (defBy)
            {
                case DefineByType.Normal:
                    if (_loadObj.Magnitude != null)
                        retVal["Magnitude"] = _loadObj.Magnitude;
                    break;
                case DefineByType.Vectors:
                    if (_loadObj.Magnitude != null)
                        retVal["Magnitude"] = _loadObj.Magnitude;
                    if (_loadObj.ComponentX != null)
                        retVal["ComponentX"] = _loadObj.ComponentX;
                    if (_loadObj.ComponentY != null)
                        retVal["ComponentY"] = _loadObj.ComponentY;
                    if (_loadObj.ComponentZ != null)
                        retVal["ComponentZ"] = _loadObj.ComponentZ;

                    // For a rotational-velocity load in Vectors mode, the translational components
                    // just collected are dropped. Each rotation component is added only when its
                    // cast to int equals 0, and it is then stored as 0.0 rather than as the raw
                    // value.
                    if (_loadObj.MelvirenBCType == (uint)melvirenBCType_enum.melvirenBCVar_ROTATIONAL_VELOCITY_BOUNDARIES)
                    {
                        if (retVal.ContainsKey("ComponentX"))
                            retVal.Remove("ComponentX");
                        if (retVal.ContainsKey("ComponentY"))
                            retVal.Remove("ComponentY");
                        if (retVal.ContainsKey("ComponentZ"))
                            retVal.Remove("ComponentZ");

                        if (_loadObj.RotationComponentX != null && (int)_loadObj.RotationComponentX == 0)
                            retVal["RotationComponentX"] = 0.0;
                        if (_loadObj.RotationComponentY != null && (int)_loadObj.RotationComponentY == 0)
                            retVal["RotationComponentY"] = 0.0;
                        if (_loadObj.RotationComponentZ != null && (int)_loadObj.RotationComponentZ == 0)
                            retVal["RotationComponentZ"] = 0.0;
                    }

                    break;
                case DefineByType.Components:
                    if (_loadObj.Magnitude != null)
                        retVal["Magnitude"] = _loadObj.Magnitude;
                    if (_loadObj.ComponentX != null)
                        retVal["ComponentX"] = _loadObj.ComponentX;
                    if (_loadObj.ComponentY != null)
                        retVal["ComponentY"] = _loadObj.ComponentY;
                    if (_loadObj.ComponentZ != null)
                        retVal["ComponentZ"] = _loadObj.ComponentZ;
                    if (_loadObj.RotationComponentX != null)
                        retVal["RotationComponentX"] = _loadObj.RotationComponentX;
                    if (_loadObj.RotationComponentY != null)
                        retVal["RotationComponentY"] = _loadObj.RotationComponentY;
                    if (_loadObj.RotationComponentZ != null)
                        retVal["RotationComponentZ"] = _loadObj.RotationComponentZ;
                    break;
                case DefineByType.XComponent:
                    if (_loadObj.ComponentX != null)
                        retVal["ComponentX"] = _loadObj.ComponentX;
                    break;
                case DefineByType.Ycomponent:
                    if (_loadObj.ComponentY != null)
                        retVal["ComponentY"] = _loadObj.ComponentY;
                    break;
                case DefineByType.ZComponent:
                    if (_loadObj.ComponentZ != null)
                        retVal["ComponentZ"] = _loadObj.ComponentZ;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Builds the interface view of the load values. Outside Vector mode, or for a rotation
        /// load, each raw entry is converted on its own. In Vector mode the components give only a
        /// direction and the magnitude supplies the size.
        /// </summary>
        public Dictionary<string, object> LoadVariation
        {
            get
            {
                var output = new Dictionary<string, object>();

                var loadVariation = LoadVariationHelper();

                if (BoundaryLoadDefinitionType != BoundaryLoadDefinitionTypeEnum.Vector
                    || BoundaryLoadType == BoundaryLoadTypeEnum.StructuralRotation)
                {
                    foreach (var kvp in loadVariation)
                    {
                        if (kvp.Value is double)
                        {
                            // The unit category comes from the load through the dispatch id of the
                            // key. Rotational-velocity loads are forced to AngleData whatever the
                            // load reports.
                            var unitCategory =
                                (WBUnitCategoryType)_loadObj.get_UnitTypeByDispid((int)get_DispId(kvp.Key));
                            if (_loadObj.MelvirenBCType == (uint)melvirenBCType_enum.melvirenBCVar_ROTATIONAL_VELOCITY_BOUNDARIES)
                                unitCategory = WBUnitCategoryType.AngleData;
                            var siValue = ((double)kvp.Value).ConvertToConsistentUnitSystem(_main, unitCategory);
                            var stringUnit = UnitsLayer.CurrentConsistentUnitString(_main, unitCategory);
                            var q = new Quantity(siValue, stringUnit);
                            output[kvp.Key] = q;
                        }
                        // Non-numeric values that implement ILoadVariation are wrapped, with the
                        // API handle, instead of being converted; entries of any other type are
                        // not copied to the output.
                        if (kvp.Value is ILoadVariation)
                        {
                            output[kvp.Key] = new Variation(kvp.Value as ILoadVariation, _main);
                        }
                    }
                }
                else
                {
                    // Components missing from the raw values count as 0 here. Each one present is
                    // cast to double, so this path expects plain numbers for the components.
                    var xComp = 0.0;
                    var yComp = 0.0;
                    var zComp = 0.0;

                    if (loadVariation.ContainsKey("ComponentX"))
                        xComp = (double)loadVariation["ComponentX"];
                    if (loadVariation.ContainsKey("ComponentY"))
                        yComp = (double)loadVariation["ComponentY"];
                    if (loadVariation.ContainsKey("ComponentZ"))
                        zComp = (double)loadVariation["ComponentZ"];

                    // Example: components (3, 0, 4) give a magnitude of 5 and a direction of (0.6,
                    // 0, 0.8).
                    var mag = Math.Sqrt(xComp * xComp + yComp * yComp + zComp * zComp);

                    var xDir = 0.0;
                    var yDir = 0.0;
                    var zDir = 0.0;

                    // When all components are zero the direction stays (0, 0, 0), which avoids a
                    // division by zero; the outputs then become zero quantities.
                    if (Math.Abs(mag) > Epsilon)
                    {
                        xDir = xComp / mag;
                        yDir = yComp / mag;
                        zDir = zComp / mag;
                    }

                    // A missing Magnitude defaults to 1.0, so the output is then the unit
                    // direction itself. Example: Magnitude 10 with direction (0.6, 0, 0.8) gives
                    // ComponentX 6 and ComponentZ 8, both in the magnitude's consistent unit.
                    var dataValue = loadVariation.ContainsKey("Magnitude") ? loadVariation["Magnitude"] : 1.0;

                    if (dataValue is double)
                    {
                        var unitCategory = (WBUnitCategoryType)_loadObj.get_UnitTypeByDispid((int)get_DispId("Magnitude"));
                        var siValue = ((double)dataValue).ConvertToConsistentUnitSystem(_main, unitCategory);

                        var stringUnit = UnitsLayer.CurrentConsistentUnitString(_main, unitCategory);

                        var q = new Quantity(siValue, stringUnit);

                        // Only components that exist on the load get an output key, even though
                        // the missing ones took part in the normalisation as 0.
                        if (loadVariation.ContainsKey("ComponentX"))
                            output["ComponentX"] = xDir * q;
                        if (loadVariation.ContainsKey("ComponentY"))
                            output["ComponentY"] = yDir * q;
                        if (loadVariation.ContainsKey("ComponentZ"))
                            output["ComponentZ"] = zDir * q;

                    }

                    // A tabular or function magnitude is split into one Variation per component,
                    // each scaled by its direction cosine. A magnitude that is neither a double
                    // nor a variation leaves the output empty.
                    var varTmp = dataValue as ILoadVariation;

                    if (varTmp != null)
                    {
                        if (loadVariation.ContainsKey("ComponentX"))
                            output["ComponentX"] = new Variation(varTmp, _main, xDir);
                        if (loadVariation.ContainsKey("ComponentY"))
                            output["ComponentY"] = new Variation(varTmp, _main, yDir);
                        if (loadVariation.ContainsKey("ComponentZ"))
                            output["ComponentZ"] = new Variation(varTmp, _main, zDir);
                    }
                }

                return output;
            }
        }

        /// <summary>
        /// A selection id of 0 means the global system, so the global coordinate system is searched
        /// for first. If none is found, or the id is not 0, the system whose Id equals the
        /// selection is returned. The result is null when the data model is not a
        /// MechanicalDataModel or when nothing matches.
        /// </summary>
        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                var dm = _main.DataModel as MechanicalDataModel;
                if (dm != null)
                {
                    if (_loadObj.CoordinateSystemSelection == 0)
                    {
                        var cs =
                            dm.CoordinateSystems.ToList<ICoordinateSystem>().Find(o => MeshDataExtensionMethods.IsGlobal(o));
                        if (cs != null)
                            return cs;
                    }
                    return dm.CoordinateSystems.ToList<ICoordinateSystem>().Find(o => o.Id == _loadObj.CoordinateSystemSelection);
                }
                return null;
            }
        }

        /// <summary>
        /// Asks the load how the named component is presented (for example Constant), via its
        /// component slot from getMelvirenBCLVType.
        /// </summary>
        private BoundaryLoadDataViewTypeEnum get_DataViewType(string component)
        {
            var lvComponent = getMelvirenBCLVType(component);
            return (BoundaryLoadDataViewTypeEnum)_loadObj.get_DataViewType((int)lvComponent);
        }

        /// <summary>
        /// Maps property names onto the load's component slots. Several scalar-like names share the
        /// Scalar slot, CoefficientValue uses Scalar2, and the RotationX and RotationComponentX
        /// spellings name the same slot. Unknown names give None.
        /// </summary>
        private BoundaryLoadComponentTypeEnum getMelvirenBCLVType(string component)
        {
            var melvirenBCLVType = BoundaryLoadComponentTypeEnum.None;

            switch (component)
            {
                case "Magnitude":
                case "LoadData":
                case "TemperatureValue":
                case "JointConditionData":
                case "Thickness":
                case "SpringNonlinLongStiffness":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.Scalar;
                    break;
                case "CoefficientValue":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.Scalar2;
                    break;
                case "ComponentX":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.ComponentX;
                    break;
                case "ComponentY":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.ComponentY;
                    break;
                case "ComponentZ":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.ComponentZ;
                    break;
                case "RotationComponentX":
                case "RotationX":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.RotationX;
                    break;
                case "RotationComponentY":
                case "RotationY":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.RotationY;
                    break;
                case "RotationComponentZ":
                case "RotationZ":
                    melvirenBCLVType = BoundaryLoadComponentTypeEnum.RotationZ;
                    break;
            }
            return melvirenBCLVType;
        }

        /// <summary>
        /// In Vector mode the data lives on the magnitude, so the Scalar slot is always queried and
        /// the component argument is ignored. Otherwise the slot mapped from the name is queried.
        /// </summary>
        public BoundaryLoadDataType GetVariationDataType(string component)
        {
            var melvirenBCLVType = getMelvirenBCLVType(component);

            if (BoundaryLoadDefinitionType == BoundaryLoadDefinitionTypeEnum.Vector)
            {
                return (BoundaryLoadDataType)_loadObj.get_LoadVariationDataType((int)BoundaryLoadComponentTypeEnum.Scalar);
            }

            return (BoundaryLoadDataType)_loadObj.get_LoadVariationDataType((int)melvirenBCLVType);
        }

        /// <summary>
        /// Returns true only when the component is shown as Constant, appears among the raw values
        /// and has an absolute value below Epsilon. Non-constant views return false before any
        /// value is read, and the stored value is cast to double.
        /// </summary>
        public bool IsNullOrZero(string component)
        {
            var type = get_DataViewType(component);

            if (type != BoundaryLoadDataViewTypeEnum.Constant)
                return false;

            var loadVariation = LoadVariationHelper();

            return loadVariation.ContainsKey(component)
                   && Math.Abs((double)loadVariation[component]) < Epsilon;
        }

        #endregion

        #region IDataObject

        /// <summary>
        /// Passed straight through from the wrapped load on each read.
        /// </summary>
        public bool Suppressed
        {
            get { return _loadObj.Suppressed; }
        }

        #endregion

    }

    #endregion

    #region HydrostaticPressureWrapper

    /// <summary>
    /// Hydrostatic pressure load: adds fluid density, acceleration, free-surface location and shell
    /// face, all read from the same wrapped load as the base class.
    /// </summary>
    public class HydrostaticPressureWrapper : BoundaryLoadWrapper, IHydrostaticPressure
    {
        #region Constructors

        // Constructor
        public HydrostaticPressureWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Density is converted into the current consistent unit system and tagged with that
        /// system's density unit string.
        /// </summary>
        public Quantity FluidDensity
        {
            get
            {
                double value = _loadObj.FluidDensity;
                double siValue = value.ConvertToConsistentUnitSystem(_main, WBUnitCategoryType.DensityUnit);
                string unit = UnitsLayer.CurrentConsistentUnitString(_main, WBUnitCategoryType.DensityUnit);
                return new Quantity(siValue, unit);
            }
        }

        /// <summary>
        /// Each component starts at zero in the data model's consistent acceleration unit and is
        /// replaced only by a Quantity from LoadVariation. Components stored as a Variation
        /// therefore stay zero. Each LoadVariation access rebuilds the whole dictionary from the
        /// load.
        /// </summary>
        public Quantity[] HydrostaticAcceleration
        {
            get
            {
                Quantity[] vector = new Quantity[3];

                var acceleGeneralUnitSystemString = (_main.DataModel as IAnalysisDataModel).CurrentConsistentUnitFromQuantityName("Acceleration");

                Quantity valueX = new Quantity(0.0, acceleGeneralUnitSystemString);
                Quantity valueY = new Quantity(0.0, acceleGeneralUnitSystemString);
                Quantity valueZ = new Quantity(0.0, acceleGeneralUnitSystemString);

                if (LoadVariation.ContainsKey("ComponentX") && LoadVariation["ComponentX"] is Quantity)
                    valueX = LoadVariation["ComponentX"] as Quantity;
                if (LoadVariation.ContainsKey("ComponentY") && LoadVariation["ComponentY"] is Quantity)
                    valueY = LoadVariation["ComponentY"] as Quantity;
                if (LoadVariation.ContainsKey("ComponentZ") && LoadVariation["ComponentZ"] is Quantity)
                    valueZ = LoadVariation["ComponentZ"] as Quantity;

                vector[0] = valueX;
                vector[1] = valueY;
                vector[2] = valueZ;

                return vector;
            }
        }

        /// <summary>
        /// The free-surface location comes from LocationX, LocationY and LocationZ, each converted
        /// as a length and tagged with the consistent length unit.
        /// </summary>
        public Quantity[] FreeSurfaceCoordinates
        {
            get
            {
                Quantity[] vector = new Quantity[3];

                double x = _loadObj.LocationX;
                double y = _loadObj.LocationY;
                double z = _loadObj.LocationZ;

                WBUnitCategoryType unit = WBUnitCategoryType.LengthData;

                double xSI = x.ConvertToConsistentUnitSystem(_main, unit);
                double ySI = y.ConvertToConsistentUnitSystem(_main, unit);
                double zSI = z.ConvertToConsistentUnitSystem(_main, unit);

                string s = UnitsLayer.CurrentConsistentUnitString(_main, unit);

                vector[0] = new Quantity(xSI, s);
                vector[1] = new Quantity(ySI, s);
                vector[2] = new Quantity(zSI, s);

                return vector;
            }
        }

        /// <summary>
        /// Returned directly, with no conversion or mapping.
        /// </summary>
        public ShellFaceTypeEnum ShellFace
        {
            get
            {
                return _loadObj.ShellFaceEnum;
            }
        }

        #endregion
    }

    #endregion

    #region DetonationWrapper

    /// <summary>
    /// Detonation load: adds the burn option, the detonation point and the detonation time, read
    /// from the wrapped load.
    /// </summary>
    public class DetonationWrapper : BoundaryLoadWrapper, IDetonation
    {
        #region Constructors

        // Constructor
        public DetonationWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Only ExplicitFunction gives true; StepFunction and any other value give false.
        /// </summary>
        public bool InstantaneousBurnOption
        {
            get
            {
                DSInstantBurnEnum value = _loadObj.InstantBurnEnum;
                switch (value)
                {
                    case DSInstantBurnEnum.StepFunction:
                        return false;
                    case DSInstantBurnEnum.ExplicitFunction:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Same conversion as the hydrostatic free surface: three location values turned into
        /// consistent-unit length quantities.
        /// </summary>
        public Quantity[] Coordinates
        {
            get
            {
                Quantity[] vector = new Quantity[3];

                double x = _loadObj.LocationX;
                double y = _loadObj.LocationY;
                double z = _loadObj.LocationZ;

                WBUnitCategoryType unit = WBUnitCategoryType.LengthData;

                double xSI = x.ConvertToConsistentUnitSystem(_main, unit);
                double ySI = y.ConvertToConsistentUnitSystem(_main, unit);
                double zSI = z.ConvertToConsistentUnitSystem(_main, unit);

                string s = UnitsLayer.CurrentConsistentUnitString(_main, unit);

                vector[0] = new Quantity(xSI, s);
                vector[1] = new Quantity(ySI, s);
                vector[2] = new Quantity(zSI, s);

                return vector;
            }
        }

        /// <summary>
        /// The stored time is converted into the consistent time unit and tagged with that unit's
        /// string.
        /// </summary>
        public Quantity DetonationTime
        {
            get
            {
                WBUnitCategoryType unit = WBUnitCategoryType.Time;
                double value = _loadObj.DetonationTime;
                double siValue = value.ConvertToConsistentUnitSystem(_main, unit);
                string s = UnitsLayer.CurrentConsistentUnitString(_main, unit);
                return new Quantity(siValue, s);
            }
        }

        #endregion
    }

    #endregion

    #region CommandEditorWrapper

    /// <summary>
    /// Exposes a command editor object: its text can be read and written, and its suppression can
    /// be read.
    /// </summary>
    internal class CommandEditorWrapper : DataObjectWrapper, ICommandEditor
    {
        #region Private variables

        private MechanicalExtensionAPI _main;
        private IDSCommandEditorAuto _internalObj;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="main"></param>
        /// <param name="internalObj"></param>
        public CommandEditorWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            _main = main;
            // As-cast, so this is null when internalObj is not an IDSCommandEditorAuto.
            _internalObj = internalObj as IDSCommandEditorAuto;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter writes straight into the wrapped object and keeps no copy.
        /// </summary>
        public string Text
        {
            get
            {
                return _internalObj.Text;
            }
            set
            {
                _internalObj.Text = value;
            }
        }

        public bool Suppressed
        {
            get { return _internalObj.Suppressed; }
        }

        #endregion
    }

    #endregion

    #region ContactStressBreakability
    
    /// <summary>
    /// Immutable holder of contact stress-breakability settings. The exponents are dimensionless
    /// quantities and the limits are stress quantities. The internal constructor keeps the field
    /// initialisers, so all four values are zero.
    /// </summary>
    public class ContactStressBreakability : IStressBreakability, IContactBreakability
    {
        #region Private variables/constructors

        private readonly Quantity _normalstressexponent = new Quantity(0, "Dimensionless");

        private readonly Quantity _normalstresslimit = new Quantity(0, "Stress");

        private readonly Quantity _shearstressexponent = new Quantity(0, "Dimensionless");

        private readonly Quantity _shearstresslimit = new Quantity(0, "Stress");

        internal ContactStressBreakability()
        { }

        /// <summary>
        /// Overwrites all four zero defaults with the given quantities, stored as passed without
        /// any checks.
        /// </summary>
        public ContactStressBreakability
            (Quantity normalstressexponent, Quantity normalstresslimit, Quantity shearstressexponent, Quantity shearstresslimit)
        {
            _normalstressexponent = normalstressexponent;
            _normalstresslimit = normalstresslimit;
            _shearstressexponent = shearstressexponent;
            _shearstresslimit = shearstresslimit;
        }

        #endregion

        #region Public properties

        public Quantity NormalStressExponent
        {
            get { return _normalstressexponent; }
        }

        public Quantity NormalStressLimit
        {
            get { return _normalstresslimit; }
        }

        public Quantity ShearStressExponent
        {
            get { return _shearstressexponent; }
        }

        public Quantity ShearStressLimit
        {
            get { return _shearstresslimit; }
        }

        #endregion
    }

    #endregion

    #region ContactForceBreakability

    /// <summary>
    /// Force-based counterpart of ContactStressBreakability: two dimensionless exponents and two
    /// force limits, which are zero unless they are given in the public constructor.
    /// </summary>
    public class ContactForceBreakability : IForceBreakability, IContactBreakability
    {
        #region Private variables/constructors

        private readonly Quantity _normalforceexponent = new Quantity(0, "Dimensionless");

        private readonly Quantity _normalforcelimit = new Quantity(0, "Force");

        private readonly Quantity _shearforceexponent = new Quantity(0, "Dimensionless");

        private readonly Quantity _shearforcelimit = new Quantity(0, "Force");

        internal ContactForceBreakability()
        { }

        /// <summary>
        /// Overwrites all four zero defaults with the given quantities, stored as passed without
        /// any checks.
        /// </summary>
        public ContactForceBreakability
            (Quantity normalforceexponent, Quantity normalforcelimit, Quantity shearforceexponent, Quantity shearforcelimit)
        {
            _normalforceexponent = normalforceexponent;
            _normalforcelimit = normalforcelimit;
            _shearforceexponent = shearforceexponent;
            _shearforcelimit = shearforcelimit;
        }

        #endregion

        #region Public properties

        public Quantity NormalForceExponent
        {
            get { return _normalforceexponent; }
        }

        public Quantity NormalForceLimit
        {
            get { return _normalforcelimit; }
        }

        public Quantity ShearForceExponent
        {
            get { return _shearforceexponent; }
        }

        public Quantity ShearForceLimit
        {
            get { return _shearforcelimit; }
        }

        #endregion
    }

    #endregion
}
