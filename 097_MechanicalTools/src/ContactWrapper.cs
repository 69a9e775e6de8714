/*
 * Exposes a Mechanical contact-region automation object through the read-only properties of the
 * dual-scoped contact interface, reading every value from the wrapped object on each access
 * instead of caching it. The geometry getters pick their source from the contact's define-by mode.
 * The breakability getter chooses stress-based or force-based limits. Quantities carry the unit
 * string of the current consistent unit system. Command editors are wrapped one by one into
 * CommandEditorWrapper instances.
 */
using System.Collections.Generic;
using Melmedex.ACT.Common;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.Core.Units;
using Melmedex.Common.Interop.WBUnitTypes;
using DSObjectTypes = Melmedex.Common.Interop.DSObjectTypes;
using DSContObjAuto = Melmedex.Common.Interop.DSObjectsAuto.IDSContactRegionAuto;
using DSCollectionAuto = Melmedex.Common.Interop.DSObjectsAuto.IDSCollectionAuto;
using DSCommandEditorAuto = Melmedex.Common.Interop.DSObjectsAuto.IDSCommandEditorAuto;

namespace MechanicalTools
{
    public class ContactWrapper : DataObjectWrapper, IDualScopedContactDataObject
    {
        /// <summary>
        /// Null when the object passed to the constructor is not a contact-region automation
        /// object; every getter that reads it then throws a NullReferenceException.
        /// </summary>
        DSContObjAuto _contactObj;
        MechanicalExtensionAPI _main;

        //Common Units
        WBUnitCategoryType stressunitcategory = WBUnitCategoryType.WB_UNITCATEGORY_STRESS;
        WBUnitCategoryType forceunitcategory = WBUnitCategoryType.WB_UNITCATEGORY_FORCE;
        WBUnitCategoryType lengthunitcategory = WBUnitCategoryType.WB_UNITCATEGORY_LENGTH;

        /// <summary>
        /// internalObj is also handed to the base wrapper, which serves the PropertyValue lookups
        /// that the geometry getters use.
        /// </summary>
        public ContactWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            _contactObj = internalObj as DSContObjAuto;
            _main = main;
        }

        /// <summary>
        /// Source side of the contact. With geometry selection, the "SourceGeometry" property value
        /// is cast to SelectionInfo. With component selection, the source component selection is
        /// wrapped as a NamedSelection. Any other mode yields a new GeometryEntities SelectionInfo
        /// instead of null.
        /// </summary>
        public ISelectionInfo MobileGeometry
        {
            get
            {
                var definitionType = _contactObj.GeometryDefineBy;
                switch (definitionType)
                {
                    case DSObjectTypes.DSGeometryDefineByType.DSGEOMETRYDEFINEBY_GEOMETRYSELECTION:
                         {
                            return (SelectionInfo)(base.PropertyValue("SourceGeometry"));
                        }

                    case DSObjectTypes.DSGeometryDefineByType.DSGEOMETRYDEFINEBY_COMPONENTSELECTION:
                         {
                            var namedSelection = new NamedSelection(_main, _contactObj.SourceComponentSelection);
                            return namedSelection;
                        }
                     default:
                        {
                            return new SelectionInfo(SelectionTypeEnum.GeometryEntities);
                        }
                }
            }
        }

        /// <summary>
        /// Target side, mirroring MobileGeometry: it reads "TargetGeometry" or the target component
        /// selection, with the same GeometryEntities fallback.
        /// </summary>
        public ISelectionInfo ReferenceGeometry
        {
            get
            {
                var definitionType = _contactObj.GeometryDefineBy;
                switch (definitionType)
                {
                    case DSObjectTypes.DSGeometryDefineByType.DSGEOMETRYDEFINEBY_GEOMETRYSELECTION:
                        {
                            return (SelectionInfo)(base.PropertyValue("TargetGeometry"));

                        }
                    case DSObjectTypes.DSGeometryDefineByType.DSGEOMETRYDEFINEBY_COMPONENTSELECTION:
                        {
                            var namedSelection = new NamedSelection(_main, _contactObj.TargetComponentSelection);
                            return namedSelection;
                        }
                    default:
                        {
                            return new SelectionInfo(SelectionTypeEnum.GeometryEntities);
                        }
                }
            }
        }

        public ContactTypeEnum ContactType
        {
            get { return _contactObj.ContactType; }
        }

        /// <summary>
        /// Read from the SymmetricContact property of the contact object.
        /// </summary>
        public ContactBehaviorEnum ContactBehavior
        {
            get { return _contactObj.SymmetricContact; }
        }

        public ContactFormulationEnum ContactFormulation
        {
            get { return _contactObj.ContactFormulation; }
        }

        public BreakabilityCriteriaEnum BreakabilityCriteria
        {
            get { return _contactObj.BondedBreakable; }
        }

        public double FrictionCoefficient
        {
            get { return _contactObj.FrictionCoeff; }
        }

        public double DynamicFrictionCoefficient
        {
            get { return _contactObj.DynamicFrictionCoefficient; }
        }

        public double DecayFrictionConstant
        {
            get { return _contactObj.DecayFrictionConstant; }
        }

        /// <summary>
        /// Stress-based criteria pair the normal and shear limits with the current stress unit. For
        /// example, a limit of 50 with unit string "MPa" becomes Quantity(50, "MPa"), while both
        /// exponents stay "Dimensionless". Force-based criteria do the same with the force unit.
        /// Any other criterion returns null, so callers must check before use. BreakabilityCriteria
        /// is read from the contact object once per comparison.
        /// </summary>
        public IContactBreakability ContactBreakability
        {
            get
            {
                if (BreakabilityCriteria == BreakabilityCriteriaEnum.StressBased)
                {
                    var currentstressUnit = UnitsLayer.CurrentConsistentUnitString(_main, stressunitcategory);
                    var normalstresslimit = new Quantity(_contactObj.NormalStressLimit, currentstressUnit);
                    var shearstresslimit = new Quantity(_contactObj.ShearStressLimit, currentstressUnit);
                    var normalstressexponent = new Quantity(_contactObj.NormalStressExponent, "Dimensionless");
                    var shearstressexponent = new Quantity(_contactObj.ShearStressExponent, "Dimensionless");
                    return new ContactStressBreakability(normalstressexponent, normalstresslimit, shearstressexponent, shearstresslimit);
                }
                else if (BreakabilityCriteria == BreakabilityCriteriaEnum.ForceBased)
                {
                    var currentforceUnit = UnitsLayer.CurrentConsistentUnitString(_main, forceunitcategory);
                    var normalforcelimit = new Quantity(_contactObj.NormalForceLimit, currentforceUnit);
                    var shearforcelimit = new Quantity(_contactObj.ShearForceLimit, currentforceUnit);
                    var normalforceexponent = new Quantity(_contactObj.NormalForceExponent, "Dimensionless");
                    var shearforceexponent = new Quantity(_contactObj.ShearForceExponent, "Dimensionless");
                    return new ContactForceBreakability(normalforceexponent, normalforcelimit, shearforceexponent, shearforcelimit);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Both coordinate systems are new Cartesian instances on every access; nothing is read
        /// from the contact object.
        /// </summary>
        public ICoordinateSystem ReferenceCoordinateSystem
        {
            get { return new CoordinateSystem(CoordinateSystemTypeEnum.Cartesian); }
        }

        public ICoordinateSystem MobileCoordinateSystem
        {
            get { return new CoordinateSystem(CoordinateSystemTypeEnum.Cartesian); }
        }

        /// <summary>
        /// Pairs the bonded maximum offset with the current length unit string.
        /// </summary>
        public Quantity MaximumOffset
        {
            get
            {
                var currentlengthUnit = UnitsLayer.CurrentConsistentUnitString(_main, lengthunitcategory);
                return new Quantity(_contactObj.BondedMaximumOffset, currentlengthUnit);
            }
        }

        public ShellFaceTypeEnum ContactShellFace
        {
            get { return _contactObj.ContactShellFaceEnum; }
        }

        public ShellFaceTypeEnum TargetShellFace
        {
            get { return _contactObj.TargetShellFaceEnum; }
        }

        /// <summary>
        /// Returns null when the contact has no command-editor collection or the collection is not
        /// a DSCollectionAuto. Otherwise it returns a new list, which is empty when the collection
        /// holds no items.
        /// </summary>
        public List<ICommandEditor> CommandEditors
        {
            get
            {
                List<ICommandEditor> returnlist = new List<ICommandEditor>();
                if (_contactObj.CommandEditors != null)
                {
                    DSCollectionAuto CommandEditorscollection = _contactObj.CommandEditors as DSCollectionAuto;
                    if (CommandEditorscollection != null)
                    {
                        // The automation collection is indexed from 1, so p runs from 1 to Count
                        // inclusive.
                        for (int p = 1; p <= CommandEditorscollection.Count; p++)
                        {
                            // An item that is not a command-editor object becomes null here but is
                            // still wrapped and added to the list.
                            DSCommandEditorAuto commandeditor = CommandEditorscollection[p] as DSCommandEditorAuto;
                            CommandEditorWrapper wrapper = new CommandEditorWrapper(_main, commandeditor);
                            returnlist.Add(wrapper);
                        }
                        return returnlist;
                    }
                }
                return null;
            }
        }

        public bool Suppressed
        {
            get { return _contactObj.Suppressed; }
        }
    }
}
