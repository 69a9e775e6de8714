/*
 * Exposes a beam connection's interop object through IBeamConnectionDataObject and reads every
 * value from the wrapped object on each property access, with no caching. Geometry selections
 * become new RemotePoint objects. Coordinate-system selections are matched by Id against the
 * Mechanical data model, with 0 standing for the global system. The radius becomes a circular
 * section in the current consistent unit system, and applied-by settings map onto attachment
 * kinds.
 */
using Melmedex.ACT.Common;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Core.Units;
using System.Linq;

namespace MechanicalTools
{
    public class BeamConnectionWrapper : DataObjectWrapper, IBeamConnectionDataObject
    {
        /// <summary>
        /// Set by the constructor with an as-cast of the same object handed to the base wrapper;
        /// every getter below reads through it.
        /// </summary>
        IDSBeamConnectionAuto _beamObj;
        /// <summary>
        /// Kept to reach the data model and unit settings, and to construct RemotePoint objects.
        /// </summary>
        MechanicalExtensionAPI _main;
        public BeamConnectionWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            _beamObj = internalObj as IDSBeamConnectionAuto;
            _main = main;
        }

        public ISelectionInfo ReferenceGeometry
        {
            get
            {
                // A new RemotePoint is built from the integer selection id on each access, so
                // repeated reads give distinct instances for the same selection.
                var info = new RemotePoint(_main, (int)_beamObj.ReferenceRemotePointSelection);
                return info;
            }
        }

        public ISelectionInfo MobileGeometry
        {
            get
            {
                var info = new RemotePoint(_main, (int)_beamObj.MobileRemotePointSelection);
                return info;
            }
        }

        public ICoordinateSystem ReferenceCoordinateSystem
        {
            get
            {
                // When DataModel is not a MechanicalDataModel, the cast yields null and the getter
                // returns null.
                MechanicalDataModel dataModel = _main.DataModel as MechanicalDataModel;

                if (dataModel != null)
                {
                    // A selection of 0 asks for the global system; if no system reports IsGlobal,
                    // the lookup falls through to an Id match on 0.
                    if (_beamObj.ReferenceCoordinateSystemSelection == 0)
                    {
                        var coordinateSystem = dataModel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                        if (coordinateSystem != null)
                            return coordinateSystem;
                    }
                    // Example: a selection of 7 returns the system whose Id is 7, or null when
                    // none matches, since List.Find returns the default value.
                    return dataModel.CoordinateSystems.ToList().Find(o => o.Id == _beamObj.ReferenceCoordinateSystemSelection);
                }
                return null;
            }
        }

        public ICoordinateSystem MobileCoordinateSystem
        {
            get
            {
                // Resolves the same way as ReferenceCoordinateSystem: selection 0 prefers the
                // global system, and otherwise the result is the Id match or null.
                MechanicalDataModel dataModel = _main.DataModel as MechanicalDataModel;
                // Here dataModel is checked for null before it is used, so a missing
                // MechanicalDataModel returns null.
                if (dataModel != null && _beamObj.MobileCoordinateSystemSelection == 0)
                {
                    var coordinateSystem = dataModel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                    if (coordinateSystem != null)
                        return coordinateSystem;
                }
                if (dataModel != null)
                {
                    return dataModel.CoordinateSystems.ToList().Find(o => o.Id == _beamObj.MobileCoordinateSystemSelection);
                }
                return null;
            }
        }

        public string MaterialName
        {
            get
            {
                return _beamObj.MaterialName;
            }
        }

        /// <summary>
        /// Circular beam section for now
        /// </summary>
        public IAAPBeamSection Section
        {
            get
            {
                Melmedex.Common.Interop.WBUnitTypes.WBUnitCategoryType LengthUnitCategory = Melmedex.Common.Interop.WBUnitTypes.WBUnitCategoryType.Length;

                var radius_internalUnit = _beamObj.Radius;


                // The radius is treated as a length, converted from internal units into the
                // current consistent system and paired with that system's length unit string, so
                // the number and the unit agree.
                var radius_dnKernelUnit = UnitsLayer.ConvertToConsistentUnitSystem(radius_internalUnit, _main, LengthUnitCategory);
                var cUnit = UnitsLayer.CurrentConsistentUnitString(_main, LengthUnitCategory);
                var radius = new Quantity(radius_dnKernelUnit, cUnit);
                // Uses the Quantity constructor, so the section wraps no IBeamSection and its
                // Radius getter returns this quantity unchanged.
                return new CircularSection(radius);
            }
        }

        public AttachmentTypeEnum MobileGeometryAttachment
        {

            get
            {
                // WeakRigid maps to direct attachment and StrongRigid to remote attachment; None
                // and any other value give UnknownAttachment.
                switch (_beamObj.MobileAppliedBy)
                {
                    case DSRemoteApplicationType.rappliedbyWeakRigid:
                        return AttachmentTypeEnum.DirectAttachment;

                    case DSRemoteApplicationType.rappliedbyNone:
                        return AttachmentTypeEnum.UnknownAttachment;

                    case DSRemoteApplicationType.rappliedbyStrongRigid:
                        return AttachmentTypeEnum.RemoteAttachment;

                    default:
                        return AttachmentTypeEnum.UnknownAttachment;
                }
            }
        }

        public AttachmentTypeEnum ReferenceGeometryAttachment
        {
            get
            {
                // Uses the same mapping as MobileGeometryAttachment, applied to the reference
                // side.
                switch (_beamObj.ReferenceAppliedBy)
                {
                    case DSRemoteApplicationType.rappliedbyWeakRigid:
                        return AttachmentTypeEnum.DirectAttachment;

                    case DSRemoteApplicationType.rappliedbyNone:
                        return AttachmentTypeEnum.UnknownAttachment;

                    case DSRemoteApplicationType.rappliedbyStrongRigid:
                        return AttachmentTypeEnum.RemoteAttachment;

                    default:
                        return AttachmentTypeEnum.UnknownAttachment;
                }
            }
        }



        public DualConnectionScopingType ScopingType
        {
            get
            {
                return _beamObj.ScopingType;
            }
        }

        public bool Suppressed
        {
            get
            {
                return _beamObj.Suppressed;

            }
        }
    }
}
