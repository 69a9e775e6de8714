/*
 * Wraps a native acceleration load object so callers can read it through the boundary-load
 * interface: suppression state, coordinate system, definition mode and per-component values. The
 * constructor keeps the extension API handle and the native object cast to its acceleration
 * interface, and every later read goes through that cast field. LoadVariationHelper gathers the
 * raw values that the current DefineBy mode uses, and both LoadVariation and IsNullOrZero build on
 * it. LoadVariation turns plain numbers into quantities in the consistent acceleration unit and
 * native variations into Variation objects. For vector definitions it first scales the magnitude
 * by the unit direction of the components.
 */
using Melmedex.ACT.Mechanical;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Common;
using System;
using Melmedex.Core.Units;

namespace MechanicalTools
{
   /// <summary>
   /// Reports a fixed load type, body geometry and a geometry-entity selection. Every value-bearing
   /// member reads live from the native object, so each read reflects the object's current state.
   /// </summary>
   public class AccelerationWrapper : DataObjectWrapper, IBoundaryLoadDataObject
   {
       /// <summary>
       /// Threshold below which a value counts as zero. It guards the division by the component
       /// vector's length in LoadVariation and decides the result of IsNullOrZero.
       /// </summary>
       private const double Epsilon = 1.0E-300;
       /// <summary>
       /// Set with an "as" cast, and no member checks it for null, so internalObj must implement
       /// the acceleration interface for the wrapper to work.
       /// </summary>
       private Melmedex.Common.Interop.DSObjectsAuto.IDSAccelerationAuto _loadObj;

       private Melmedex.ACT.Mechanical.MechanicalExtensionAPI _main;

       public AccelerationWrapper(Melmedex.ACT.Mechanical.MechanicalExtensionAPI main, object internalObj):
           base(main,internalObj)
       {
           _loadObj = internalObj as Melmedex.Common.Interop.DSObjectsAuto.IDSAccelerationAuto;
           _main = main;
       }

       public Melmedex.ACT.Interfaces.Common.ISelectionInfo GeometrySelection
       {
           get {
               // A new selection object is built on every read and carries only the selection
               // type, not any entities taken from the load.
               return new Melmedex.ACT.Core.Utilities.SelectionInfo(Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities);
           }
       }

       public Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum GeometryType
       {
           get {
               return Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody;
           }
       }

       /// <summary>
       /// A selection of 0 asks for the global system, found by IsGlobal. If the model has no
       /// global system, the lookup falls through to a system whose Id is 0. Any other selection,
       /// such as 12, returns the system with Id 12. The result is null when no system matches or
       /// when the data model is not a MechanicalDataModel.
       /// </summary>
       public Melmedex.ACT.Interfaces.Analysis.ICoordinateSystem CoordinateSystem
       {
           get {
               MechanicalDataModel model = _main.DataModel as MechanicalDataModel;
               if (model != null) {
                   if (_loadObj.CoordinateSystemSelection == 0) {
                       var rv = model.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                       if (rv != null) {
                           return rv;
                       }
                   }
                   return model.CoordinateSystems.ToList().Find(o => o.Id == _loadObj.CoordinateSystemSelection);
               }
               return null;
           }
       }

       public bool Suppressed
       {
           get {
               return _loadObj.Suppressed;
           }
       }

       public BoundaryLoadTypeEnum BoundaryLoadType
       {
           get {
               return BoundaryLoadTypeEnum.StructuralAcceleration;
           }
       }

       public BoundaryLoadDefinitionTypeEnum BoundaryLoadDefinitionType
       {
           get {
               // Each native DefineBy value maps to one definition type, and any value not listed
               // here becomes Unknown.
               Melmedex.Common.Interop.DSObjectTypes.DefineByType loadTypeInt = _loadObj.DefineBy;
               switch (loadTypeInt) {
                   case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByNormal:
                    return BoundaryLoadDefinitionTypeEnum.NormalTo;
                   case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByVector:
                    return BoundaryLoadDefinitionTypeEnum.Vector;
                   case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByComponents:
                    return BoundaryLoadDefinitionTypeEnum.Components;
                   case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByX:
                    return BoundaryLoadDefinitionTypeEnum.ComponentX;
                   case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByY:
                    return BoundaryLoadDefinitionTypeEnum.ComponentY;
                   case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByZ:
                    return BoundaryLoadDefinitionTypeEnum.ComponentZ;
                   default:
                       return BoundaryLoadDefinitionTypeEnum.Unknown;
               }
           }
       }

       /// <summary>
       /// Maps a component name to the native property dispatch id. Any name not listed falls to
       /// the default and returns the enum's zero value.
       /// </summary>
       private Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load get_DispId(string component)
       {
           switch (component) {
               case "Magnitude":
                return Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load.PMAGNITUDE;
               case "ComponentX":
                return Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load.PCOMPX;
               case "ComponentY":
                return Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load.PCOMPY;
               case "ComponentZ":
                return Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load.PCOMPZ;
               case "RotationComponentX":
                return Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load.PROTATIONX;
               case "RotationComponentY":
                return Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load.PROTATIONY;
               case "RotationComponentZ":
                return Melmedex.Common.Interop.DSObjectsAuto.kDispId_Load.PROTATIONZ;
               default:
                return 0;
           }
       }

       /// <summary>
       /// Collects the raw values that the current mode uses. Normal gives Magnitude only, Vector
       /// and Components give Magnitude plus X, Y and Z, and each single-axis mode gives only its
       /// own component. A key is added only when its value is non-null, and an unlisted mode gives
       /// an empty dictionary. Values are stored exactly as the native object returns them, either
       /// a double or a load-variation object.
       /// </summary>
       private Dictionary<string, object> LoadVariationHelper()
       {
           var rv = new Dictionary<string, object>();
           Melmedex.Common.Interop.DSObjectTypes.DefineByType loadTypeInt = _loadObj.DefineBy;
           switch (loadTypeInt) {
               case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByNormal:
                if (_loadObj.Magnitude != null) {
                    rv["Magnitude"] = _loadObj.Magnitude;
                }
                break;
               case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByVector:
                if (_loadObj.Magnitude != null) {
                    rv["Magnitude"] = _loadObj.Magnitude;
                }
                if (_loadObj.ComponentX != null) {
                    rv["ComponentX"] = _loadObj.ComponentX;
                }
                if (_loadObj.ComponentY != null) {
                    rv["ComponentY"] = _loadObj.ComponentY;
                }
                if (_loadObj.ComponentZ != null) {
                    rv["ComponentZ"] = _loadObj.ComponentZ;
                }
                break;
               case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByComponents:
                if (_loadObj.Magnitude != null) {
                    rv["Magnitude"] = _loadObj.Magnitude;
                }
                if (_loadObj.ComponentX != null) {
                    rv["ComponentX"] = _loadObj.ComponentX;
                }
                if (_loadObj.ComponentY != null) {
                    rv["ComponentY"] = _loadObj.ComponentY;
                }
                if (_loadObj.ComponentZ != null) {
                    rv["ComponentZ"] = _loadObj.ComponentZ;
                }
                break;
               case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByX:
                if (_loadObj.ComponentX != null) {
                    rv["ComponentX"] = _loadObj.ComponentX;
                }
                break;
               case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByY:
                if (_loadObj.ComponentY != null) {
                    rv["ComponentY"] = _loadObj.ComponentY;
                }
                break;
               case Melmedex.Common.Interop.DSObjectTypes.DefineByType.dsDefineByZ:
                if (_loadObj.ComponentZ != null) {
                    rv["ComponentZ"] = _loadObj.ComponentZ;
                }
                break;
           }
           return rv;
       }

       public Dictionary<string, object> LoadVariation
       {
           get {
               Dictionary<string, object> rv = new Dictionary<string, object>();
               var loadVariations = LoadVariationHelper();
               // Outside vector mode, each entry is converted on its own, and its key stays as it
               // is.
               if (BoundaryLoadDefinitionType != BoundaryLoadDefinitionTypeEnum.Vector) {
                   foreach (var kvp in loadVariations) {
                       // An entry that is neither a double nor a load variation is dropped from
                       // the result.
                       if (kvp.Value is double) {
                           // The conversion uses the acceleration unit category for every component,
                           // including Magnitude.
                           var unitCategory = Melmedex.Common.Interop.WBUnitTypes.WBUnitCategoryType.W_Acceleration_UCT;
                           var val = UnitsLayer.ConvertToConsistentUnitSystem((double) kvp.Value, _main, unitCategory);
                           var mstring = UnitsLayer.CurrentConsistentUnitString(_main, unitCategory);
                           var mqty = new Quantity(val, mstring);
                           rv[kvp.Key] = mqty;
                       }
                       if (kvp.Value is Melmedex.Common.Interop.MelvirenMaterial.ILoadVariation) {
                           // A scale factor of 1 passes the variation through unscaled.
                           rv[kvp.Key] = new Variation((Melmedex.Common.Interop.MelvirenMaterial.ILoadVariation) kvp.Value, _main, 1);
                       }
                   }
               }
               else {
                   // In vector mode the components are cast straight to double, so they must be
                   // plain numbers here. A component with no entry counts as 0 in the direction.
                   double cx = 0;
                   double cy = 0;
                   double cz = 0;
                   if (loadVariations.ContainsKey("ComponentX")) {
                       cx = (double) loadVariations["ComponentX"];
                   }
                   if (loadVariations.ContainsKey("ComponentY")) {
                       cy = (double) loadVariations["ComponentY"];
                   }
                   if (loadVariations.ContainsKey("ComponentZ")) {
                       cz = (double) loadVariations["ComponentZ"];
                   }
                   // These are the direction cosines of the component vector. For example,
                   // components (3, 4, 0) give m = 5 and factors (0.6, 0.8, 0).
                   var m = System.Math.Sqrt(cx * cx + cy * cy + cz * cz);
                   double kx = 0;
                   double ky = 0;
                   double kz = 0;
                   // A zero-length vector leaves all factors at 0, so no division by zero happens.
                   if (System.Math.Abs(m) > Epsilon) {
                       kx = cx / m;
                       ky = cy / m;
                       kz = cz / m;
                   }
                   object mag;
                   if (loadVariations.ContainsKey("Magnitude")) {
                       mag = loadVariations["Magnitude"];
                   }
                   else {
                       // With no magnitude stored, a unit magnitude is used, so the components
                       // come out as the bare direction scaled by 1 in the acceleration unit.
                       mag = 1.0;
                   }
                   if (mag is double) {
                       var unitCategory = Melmedex.Common.Interop.WBUnitTypes.WBUnitCategoryType.W_Acceleration_UCT;
                       var val = UnitsLayer.ConvertToConsistentUnitSystem((double) mag, _main, unitCategory);
                       var mstring = UnitsLayer.CurrentConsistentUnitString(_main, unitCategory);
                       // With magnitude 10 and components (3, 4, 0), X becomes 6 and Y becomes 8
                       // in the consistent unit. A component is written only if it had a raw
                       // entry, so components absent from the native object stay absent from the
                       // result.
                       var mqty = new Quantity(val, mstring);
                       if (loadVariations.ContainsKey("ComponentX")) {
                           rv["ComponentX"] = kx * mqty;
                       }
                       if (loadVariations.ContainsKey("ComponentY")) {
                           rv["ComponentY"] = ky * mqty;
                       }
                       if (loadVariations.ContainsKey("ComponentZ")) {
                           rv["ComponentZ"] = kz * mqty;
                       }
                   }
                   // A variable magnitude is shared by all three components, and each component
                   // wraps it with its own direction factor as the scale.
                   if (mag is Melmedex.Common.Interop.MelvirenMaterial.ILoadVariation) {
                       var myLv = mag as Melmedex.Common.Interop.MelvirenMaterial.ILoadVariation;
                       if (loadVariations.ContainsKey("ComponentX")) {
                           rv["ComponentX"] = new Variation(myLv, _main, kx);
                       }
                       if (loadVariations.ContainsKey("ComponentY")) {
                           rv["ComponentY"] = new Variation(myLv, _main, ky);
                       }
                       if (loadVariations.ContainsKey("ComponentZ")) {
                           rv["ComponentZ"] = new Variation(myLv, _main, kz);
                       }
                   }
               }
               return rv;
           }
       }

       /// <summary>
       /// Maps a component name to the native component-type code. Aliases such as RotationX and
       /// RotationComponentX share one code, and an unknown name gives None.
       /// </summary>
       private BoundaryLoadComponentTypeEnum getMelvirenBCLVType(string component)
       {
           BoundaryLoadComponentTypeEnum def = BoundaryLoadComponentTypeEnum.None;
           switch (component) {
               case "Magnitude":
               case "LoadData":
               case "TemperatureValue":
               case "JointConditionData":
               case "Thickness":
               case "SpringNonlinLongStiffness":
                def = BoundaryLoadComponentTypeEnum.Scalar;
                break;
               case "CoefficientValue":
                def = BoundaryLoadComponentTypeEnum.Scalar2;
                break;
               case "ComponentX":
                def = BoundaryLoadComponentTypeEnum.ComponentX;
                break;
               case "ComponentY":
                def = BoundaryLoadComponentTypeEnum.ComponentY;
                break;
               case "ComponentZ":
                def = BoundaryLoadComponentTypeEnum.ComponentZ;
                break;
               case "RotationComponentX":
               case "RotationX":
                def = BoundaryLoadComponentTypeEnum.RotationX;
                break;
               case "RotationComponentY":
               case "RotationY":
                def = BoundaryLoadComponentTypeEnum.RotationY;
                break;
               case "RotationComponentZ":
               case "RotationZ":
                def = BoundaryLoadComponentTypeEnum.RotationZ;
                break;
           }
           return def;
       }

       private BoundaryLoadDataViewTypeEnum get_DataViewType(string component)
       {
           var componentType = getMelvirenBCLVType(component);
           // The enum goes to the native call as an int, and the returned int is cast back to the
           // data-view enum.
           return (BoundaryLoadDataViewTypeEnum) _loadObj.get_DataViewType((int) componentType);
       }

       /// <summary>
       /// Checks in order: a function-based variation gives Function, a constant one gives
       /// Constant, and anything else is Table. When the native object holds no variation for the
       /// component, the result is Constant. The variable returned through the out parameter is not
       /// used.
       /// </summary>
       public BoundaryLoadDataType GetVariationDataType(string component)
       {
           var componentType = getMelvirenBCLVType(component);
           var fromDataModel = _loadObj.get_LoadVariation((int) componentType) as Melmedex.Common.Interop.MelvirenMaterial.ILoadVariation;
           if (fromDataModel != null) {
               Melmedex.Common.Interop.MelvirenMaterial.ILoadVariationVariable loadVVar;
               var isFunction = fromDataModel.isFunction(out loadVVar);
               if (isFunction) {
                   return BoundaryLoadDataType.Function;
               }
               if (fromDataModel.isConstant()) {
                   return BoundaryLoadDataType.Constant;
               }
               return BoundaryLoadDataType.Table;
           }
           return BoundaryLoadDataType.Constant;
       }

       /// <summary>
       /// Only a constant data view can count as zero, so every other view returns false at once.
       /// The result is true only when the component has a raw entry whose absolute value is below
       /// Epsilon. A component the current mode does not collect, such as Magnitude in an X-only
       /// definition, returns false, and the cast requires the stored value to be a number.
       /// </summary>
       public bool IsNullOrZero(string component)
       {
           var dv = this.get_DataViewType(component);
           if (dv != BoundaryLoadDataViewTypeEnum.Constant) {
               return false;
           }
           var loadVariations = LoadVariationHelper();
           return loadVariations.ContainsKey(component) && (System.Math.Abs((double) loadVariations[component]) < Epsilon);
       }
   }
}
