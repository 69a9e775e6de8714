using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Mechanical;
using Melmedex.Core.Units;
using Melmedex.ACT.Automation.Mechanical;
using Wrappers = Melmedex.ACT.Automation.Mechanical;
using Melmedex.Common.Interop.MelvirenMaterial;
using Melmedex.Common.Interop.MelvirenStdObjects;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.WBUnitTypes;

namespace MechanicalTools
{

    /// <summary>
    /// Wrapper for external thickness object. Retrieve information from the internal object of workbench
    /// </summary>
    public class ExternalThicknessWrapper : DataObjectWrapper, IExternalThickness
    {
        private readonly IDSExternalLoadAuto _externalloadObj;
        private readonly MechanicalExtensionAPI _main;
        private readonly IMelvirenBC _loadObj;
        private readonly IMelvirenShellThicknessInformation _melvirenShellThicknessInformation;


        /// <summary>
        /// Create a Wrapper for external thickness data object.
        /// </summary>
        public ExternalThicknessWrapper(MechanicalExtensionAPI main, object internalObj) : base(main, internalObj)
        {
            // All three stay null if the internal object is not an external load, and every member
            // below then throws.
            _externalloadObj = internalObj as IDSExternalLoadAuto;
            object externalloadobj;
            (_externalloadObj as IDSBCInformation).getMelvirenBC(out externalloadobj);
            _main = main;
            _loadObj = externalloadobj as IMelvirenBC;
            _melvirenShellThicknessInformation = _externalloadObj as IMelvirenShellThicknessInformation;
        }



        /// <summary>
        /// Indicate the load type of this external thickness
        /// </summary>
        public BoundaryLoadTypeEnum BoundaryLoadType
        {
            get
            {
                if (_loadObj.Type == MelvirenBCType.Pressure)
                {
                    return BoundaryLoadTypeEnum.StructuralPressure;
                }
                if (_loadObj.Type == MelvirenBCType.Convection)
                {
                    return BoundaryLoadTypeEnum.StructuralConvection;
                }
                if (_loadObj.Type == MelvirenBCType.Temperature)
                {
                    return BoundaryLoadTypeEnum.StructuralTemperature;
                }
                if (_loadObj.Type == MelvirenBCType.BT_UNKNOWN)
                {
                    return BoundaryLoadTypeEnum.Unknown;
                }
                // Any other type is passed through by its numeric value, so the two enums must
                // share that numbering.
                return (BoundaryLoadTypeEnum)_loadObj.Type;
            }
        }

        /// <summary>
        /// Return the geometry selection associated with this external thickness
        /// </summary>
        public ISelectionInfo GeometrySelection
        {
            get
            {
                var definetype = _externalloadObj.GeometryDefineBy;
                switch (definetype)
                {
                    case DSGeometryDefineByType.Selection:
                        return GetGeometrySelection();
                    case DSGeometryDefineByType.Component:
                        var compid = _externalloadObj.ComponentSelection;
                        var namedSel = new NamedSelection(_main, compid);
                        return namedSel;
                    default:
                        // Any other scoping gives an empty geometry selection.
                        return new SelectionInfo(SelectionTypeEnum.GeometryEntities);
                }
            }
        }
        /// <summary>
        /// Return the geometry selection (without the named selection object) associated with this external load
        /// </summary>
        public SelectionInfo GetGeometrySelection()
        {
            var selectioninfo = new SelectionInfo(SelectionTypeEnum.GeometryEntities);
            var attached = _externalloadObj as IDSAttached;
            if (attached != null)
            {
                var refcoll = attached.GetReferences((int)GeometryFilterType.AllEntities, false);
                var geomids = new int[refcoll.Count];
                // The reference collection is 1-based, while the id array is 0-based.
                for (uint i = 1; i <= refcoll.Count; i++)
                {
                    var geoRef = refcoll[i];
                    geomids[i - 1] = (int)geoRef.GeomReferenceId;
                }
                selectioninfo.Ids = geomids;
            }
            return selectioninfo;
        }

        /// <summary>
        /// Return the geometry type associated with this external load
        /// </summary>
        public Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum GeometryType
        {
            get { return Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace; }
        }

        /// <summary>
        /// Return the coordinate system used by this external load
        /// </summary>
        public ICoordinateSystem CoordinateSystem
        {
            get { return null; }
        }

        /// <summary>
        /// Return whether this external load is suppressed
        /// </summary>
        public bool Suppressed
        {
            get { return _externalloadObj.Suppressed; }
        }

        /// <summary>
        /// Return the shell face type of the external load.
        /// The possible options are Top, Bottom or All
        /// </summary>
        public ShellFaceTypeEnum ShellFace
        {
            get
            {
                return _externalloadObj.ShellFaceEnum;
            }
        }




        private ILoadVariation GetLoadVariation()
        {
            if (_loadObj != null)
            {
                var loadVariation1 = _loadObj.get_LoadVariation(MelvirenBCLVType.Magnitude);
                return loadVariation1 as ILoadVariation;
            }
            return null;
        }

        private string GetUnitString(WBUnitSystemType unitSystemType)
        {
            return _loadObj.get_DependentUnitString(MelvirenBCLVType.Magnitude, (uint)unitSystemType);
        }

        /// <summary>
        /// Return the variable data by time of the external thickness object.
        /// </summary>
        public Dictionary<double, Dictionary<int, Quantity>> GetVariableData()
        {
            var numseq = _externalloadObj.NumSequenceEntries;
            // Empty when there is no magnitude load variation or no step, Real Value or Entity Id column.
            var all = new Dictionary<double, Dictionary<int, Quantity>>();
            var loadvar = GetLoadVariation();
            if (loadvar == null) return all;
            var numofvariables = loadvar.Variables.Count;

            var timeindex = -1;
            var valueindex = -1;
            var idindex = -1;
            for (uint i = 1; i <= numofvariables; i++)
            {
                switch (loadvar.Variables[i].Name)
                {
                    case "Time":
                        timeindex = (int)i;
                        break;
                    case "Real Value":
                        valueindex = (int)i;
                        break;
                    case "Entity Id":
                        idindex = (int)i;
                        break;
                    // Thickness data may be stepped by an "Index" column instead of "Time";
                    // whichever comes later in the column list is used.
                    case "Index":
                        timeindex = (int)i;
                        break;
                }
            }
            if (timeindex != -1 && valueindex != -1 && idindex != -1)
            {
                var cdata = loadvar.NumData;
                var loadnums = (int)numseq;
                // Flat table of equal-sized steps: 300 rows over 3 steps gives 100 ids per step.
                var numofids = cdata / loadnums;
                for (var i = 0; i < loadnums; i++)
                {
                    object sync = new object();
                    var result = new Dictionary<int, Quantity>();
                    // The "Entity Id" column is known to be present here.
                    var idvariable = loadvar.Variables[(uint)idindex];
                    var valuevariable = loadvar.Variables[(uint)valueindex];
                    var timevariable = loadvar.Variables[(uint)timeindex];
                    var nodecoll = loadvar.getVariableData(idvariable, null, true);
                    var realcoll = loadvar.getVariableData(valuevariable, null, true);
                    var timecoll = loadvar.getVariableData(timevariable, null, true);
                    var unitSystemType = loadvar.UnitSystem;
                    var valunit = GetUnitString((WBUnitSystemType)unitSystemType);

                    Parallel.For(0, numofids, (j) =>
                    {
                        // Row index is 1-based: step 1, id 5 with 100 ids per step gives row 106.
                        var index = (uint)(i * numofids + j + 1);

                        lock (sync)
                        {
                            var nid = (int)nodecoll[index];
                            var val = realcoll[index];
                            // Unlike the load wrapper, a duplicate node id within a step throws
                            // ArgumentException from the parallel loop.
                            result.Add(nid, new Quantity(val, valunit));
                        }
                    });
                    // The step key is read from the step's last row; steps sharing a key overwrite
                    // each other.
                    var timeval = timecoll[(uint)((i + 1) * numofids)];
                    all[timeval] = result;
                }
            }
            return all;
        }
        /// <summary>
        /// The offset from the mid-plane, read like OffsetType from the first entry; zero when this is not a shell.
        /// </summary>
        public Quantity Offset
        {
            get
            {
                double offset = 0.0;
                if (_melvirenShellThicknessInformation != null)
                {
                    _melvirenShellThicknessInformation.getOffset(0, ref offset);
                }
                return new Quantity(UnitsLayer.ConvertToConsistentUnitSystem(offset, _main, WBUnitCategoryType.Length),
                    UnitsLayer.CurrentConsistentUnitString(_main, WBUnitCategoryType.Length));
            }
        }

        /// <summary>
        /// Return the offset type for this external load. This is availabe for shell only.
        /// </summary>
        public ShellSectionOffsetTypeEnum OffsetType
        {
            get
            {
                DSShellOffsetType offsetType = DSShellOffsetType.dsSOTMid;
                if (_melvirenShellThicknessInformation != null)
                {
                    // Only the offset of the first entry (index 0) is read.
                    _melvirenShellThicknessInformation.getOffsetType(0, ref offsetType);
                    return (ShellSectionOffsetTypeEnum)offsetType;
                }
                return ShellSectionOffsetTypeEnum.Mid;
            }
        }

    }
}
