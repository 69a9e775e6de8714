using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop;
using Melmedex.Common.Interop.MelvirenMaterial;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MechanicalTools
{
    public class SpringWrapper : DataObjectWrapper, ISpringDataObject, IDualScopedDataObject, IDataObject, IDualAttachedDataObject
    {
        private IDSSpringAuto mSpringObj;
        private MechanicalExtensionAPI mMain;

        public SpringWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            mSpringObj = internalObj as IDSSpringAuto;
            mMain = main;
        }

        /// <summary>
        /// The geometry to be used as the "Reference" in the spring definition.
        /// </summary>        
        public ISelectionInfo ReferenceGeometry
        {
            get
            {
                // A new remote point is built on each read from the stored selection id, so
                // repeated reads give separate objects.
                var remotepoint = new RemotePoint(mMain, (int)mSpringObj.ReferenceRemotePointSelection);
                return remotepoint;
            }
        }
        
        /// <summary>
        /// The geometry to be used as the "Mobile" in the spring definition.
        /// </summary>        
        public ISelectionInfo MobileGeometry
        {
            get
            {
                var remotepoint = new RemotePoint(mMain, (int)mSpringObj.MobileRemotePointSelection);
                return remotepoint;
            }
        }

        /// <summary>
        /// The Coordinate System to use for measuring the position of the reference point.
        /// </summary>        
        public ICoordinateSystem ReferenceCoordinateSystem
        {
            get
            {
                var datamodel = mMain.DataModel as MechanicalDataModel;
                if (datamodel != null)
                {
                    // A selection id of zero means the global system. If no global system is
                    // found, the lookup falls back to a system whose Id is zero, and that gives
                    // null when there is none.
                    if (mSpringObj.ReferenceCoordinateSystemSelection == 0)
                    {
                        var global = datamodel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                        if (global != null)
                            return global;
                    }
                    return datamodel.CoordinateSystems.ToList()
                        .Find(o => o.Id == mSpringObj.ReferenceCoordinateSystemSelection);
                }
                // Null is returned when the data model is not a Mechanical data model.
                return null;
            }
        }

        /// <summary>
        /// The Coordinate System to use for measuring the position of the mobile point.
        /// </summary>        
        public ICoordinateSystem MobileCoordinateSystem
        {
            get
            {
                var datamodel = mMain.DataModel as MechanicalDataModel;
                if (datamodel != null)
                {
                    // This uses the same zero-means-global rule as ReferenceCoordinateSystem.
                    if (mSpringObj.MobileCoordinateSystemSelection == 0)
                    {
                        var global = datamodel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                        if (global != null)
                            return global;
                    }
                    return datamodel.CoordinateSystems.ToList()
                        .Find(o => o.Id == mSpringObj.MobileCoordinateSystemSelection);
                }
                return null;
            }
        }

        /// <summary>
        /// Linear or rotational spring.
        /// </summary>
        public SpringTypeEnum SpringType
        {
            get
            {
                return mSpringObj.SpringType;
            }
        }

        /// <summary>
        /// This flag indicates if the spring is axial.
        /// If not axial, then the spring forces are calculated between the spring
        /// points and the deformed orientation is unrestricted.
        /// </summary>
        public SpringBehaviorEnum SpringBehavior
        {
            get
            {
                return mSpringObj.SpringBehavior;
            }
        }

        /// <summary>
        /// This option specifies how a preload inside the spring is being handled in a
        /// subsequent analysis to a static structural.
        /// </summary>
        public SpringPreloadTypeEnum SpringPreload
        {
            get
            {
                return mSpringObj.SpringPreloadType;
            }
        }

        /// <summary>
        /// Stiffness.  Either a Quantity (for a linear spring), or a Variation (for a nonlinear spring)
        /// </summary>
        public object Stiffness
        {
            get
            {
                // A constant Quantity is returned when the behaviour value is zero or when no
                // nonlinear variation is set. Only a linear spring can give a Variation, so a
                // torsional spring with a variation falls through to the zero at the end.
                if (SpringBehavior == 0 ||
                    !(mSpringObj.SpringNonlinLongStiffness is ILoadVariation))
                {
                    WBUnitCategoryType cat;
                    double theValue;
                    string theUnitString;
                    if (SpringType == SpringTypeEnum.LongitudinalSpring)
                    {
                        cat = WBUnitCategoryType.LinearStiffness;
                        theValue =
                            UnitsLayer.ConvertToConsistentUnitSystem(mSpringObj.SpringLongStiffness, mMain, cat);
                        theUnitString = UnitsLayer.CurrentConsistentUnitString(mMain, cat);
                        return new Quantity(theValue, theUnitString);
                    }
                    else if (SpringType == SpringTypeEnum.TorsionalSpring)
                    {
                        cat = WBUnitCategoryType.RotationalStiffness;
                        theValue = UnitsLayer.ConvertToConsistentUnitSystem(mSpringObj.SpringTorsStiffness, mMain, cat);
                        theUnitString = UnitsLayer.CurrentConsistentUnitString(mMain, cat);
                        return new Quantity(theValue, theUnitString);
                    }
                }
                else if (SpringType == SpringTypeEnum.LongitudinalSpring &&
                         mSpringObj.SpringNonlinLongStiffness is ILoadVariation)
                {
                    var variation = mSpringObj.SpringNonlinLongStiffness as ILoadVariation;
                    return new Variation(variation, mMain);
                }

                // This fallback is a plain integer zero, not a Quantity, so callers must check the
                // type of the result.
                return 0;
            }
        }

        /// <summary>
        /// Damping.  Either a Quantity (for a linear spring), or a Variation (for a nonlinear spring)
        /// </summary>
        public object Damping
        {
            get
            {
                WBUnitCategoryType cat;
                double theValue;
                string theUnitString;
                if (SpringType == SpringTypeEnum.LongitudinalSpring)
                {
                    cat = WBUnitCategoryType.LinearDamping;
                    theValue = UnitsLayer.ConvertToConsistentUnitSystem(mSpringObj.SpringLongDamping, mMain, cat);
                    theUnitString = UnitsLayer.CurrentConsistentUnitString(mMain, cat);
                    return new Quantity(theValue, theUnitString);
                }
                else if (SpringType == SpringTypeEnum.TorsionalSpring)
                {
                    cat = WBUnitCategoryType.RotationalDamping;
                    theValue = UnitsLayer.ConvertToConsistentUnitSystem(mSpringObj.SpringTorsDamping, mMain, cat);
                    theUnitString = UnitsLayer.CurrentConsistentUnitString(mMain, cat);
                    return new Quantity(theValue, theUnitString);
                }

                // The zero fallback is tagged with the linear stiffness unit, not a damping unit.
                var zeroString = UnitsLayer.CurrentConsistentUnitString(mMain, WBUnitCategoryType.LinearStiffness);

                return new Quantity(0, zeroString);
            }
        }

        /// <summary>
        /// This option specifies the initial free length of the spring.
        /// </summary>
        public Quantity InitialLength
        {
            get
            {
                var cat = WBUnitCategoryType.Length;
                var theValue = UnitsLayer.ConvertToConsistentUnitSystem(mSpringObj.SpringLength, mMain, cat);
                var theUnitString = UnitsLayer.CurrentConsistentUnitString(mMain, cat);
                return new Quantity(theValue, theUnitString);
            }
        }

        /// <summary>
        /// Path A spring command editor source string.
        /// This option specifies the custom command snippet (if available).
        /// </summary>
        public List<ICommandEditor> CommandEditors
        {
            get
            {
                var CommandEditorList = new List<ICommandEditor>();
                if (mSpringObj.CommandEditors != null)
                {
                    var CommandEditorCollection = mSpringObj.CommandEditors as IDSCollectionAuto;
                    if (CommandEditorCollection != null)
                    {
                        // The collection is indexed from 1 to Count inclusive.
                        for (int i = 1; i <= CommandEditorCollection.Count; i++)
                        {
                            // An entry that is not a command editor is wrapped as null rather than
                            // skipped.
                            var CommandEditor = CommandEditorCollection[i] as IDSCommandEditorAuto;
                            var CommandEditorWrapper = new CommandEditorWrapper(mMain, CommandEditor);
                            CommandEditorList.Add(CommandEditorWrapper);
                        }
                        return CommandEditorList;
                    }
                }
                // Null, not an empty list, is returned when the spring has no command editor
                // collection; an empty collection gives an empty list.
                return null;
            }
        }

        /// <summary>
        /// The type of attachment definition pertaining to the mobile geometry
        /// </summary>
        public AttachmentTypeEnum MobileGeometryAttachment
        {
            get
            {
                switch (mSpringObj.MobileAppliedBy)
                {
                    case DSRemoteApplicationType.Remote:
                        // The remote setting is reported as a direct attachment, and the
                        // coordinates setting as a remote attachment, so the enum names do not
                        // line up one to one.
                        return AttachmentTypeEnum.DirectAttachment; //we have chosen to represent the API's "remote" setting as direct to more closely match the UWP
                    case DSRemoteApplicationType.Unkown:
                        return AttachmentTypeEnum.UnknownAttachment;
                    case DSRemoteApplicationType.Coordinates:
                        return AttachmentTypeEnum.RemoteAttachment; //we have chosen to represent the API's "coordinates" setting as remote to more closely match the UWP
                    default:
                        return AttachmentTypeEnum.UnknownAttachment;
                }
            }
        }

        /// <summary>
        /// The type of attachment definition pertaining to the reference geometry
        /// </summary>
        public AttachmentTypeEnum ReferenceGeometryAttachment
        {
            get
            {
                // This uses the same cross-mapping as MobileGeometryAttachment; the two must be
                // kept in step.
                switch (mSpringObj.ReferenceAppliedBy)
                {
                    case DSRemoteApplicationType.Remote:
                        return AttachmentTypeEnum.DirectAttachment; //we have chosen to represent the API's "remote" setting as direct to more closely match the UWP
                    case DSRemoteApplicationType.Unkown:
                        return AttachmentTypeEnum.UnknownAttachment;
                    case DSRemoteApplicationType.Coordinates:
                        return AttachmentTypeEnum.RemoteAttachment; //we have chosen to represent the API's "coordinates" setting as remote to more closely match the UWP
                    default:
                        return AttachmentTypeEnum.UnknownAttachment;
                }
            }
        }

        /// <summary>
        /// Specifies the type of spring definition
        /// </summary>
        public DualConnectionScopingType ScopingType
        {
            get
            {
                return mSpringObj.SpringScopingType;
            }
        }

        /// <summary>
        /// This flag informs whether an item is suppressed or not.
        /// Suppressed items are not taken into account during solution.
        /// </summary>
        public bool Suppressed
        {
            get
            {
                return mSpringObj.Suppressed;
            }
        }
    }

    public class SymmetryWrapper : DataObjectWrapper, ISymmetryDataObject, ISingleScopedDataObject, IDataObject
    {
        private IDSSymmetryGeneralAuto mSymmetryObj;
        private MechanicalExtensionAPI mMain;
        
        public SymmetryWrapper(MechanicalExtensionAPI main, object symmetry) : base(main, symmetry)
        {
            mMain = main;
            mSymmetryObj = symmetry as IDSSymmetryGeneralAuto;
        }

        /// <summary>
        /// Geometry defined by component.
        /// </summary>
        public ISelectionInfo GeometrySelection
        {
            get
            {
                DSGeometryDefineByType define = mSymmetryObj.GeometryDefineBy;
                switch (define)
                {
                    case DSGeometryDefineByType.Selection:
                        {
                            // The cast throws if the stored property is not a SelectionInfo.
                            return (SelectionInfo)PropertyValue("GeometrySelection");
                        }
                    case DSGeometryDefineByType.Component:
                        {
                            var SelectionID = mSymmetryObj.ComponentSelection;
                            // A component selection is resolved through its named-selection id.
                            var namedSelection = new NamedSelection(mMain, SelectionID);
                            return namedSelection;
                        }
                    // Any other define type gives an empty selection of type None, not null.
                    default: return new SelectionInfo(SelectionTypeEnum.None);
                }
            }
        }

        /// <summary>
        /// ICoordinateSystem associated with this data object
        /// </summary>        
        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                var datamodel = mMain.DataModel as MechanicalDataModel;
                if (datamodel != null)
                {
                    // A local coordinates value of zero means the global system, with the same
                    // fallback to an Id lookup.
                    if (mSymmetryObj.LocalCoordinates == 0)
                    {
                        var global = datamodel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                        if (global != null)
                            return global;
                    }
                    return datamodel.CoordinateSystems.ToList().Find(o => o.Id == mSymmetryObj.LocalCoordinates);
                }
                return null;
            }
        }

        /// <summary>
        /// The cell type this object is scoped to: a symmetry region is scoped to faces.
        /// </summary>
        public Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum GeometryType
        {
            get
            {
                return Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace;
            }
        }

        /// <summary>
        /// Enum giving the axis normal to the symmetry plane, used to determine which degrees of freedom to constrain on the symmetry object
        /// </summary>        
        public SymmetryNormalEnum NormalDirection
        {
            get
            {
                // This is a direct cast, so the two enums must keep matching numeric values.
                return (SymmetryNormalEnum)mSymmetryObj.SymmetryNormalDirection;
            }
        }

        /// <summary>
        /// Enum specifying the symmetery type - user defined or cyclic
        /// </summary>
        public SymmetryTypeEnum SymmetryType
        {
            get
            {
                return mSymmetryObj.SymmetryType;
            }
        }

        /// <summary>
        /// This flag informs whether an item is suppressed or not.
        /// Suppressed items are not taken into account during solution.
        /// </summary>
        public bool Suppressed
        {
            get
            {
                return mSymmetryObj.Suppressed;
            }
        }
    }

    /// <summary>
    /// This is an immutable value holder; its values are set only in the constructor.
    /// </summary>
    public class SectionLayer : ISectionLayer
    {
        public SectionLayer(Quantity offset, Quantity orientation, Quantity thickness, string materialName)
        {
            Offset = offset;
            Orientation = orientation;
            Thickness = thickness;
            Material = materialName;
        }

        /// <summary>
        /// Offset of the base of this section layer from the property's reference plane.
        /// </summary>       
        public Quantity Offset { get; private set; }

        /// <summary>
        /// Orientation, in degrees, of the specified material an clockwise direction when viewed from layer base to top.
        /// </summary>       
        public Quantity Orientation { get; private set; }

        /// <summary>
        /// Thickness of this ply or section layer.
        /// </summary>       
        public Quantity Thickness { get; private set; }

        /// <summary>
        /// Valid name of a material in engineering data.
        /// </summary>     
        public string Material { get; private set; }
    }

    /// <summary>
    /// This is the base class for composite sections, which replace Thickness and hide Offset.
    /// </summary>
    public class SimpleThicknessWrapper : DataObjectWrapper, IShellSection, ISingleScopedDataObject, IDataObject
    {
        private const WBUnitCategoryType Lengthunitcategory = WBUnitCategoryType.Length;

        private readonly MechanicalExtensionAPI _main;
        protected readonly IDSThicknessAuto ThicknessObj;

        public SimpleThicknessWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            _main = main;
            var thicknessObject = internalObj as IDSThicknessAuto;
            ThicknessObj = thicknessObject;
        }

        /// <summary>
        /// Geometry defined by component.
        /// </summary>
        public ISelectionInfo GeometrySelection
        {
            get
            {
                DSGeometryDefineByType define = ThicknessObj.GeometryDefineBy;
                switch (define)
                {
                    case DSGeometryDefineByType.Selection:
                        {
                            // The cast throws if the stored property is not a SelectionInfo.
                            return (SelectionInfo) PropertyValue("GeometrySelection");
                        }
                    case DSGeometryDefineByType.Component:
                        {
                            var SelectionID = ThicknessObj.ComponentSelection;
                            var namedSelection = new NamedSelection(_main, SelectionID);
                            return namedSelection;
                        }
                    default:
                        return new SelectionInfo(SelectionTypeEnum.None);
                }
            }
        }

        /// <summary>
        /// The cell type this object is scoped to - this will always be face for a shell section
        /// </summary>      
        public Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum GeometryType
        {
            get
            {
                return Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace;
            }
        }

        /// <summary>
        /// This option gives the type of the section - simple or composite
        /// </summary>      
        public ShellSectionTypeEnum SectionType
        {
            get
            {
                // The thickness type code is cast to the Mechanical enum; unlisted values map to
                // Unknown.
                switch ((DSThicknessType)ThicknessObj.GetThicknessType())
                {
                    case DSThicknessType.Unknown:
                        return ShellSectionTypeEnum.Unknown;
                    case DSThicknessType.Simple:
                        return ShellSectionTypeEnum.Simple;
                    case DSThicknessType.Composite:
                        return ShellSectionTypeEnum.Composite;
                    default:
                        return ShellSectionTypeEnum.Unknown;
                }

            }
        }

        /// <summary>
        /// This option selects the coordinate system to define the effect of thickness.
        /// </summary>
        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                var datamodel = _main.DataModel as MechanicalDataModel;
                if (datamodel != null)
                {
                    // A selection of zero means the global system, falling back to an Id lookup.
                    if (ThicknessObj.CoordinateSystemSelection == 0)
                    {
                        var global =
                            datamodel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                        if (global != null)
                            return global;
                    }
                    return datamodel.CoordinateSystems.ToList().Find(o => o.Id == ThicknessObj.CoordinateSystemSelection);
                }
                return null;
            }
        }

        /// <summary>
        /// This property gets the thickness of a simple shell section. It can be a constant value or a layer based variation.
        /// </summary>
        public virtual object Thickness
        {
            get
            {
                // The thickness value is either a plain number or a variation; the type is checked
                // at run time because the value can hold either.
                if (ThicknessObj.Thickness is double)
                {
                    double theValue = UnitsLayer.ConvertToConsistentUnitSystem((double)ThicknessObj.Thickness, _main,
                        Lengthunitcategory);
                    string theUnitString = UnitsLayer.CurrentConsistentUnitString(_main, Lengthunitcategory);
                    var quantity = new Quantity(theValue, theUnitString);
                    return quantity;
                }
                if (ThicknessObj.Thickness is ILoadVariation)
                {
                    // The variation is passed a factor of 1.0, so its values are used without
                    // scaling.
                    return new Variation((ILoadVariation)ThicknessObj.Thickness, _main, 1.0);
                }

                // Any other value is reported as zero in metres, not in the consistent unit string
                // used by the branches above.
                return new Quantity(0, "m");
            }
        }

        /// <summary>
        /// The distance from mid-plane measurement of this section to the associated face(s).
        /// </summary>        
        public Quantity Offset
        {
            get
            {
                double theValue = UnitsLayer.ConvertToConsistentUnitSystem(ThicknessObj.MembraneOffset, _main,
                    Lengthunitcategory);
                string theUnitString = UnitsLayer.CurrentConsistentUnitString(_main, Lengthunitcategory);
                // Mid, User and any other type return the membrane offset as it is; only Top and
                // Bottom are worked out from the thickness.
                if (ThicknessObj.ShellOffset != DSShellOffsetType.Top &&
                    ThicknessObj.ShellOffset != DSShellOffsetType.Bottom)
                {
                    var quantityoffset = new Quantity(theValue, theUnitString);
                    return quantityoffset;
                }
                // A Top or Bottom offset with a variable thickness falls through and gives zero.
                if (ThicknessObj.Thickness is double) //For now just support double and not variations.
                {
                    double totalThickness = UnitsLayer.ConvertToConsistentUnitSystem((double)ThicknessObj.Thickness, _main,
                        Lengthunitcategory);
                    if (ThicknessObj.ShellOffset == DSShellOffsetType.Top)
                    {
                        // Top gives the negative half thickness and Bottom the positive one. For
                        // example, a thickness of 2 gives -1 for Top and 1 for Bottom.
                        return new Quantity(-totalThickness / 2, theUnitString);
                    }
                    if (ThicknessObj.ShellOffset == DSShellOffsetType.Bottom)
                    {
                        return new Quantity(totalThickness / 2, theUnitString);
                    }
                }
                return new Quantity(0, theUnitString);
            }
        }

        /// <summary>
        /// This property provides the shell offset type.
        /// </summary>  
        public ShellSectionOffsetTypeEnum OffsetType
        {
            get
            {
                switch (ThicknessObj.ShellOffset)
                {
                    case DSShellOffsetType.Mid:
                        return ShellSectionOffsetTypeEnum.Mid;
                    case DSShellOffsetType.Top:
                        return ShellSectionOffsetTypeEnum.Top;
                    case DSShellOffsetType.User:
                        return ShellSectionOffsetTypeEnum.User;
                    case DSShellOffsetType.Bottom:
                        return ShellSectionOffsetTypeEnum.Bot;
                    default:
                        // Any unlisted offset type is reported as Mid.
                        return ShellSectionOffsetTypeEnum.Mid;
                }
            }
        }

        /// <summary>
        /// This flag informs whether an item is suppressed or not.
        /// Suppressed items are not taken into account during solution.
        /// </summary>
        public bool Suppressed
        {
            get
            {
                return ThicknessObj.Suppressed;
            }
        }
    }

    /// <summary>
    /// The offset and the layers are snapshots taken in the constructor.
    /// </summary>
    public class CompositeThicknessWrapper : SimpleThicknessWrapper, ICompositeSection
    {
        private const WBUnitCategoryType Lengthunitcategory = WBUnitCategoryType.Length;
        private const WBUnitCategoryType Angleunitcategory = WBUnitCategoryType.Angle;

        private MechanicalExtensionAPI _main;
        private List<ISectionLayer> _layers;
        private Quantity _quantityoffset; 

        public CompositeThicknessWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            _main = main;
            var thicknessObject = internalObj as IDSThicknessAuto;
            var composite = new List<ISectionLayer>();
            if (thicknessObject != null)
            {
                // Built once here, so this offset and the layer list are fixed for the wrapper's
                // lifetime; later edits to the section are not seen until a new wrapper is made.
                var offsetDouble = thicknessObject.MembraneOffset;
                var offsetValue = UnitsLayer.ConvertToConsistentUnitSystem(offsetDouble, _main, Lengthunitcategory);
                var offsetString = UnitsLayer.CurrentConsistentUnitString(_main, Lengthunitcategory);
                var quantityoffset = new Quantity(offsetValue, offsetString);
                if (thicknessObject.ShellOffset == DSShellOffsetType.Top)
                {
                    // Top and Bottom use half of TotalThickness, passed through the same unit
                    // conversion as the membrane offset, like the simple wrapper's Offset. For
                    // example, a total of 4 gives -2 for Top and 2 for Bottom.
                    _quantityoffset = new Quantity(-UnitsLayer.ConvertToConsistentUnitSystem(thicknessObject.TotalThickness, _main, Lengthunitcategory) / 2, offsetString);
                }
                else if (thicknessObject.ShellOffset == DSShellOffsetType.Bottom)
                {
                    _quantityoffset = new Quantity(UnitsLayer.ConvertToConsistentUnitSystem(thicknessObject.TotalThickness, _main, Lengthunitcategory) / 2, offsetString);
                }
                else if (thicknessObject.ShellOffset == DSShellOffsetType.User)
                {
                    // User and Mid both keep the converted membrane offset; any other offset type
                    // leaves the field null, so Offset then returns null.
                    _quantityoffset = quantityoffset;
                }
                else if (thicknessObject.ShellOffset == DSShellOffsetType.Mid)
                {
                    _quantityoffset = quantityoffset;
                }
                // Layers are read by zero-based index in the stored order; a count of zero gives
                // an empty list, not null.
                for (int i = 0; i < thicknessObject.ThicknessNumberLayers; i++)
                {
                    double angle = thicknessObject.get_ThicknessLayerInfoAngleByIndex(i);
                    string material = thicknessObject.get_ThicknessLayerInfoMaterialByIndex(i);
                    double thickness = thicknessObject.get_ThicknessLayerInfoThicknessByIndex(i);
                    double thicknessvalue = UnitsLayer.ConvertToConsistentUnitSystem(thickness, _main, Lengthunitcategory);
                    // The layer thickness takes the length unit string fetched for the offset,
                    // which is valid because both use the Length category.
                    var quantitythickness = new Quantity(thicknessvalue, offsetString);
                    double anglevalue = UnitsLayer.ConvertToConsistentUnitSystem(angle, _main, Angleunitcategory);
                    string angleString = UnitsLayer.CurrentConsistentUnitString(_main, Angleunitcategory);
                    var quantityangle = new Quantity(anglevalue, angleString);
                    // Every layer gets the same section-wide membrane offset, not its own position
                    // in the stack, and not the Top or Bottom value worked out above.
                    var newlayer = new SectionLayer(quantityoffset, quantityangle, quantitythickness, material);
                    composite.Add(newlayer);
                }
            }
            // When the object is not a thickness object, the list stays empty and the offset stays
            // null.
            _layers = composite;
        }
        
        /// <summary>
        /// The total thickness of this section. Usually this value is the sum of the thicknesses of all layers.
        /// </summary>        
        public override object Thickness
        {
            get
            {
                // The total thickness is converted to the active length unit and always returned
                // as a Quantity, never as a Variation.
                double theValue = UnitsLayer.ConvertToConsistentUnitSystem(ThicknessObj.TotalThickness, _main, Lengthunitcategory);
                string theUnitString = UnitsLayer.CurrentConsistentUnitString(_main, Lengthunitcategory);
                var quantity = new Quantity(theValue, theUnitString);
                return quantity;
            }
        }

        /// <summary>
        /// List of sectionlayers that make up this composite section.
        /// </summary>
        public IEnumerable<ISectionLayer> Layers
        {
           get { return _layers; }
        }

        /// <summary>
        /// The distance from mid-plane measurement of this section to the associated face(s).
        /// </summary>  
        public Quantity Offset
        {
            get
            {
                return _quantityoffset;
            }
        }

    }
}
