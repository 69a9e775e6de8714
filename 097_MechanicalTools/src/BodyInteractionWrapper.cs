/*
 * Adapts a body-interaction object to the single-scoped contact data interfaces. The constructor
 * keeps the object cast to IDSBodyInteractionAuto, and most getters pass one of its fields
 * through. The rest give fixed answers: a body geometry type, a new Cartesian coordinate system,
 * symmetric behaviour and program-controlled formulation. GeometrySelection is the only getter
 * that branches, choosing its source according to how the interaction's geometry is defined.
 */
namespace MechanicalTools
{
    using Melmedex.ACT.Automation.Mechanical;
    using Melmedex.ACT.Mechanical;
    using Melmedex.ACT.Interfaces;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Interfaces.Analysis;
    using Melmedex.ACT.Interfaces.Common;
    using Melmedex.ACT.Interfaces.Geometry;
    using Melmedex.ACT.Automation.Mechanical;
    using Melmedex.ACT.Automation;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Mechanical;
    using Melmedex.ACT.Core;
    using Melmedex.ACT.Core.Utilities;
    using Melmedex.Common.Interop.MelvirenMaterial;
    using Melmedex.Common.Interop.MelvirenCoreObjects;
    using Melmedex.Common.Interop;
    using Melmedex.Common.Interop.DSObjectTypes;
    using Melmedex.Common.Interop.DSObjectsAuto;
    using Melmedex.Common.Interop.WBUnitTypes;

    public class BodyInteractionWrapper : DataObjectWrapper, ISingleScopedContactDataObject, ISingleScopedDataObject
    {
        /// <summary>
        /// Set by an as cast, so it is null unless the wrapped object implements
        /// IDSBodyInteractionAuto. Every getter that reads it needs that to hold.
        /// </summary>
        private IDSBodyInteractionAuto _bodyInteractionObj;
        /// <summary>
        /// Kept so that component-defined geometry can be turned into a NamedSelection.
        /// </summary>
        private MechanicalExtensionAPI _main;

        public BodyInteractionWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            _bodyInteractionObj = internalObj as IDSBodyInteractionAuto;
            _main = main;
        }

        /// <summary>
        /// When geometry is defined by selection, the base class's stored GeometrySelection
        /// property is cast to SelectionInfo. When it is defined by component, the component id is
        /// wrapped in a NamedSelection. Any other define-by value yields a new SelectionInfo with
        /// only the GeometryEntities type set.
        /// </summary>
        public ISelectionInfo GeometrySelection
        {
            get
            {
                var defineBy = _bodyInteractionObj.GeometryDefineBy;
                if (defineBy == DSGeometryDefineByType.DSGeometryDefineByType_ByGeomSelection)
                {
                    return (SelectionInfo)PropertyValue("GeometrySelection");
                }
                else if (defineBy == DSGeometryDefineByType.DSGeometryDefineByType_ByComponent)
                {
                    int compId = _bodyInteractionObj.ComponentSelection;
                    var selInfo = new Melmedex.ACT.Mechanical.NamedSelection(_main, compId);
                    return selInfo;
                }
                else
                {
                    return new SelectionInfo(SelectionTypeEnum.GeometryEntities);
                }
            }
        }

        public GeoCellTypeEnum GeometryType
        {
            get
            {
                return GeoCellTypeEnum.GeoBody;
            }
        }

        /// <summary>
        /// A new Cartesian system is built on every read, so two reads never return the same
        /// instance.
        /// </summary>
        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                return new Melmedex.ACT.Common.CoordinateSystem(CoordinateSystemTypeEnum.Cartesian);
            }
        }

        public ContactTypeEnum ContactType
        {
            get
            {
                return _bodyInteractionObj.ContactType;
            }
        }

        public ContactBehaviorEnum ContactBehavior
        {
            get
            {
                return ContactBehaviorEnum.Symmetric;
            }
        }

        public ContactFormulationEnum ContactFormulation
        {
            get
            {
                return ContactFormulationEnum.ProgramControlled;
            }
        }

        /// <summary>
        /// Maps the interface's single friction coefficient to the static coefficient. The dynamic
        /// coefficient and the decay constant have getters of their own below.
        /// </summary>
        public double FrictionCoefficient
        {
            get
            {
                return _bodyInteractionObj.StaticFrictionCoefficient;
            }
        }

        public double DynamicFrictionCoefficient
        {
            get
            {
                return _bodyInteractionObj.DynamicFrictionCoefficient;
            }
        }

        public double DecayFrictionConstant
        {
            get
            {
                return _bodyInteractionObj.DecayFrictionConstant;
            }
        }

        public bool Suppressed
        {
            get
            {
                return _bodyInteractionObj.Suppressed;
            }
        }
    }
}
