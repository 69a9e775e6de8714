/*
 * Adapts a point-mass object from the host data model to the IPointMassDataObject interface and
 * reads each value from the wrapped automation object whenever a property is requested, so nothing
 * is cached. Mass-type quantities are converted into the current consistent unit system and paired
 * with that system's unit string, so the value and the unit always agree. The geometry selection
 * depends on two things: whether the mass is distributed, and how its geometry is defined.
 * Depending on these it returns a remote point, a named selection or the selection info read
 * through the base class.
 */
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Geometry;

using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Core.Units;

using System.Linq;
using System.Collections.Generic;

namespace MechanicalTools
{
    public class PointMassWrapper : DataObjectWrapper, IPointMassDataObject
    {
        /// <summary>
        /// Private variables
        /// </summary>
        private IDSPointMassAuto _pointMassObj;
        /// <summary>
        /// Host API used for unit conversion, for looking up coordinate systems in the data model,
        /// and for constructing RemotePoint and NamedSelection results.
        /// </summary>
        private MechanicalExtensionAPI _main;

        public PointMassWrapper(MechanicalExtensionAPI main, object internalObj)
            :base(main, internalObj)
        {
            // internalObj must implement IDSPointMassAuto. The as-cast leaves the field null
            // otherwise, and every getter that reads it would then throw.
            _pointMassObj = internalObj as IDSPointMassAuto;
            _main = main;
        }

        /// <summary>
        /// Geometry selection
        /// </summary>
        public ISelectionInfo GeometrySelection
        {
            get 
            {
                bool isDistributed = false;
                isDistributed = _pointMassObj.IsDistributedMassObject;  
                                      
                // Only a distributed mass looks at GeometryDefineBy. A non-distributed mass, or a
                // define-by value not listed in the switch, falls through to the remote-point
                // result at the end.
                if (isDistributed)
                {                                        
                    var DefineByType = _pointMassObj.GeometryDefineBy;
                    switch (DefineByType)
                    {
                        case DSGeometryDefineByType.DSGDF_SURFACE_ELEM:
                            // A surface-element definition still reports a remote point when one
                            // is set (nonzero id). With id 0 it instead returns the
                            // "GeometrySelection" property value fetched through PropertyValue.
                            if (_pointMassObj.RemotePointSelection > 0)
                            {
                                uint id = _pointMassObj.RemotePointSelection;
                                // The unsigned selection id is cast to int because RemotePoint is
                                // built from an int id.
                                return new RemotePoint(_main, (int)id);
                            }
                            else
                            {
                                var selection = (SelectionInfo)PropertyValue("GeometrySelection");
                                return selection;
                            }

                        case DSGeometryDefineByType.DSGDF_NAMED_SELECTION:
                            {
                                // For a named-selection definition, ComponentSelection holds the
                                // id of the selection.
                                uint id = _pointMassObj.ComponentSelection;
                                NamedSelection ns = new NamedSelection(_main, (int)id);
                                return ns;
                            }

                        case DSGeometryDefineByType.DSGDF_REMOTE_POINT:
                            {
                                uint id = _pointMassObj.RemotePointSelection;
                                RemotePoint rpt = new RemotePoint(_main, (int)id);
                                return rpt;
                            }
                    }
                }

                // Default path for non-distributed masses: the mass is scoped through
                // RemotePointSelection.
                RemotePoint remotePoint = new RemotePoint(_main, (int)_pointMassObj.RemotePointSelection);
                return remotePoint;
            }
        }

        /// <summary>
        /// Geometry type
        /// </summary>
        public GeoCellTypeEnum GeometryType
        {
            // Reports a body cell type regardless of the wrapped object's state.
            get { return GeoCellTypeEnum.GeoBody; }
        }


        public ICoordinateSystem CoordinateSystem
        {
            get
            {
                // Resolves only when the data model is a MechanicalDataModel; otherwise returns
                // null.
                if (_main.DataModel as MechanicalDataModel != null)
                {
                    var dataModel = (MechanicalDataModel)_main.DataModel;
                    // A selection of 0 stands for the global system. If no system reports
                    // IsGlobal, the lookup falls through to the Id search with 0, and Find returns
                    // null when no system has that Id.
                    if (_pointMassObj.CoordinateSystemSelection == 0)
                    {
                        var csSystem = dataModel.CoordinateSystems.ToList().Find(o => o.IsGlobal());
                        if (csSystem != null)
                           
                            return csSystem;
                    }
                    return dataModel.CoordinateSystems.ToList().Find(o => o.Id == _pointMassObj.CoordinateSystemSelection);
                }

                return null;
            }
        }
        

        /// <summary>
        /// Point mass
        /// </summary>
        public Quantity Mass
        {
            get
            {
                WBUnitCategoryType massType = WBUnitCategoryType.WB_UNIT_QUANTITY_MASS;
                // Magnitude is converted into the consistent unit system, and the unit string
                // comes from the same mass category.
                var massValue = UnitsLayer.ConvertToConsistentUnitSystem(_pointMassObj.Magnitude, _main, massType);
                var unit = UnitsLayer.CurrentConsistentUnitString(_main, massType);
                return new Quantity(massValue, unit);

            }
        }

        /// <summary>
        /// Principal mass moments array
        /// </summary>
        public Quantity[] PrincipalMassMoments
        {
            get
            {
                WBUnitCategoryType momentType = WBUnitCategoryType.WB_UNIT_QUANTITY_MASS_MOMENT_INERTIA;
                var t1val = UnitsLayer.ConvertToConsistentUnitSystem(_pointMassObj.MassMomentOfInertiaX, _main, momentType);
                var t2val = UnitsLayer.ConvertToConsistentUnitSystem(_pointMassObj.MassMomentOfInertiaY, _main, momentType);
                var t3val = UnitsLayer.ConvertToConsistentUnitSystem(_pointMassObj.MassMomentOfInertiaZ, _main, momentType);
                var unit = UnitsLayer.CurrentConsistentUnitString(_main, momentType);
                // Moments are returned in X, Y, Z order, each in the consistent
                // mass-moment-of-inertia unit.
                var values = new List<Quantity> { new Quantity(t1val, unit), new Quantity(t2val, unit), new Quantity(t3val, unit)};
                return values.ToArray();
            }
        }

        /// <summary>
        /// Geometry attachment
        /// </summary>
        public AttachmentTypeEnum GeometryAttachment
        {
            get
            {
                // Any AppliedBy value other than the three listed also yields UnknownAttachment.
                switch (_pointMassObj.AppliedBy)
                {
                    case DSRemoteApplicationType.DSAPPLY_BY_VERTEX:
                        return AttachmentTypeEnum.DirectAttachment;
                    case DSRemoteApplicationType.DSAPPLY_BY_UNKNOWN:
                        return AttachmentTypeEnum.UnknownAttachment;
                    case DSRemoteApplicationType.DSAPPLY_BY_REMOTE_POINT:
                        return AttachmentTypeEnum.RemoteAttachment;
                }

                return AttachmentTypeEnum.UnknownAttachment;
            }
        }

        /// <summary>
        /// Suppression status
        /// </summary>
        public bool Suppressed
        {
            get { return _pointMassObj.Suppressed; }        
        }

        /// <summary>
        /// Mass Per Unit Area
        /// </summary>
        public Quantity MassPerUnitArea
        {
            get
            {
                WBUnitCategoryType massType = WBUnitCategoryType.WB_UNIT_QUANTITY_MASS_PER_UNIT_AREA;
                // Read and converted whether or not the mass is distributed. DistributedMassType
                // tells which of this and TotalMass is the active input.
                var massValue = UnitsLayer.ConvertToConsistentUnitSystem(_pointMassObj.MassPerUnitArea, _main, massType);
                var unit = UnitsLayer.CurrentConsistentUnitString(_main, massType);
                return new Quantity(massValue, unit);
            }
        }

        /// <summary>
        /// Total Mass
        /// </summary>
        public Quantity TotalMass
        {
            get
            {
                WBUnitCategoryType massType = WBUnitCategoryType.WB_UNIT_QUANTITY_MASS;
                // Converted from the wrapped object's TotalMass, separate from Magnitude, which
                // feeds Mass.
                var massValue = UnitsLayer.ConvertToConsistentUnitSystem(_pointMassObj.TotalMass, _main, massType);
                var unit = UnitsLayer.CurrentConsistentUnitString(_main, massType);
                return new Quantity(massValue, unit);

            }
        }

        /// <summary>
        /// Is Distributed Mass
        /// </summary>
        public bool IsDistributedMass
        {
            get { return _pointMassObj.IsDistributedMassObject; }
        }

        /// <summary>
        /// Return the mass per unit area or total mass type
        /// </summary>
        public DistributedMassTypeEnum DistributedMassType
        {
            get {
                // Non-distributed masses, and distributed masses whose input type is neither
                // listed value, report Unknown.
                if (IsDistributedMass)
                {
                    // Is Mass per Unit Area
                    if (_pointMassObj.DistributedMassInputType == DSDistributedMassInputType.DSDMIT_MASS_PER_UNIT_AREA)
                        return DistributedMassTypeEnum.MassPerUnitArea;

                    // Is Total Mass
                    if (_pointMassObj.DistributedMassInputType == DSDistributedMassInputType.DSDMIT_TOTAL_MASS)
                        return DistributedMassTypeEnum.TotalMass;
                }

                return DistributedMassTypeEnum.Unknown;
            }
        }   
    }
}
