/*
 * Holds one geometry cell's settings as a data entity. It stores the geometry import options, the
 * source file path, the plug-in name and bookkeeping maps. It also manages the link to the
 * external geometry editor process. The transfer-data methods pass this object's data reference to
 * Acquire/Retrieve/ReleaseDataConnection helper commands, and the key returned by acquiring is the
 * input to the other two. The editor's liveness and batch state come from either the lazily built
 * `_geometryEditor` or an entry in `Addin.StaticHelper._GeometryApplicationConnectionObjects`.
 * That entry is keyed by parsing the `Guid` string field, which ties this object to its running
 * editor. Several getters change state as they read: they rewrite the stored relative path, the
 * `IsSpaceClaimGeometry` flag, or clear `TemporaryPlugInName`.
 */
using Melviren.IPC.Remoting.Server;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignModeler.Core.Commands;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace Melmedex.DesignModeler.Core.DataModel
{
    #region GeometryDataObject
    /// <summary>
    /// Registers the class as the "Geometry" entity and hands per-member applicability to
    /// GeometryDataObjectMemberApplicabilityHandler; the entity is not parameterizable, and journal
    /// code refers to it through the variable name given here.
    /// </summary>
    [DataEntity("Geometry", MemberApplicabilityHandler = typeof(GeometryDataObjectMemberApplicabilityHandler),
        IsParameterizable = false, Exposure = ExposureLevel.Regular, JournalVariableName = "geometryProperties")]
    public class GeometryDataObject : DataObject, ITransferData
    {
        // Variables
        [Spec(Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Hidden)]
        public string _geometryFileRelativePath;

        // Teamcenter fields.
        [Spec(Usage = SpecUsage.Required, Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Hidden)]
        public string _geometryTeamcenterConnection;
        /// <summary>
        /// Persisted backing field for PlugInName; its getter returns this only while
        /// TemporaryPlugInName is empty.
        /// </summary>
        [Spec(Usage = SpecUsage.Required, Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Hidden)]
        public string _geometryPlugInName;

        // Geometry reference to access only one single geometry file
        // Root Context
        [Spec( Usage = SpecUsage.Required, Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Hidden)]
        public DataReference GeomFileReference;
        // Working Directory Context
        [Spec(Usage = SpecUsage.Required, Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Hidden,
            Default = null)]
        public DataReference GeomRepositoryFileReference;

        // Only used for DEBUG purpose for development, when working in an Active DM Edit
        [Spec(
            Label = "DEBUG ONLY: Temp CAD PlugIn (Active DM Edit)", 
            Group = "Geometry Source", 
            Default = "", 
            IsPersistent = false, 
            Usage = SpecUsage.Required, 
            Exposure = ExposureLevel.Hidden)]
        public string TemporaryPlugInName;

        /// <summary>
        /// This and the following "Basic Geometry Options" fields are user-visible import switches;
        /// the Default values apply to a new object, and SetDMOrSpaceClaimDefaultProperties later
        /// overwrites most of them with a fixed profile.
        /// </summary>
        [Spec(
            Label = "Solid Bodies",
            Group = "Basic Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportSolidBodies;

        [Spec(
            Label = "Surface Bodies",
            Group = "Basic Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportSurfaceBodies;

        /// <summary>
        /// Defaults to false here, but SetDMOrSpaceClaimDefaultProperties turns it on.
        /// </summary>
        [Spec(
            Label = "Line Bodies",
            Group = "Basic Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportLineBodies;

        /// <summary>
        /// Defaults to Independent, the same value SetDMOrSpaceClaimDefaultProperties assigns, so
        /// that method changes only the key filter below.
        /// </summary>
        [Spec(
            Label = "Parameters",
            Group = "Basic Geometry Options",
            OptionLabels = new string[] { "None", "Independent", "All"},
            Default = eCADImportParameterType.eCADImportParameterType_Independent,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public eCADImportParameterType GeometryImportParameters;

        /// <summary>
        /// Key string used with the Parameters option; SetDMOrSpaceClaimDefaultProperties empties
        /// it.
        /// </summary>
        [Spec(
            Label = "Parameter Key",
            Group = "Basic Geometry Options",
            SpecType = typeof(StringSpec),
            Default = "MELVIREN;DS",
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public string GeometryImportParametersFilter;

        /// <summary>
        /// Off by default; SetDMOrSpaceClaimDefaultProperties turns it on and clears the Attribute
        /// Key.
        /// </summary>
        [Spec(
            Label = "Attributes",
            Group = "Basic Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportCadAttributes;

        [Spec(
            Label = "Attribute Key",
            Group = "Basic Geometry Options",
            SpecType = typeof(StringSpec),
            Default = "DDM;SDFEA",
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public string GeometryImportCadAttributesFilter;

        /// <summary>
        /// Off by default; SetDMOrSpaceClaimDefaultProperties turns it on and clears the Named
        /// Selection Key.
        /// </summary>
        [Spec(
            Label = "Named Selections",
            Group = "Basic Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportNamedSelections;

        [Spec(
            Label = "Named Selection Key",
            Group = "Basic Geometry Options",
            SpecType = typeof(StringSpec),
            Default = "NS",
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public string GeometryImportNamedSelectionsFilter;

        /// <summary>
        /// Off by default; once SetDMOrSpaceClaimDefaultProperties has turned it on, that method
        /// never resets it.
        /// </summary>
        [Spec(
            Label = "Material Properties",
            Group = "Basic Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportMaterialProperties;

        /// <summary>
        /// First of the "Advanced Geometry Options"; SetDMOrSpaceClaimDefaultProperties leaves the
        /// analysis type, save-part-file, compare-parts, weightclass and flatten options unchanged.
        /// </summary>
        [Spec(
            Label = "Analysis Type",
            Group = "Advanced Geometry Options",
            OptionLabels = new string[] { "3D", "2D" },
            Default = enumAnalysisType.eAnalysisType_3D,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public enumAnalysisType GeometryImportAnalysisType;

        [Spec(
            Label = "Use Associativity",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportCadAssociativity;

        /// <summary>
        /// Off by default; SetDMOrSpaceClaimDefaultProperties turns it on and clears the Coordinate
        /// System Key below.
        /// </summary>
        [Spec(
            Label = "Import Coordinate Systems",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportCoordinateSystems;

        [Spec(
            Label = "Coordinate System Key",
            Group = "Advanced Geometry Options",
            SpecType = typeof(StringSpec),
            Default = "",
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public string GeometryImportCoordinateSystemsFilter;

        [Spec(
            Label = "Import Work Points",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportWorkPoints;

        [Spec(
            Label = "Reader Mode Saves Updated File",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportSavePartFile;

        /// <summary>
        /// SetDMOrSpaceClaimDefaultProperties forces this and Smart CAD Update to true only when
        /// called with bIsDM; otherwise both keep their current values.
        /// </summary>
        [Spec(
            Label = "Import Using Instances",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportImportUsingInstances;

        [Spec(
            Label = "Smart CAD Update",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportSmartUpdate;

        [Spec(
            Label = "Compare Parts On Update",
            Group = "Advanced Geometry Options",
            OptionLabels = new string[] { "No", "Associatively", "Non-Associatively"},
            Default = enumComparePartsOnUpdateMethod.eComparePartsMethod_None,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public enumComparePartsOnUpdateMethod GeometryImportComparePartsOnUpdate;

        [Spec(
            Label = "Compare Parts Tolerance",
            Group = "Advanced Geometry Options",
            OptionLabels = new string[] { "Loose", "Normal", "Tight" },
            Default = enumComparePartsTolerance.eComparePartsTolerance_Tight,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public enumComparePartsTolerance GeometryImportComparePartsTolerance;

        [Spec(
            Label = "Enclosure and Symmetry Processing",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportProcessEnclosures;

        [Spec(
            Label = "Decompose Disjoint Geometry",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportDecomposeDisjointFaces;

        /// <summary>
        /// SetDMOrSpaceClaimDefaultProperties resets this to None, which is also its declared
        /// default.
        /// </summary>
        [Spec(
            Label = "Mixed Import Resolution",
            Group = "Advanced Geometry Options",
            OptionLabels = new string[] { "None", "Solid", "Surface", "Line", "Solid and Surface", "Surface and Line" },
            Default = enumMixedImportPref.eMixedImport_None,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public enumMixedImportPref GeometryImportMixedResolutionOption;

       [Spec(
            Label = "Import Weightclass",
            Group = "Advanced Geometry Options",
            OptionLabels = new string[] { "Heavyweight", "Middleweight", "Lightweight", "Featherweight"},
            Default = enumImportWeightclass.eImportWeightclass_Heavyweight,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public enumImportWeightclass GeometryImportWeightclass;

        [Spec(
            Label = "Flatten Assembly",
            Group = "Advanced Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportFlattenAssembly;

        /// <summary>
        /// Sole option in the "SpaceClaim Geometry Options" group;
        /// SetDMOrSpaceClaimDefaultProperties does not touch it.
        /// </summary>
        [Spec(
            Label = "Decompose Unshared Components",
            Group = "SpaceClaim Geometry Options",
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Regular)]
        public bool GeometryImportSpaceClaimExplodeUnsharedComponents;

        [Spec(
            SpecType = typeof(BooleanSpec),
            Default = false,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Hidden)]
        public bool GeometryImportDPUpdateOptimizeToggle;

        /// <summary>
        /// String form of a GUID assigned in the constructor; IsRunning, ServerToClientConnection
        /// and IsDMRunningInBatchMode parse it with new Guid(...) to look up the editor's
        /// connection entry, so it must stay a valid GUID string.
        /// </summary>
        [Spec(
            Default = null, 
            Access = SpecAccess.Internal, 
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Hidden)]
        public string Guid;   // holds the guid within Workbench.

        [Spec(
            Default = 5,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Hidden)]
        public int ObjectState;

        /// <summary>
        /// Same default as ObjectState, but marked non-persistent, unlike ObjectState.
        /// </summary>
        [Spec(
            Default = 5,
            Usage = SpecUsage.Required,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public int ObjectStateAtLastSave;

        [Spec(
            Default = false,
            Usage = SpecUsage.Required,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public bool IsGeneratingModel;

        [Spec(
            Default = false,
            Usage = SpecUsage.Required,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public bool ParameterExist;

        /// <summary>
        /// Persisted map from data references to GUIDs; the constructor creates it empty.
        /// </summary>
        [Spec(
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Hidden)]
        public Dictionary<DataReference, Guid> UpstreamConnections;

        // The following keeps track of created upstream features 
        // (maps upstream consumer ids to features in this part).
        [Spec(
                Usage = SpecUsage.Required,
                Exposure = ExposureLevel.Hidden)]
        public Dictionary<DataReference, string> ImportedFeatures;

        /// <summary>
        /// Lazily created by the GeometryEditor getter and replaced whenever the editor choice
        /// changes; while it is null, IsRunning checks the shared connection registry instead.
        /// </summary>
        private BaseGeometryEditor _geometryEditor;

        /// <summary>
        /// Persisted editor choice; it picks which liveness test IsRunning and
        /// IsDMRunningInBatchMode use, and every read of GeometryEditor recomputes it.
        /// </summary>
        [Spec(
            Default = null, 
            Access = SpecAccess.ReadWrite,
            IsPersistent = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Hidden)]
        public bool IsSpaceClaimGeometry;

        [Spec(
            Default = null, 
            Access = SpecAccess.ReadWrite,
            IsPersistent = true,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Hidden)]
        public bool IsModelerModeEnabled;

        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            Exposure = ExposureLevel.Hidden)]
        public bool AreParametersOutOfDate;

        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public bool IsGeomCellUpdating;

        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public bool IsGeomCellRefreshing;

        /// <summary>
        /// Cleared with the cell's other session values when the cell is cleaned up (its reset).
        /// </summary>
        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public bool isBusy;

        /// <summary>
        /// Plain field, not a Spec, so it is neither persisted nor exposed; it is written and read
        /// only through IsDMRunningInBatchMode, and only while IsSpaceClaimGeometry is true.
        /// </summary>
        private bool _isSpaceClaimRunningInBatchMode;

        /// <summary>
        /// Session-only counter, starting at zero.
        /// </summary>
        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public int NumDownstreamContainersRemainingForUpdate = 0;

        /// <summary>
        /// Persisted map of registered external files keyed by data reference; the constructor
        /// creates it empty.
        /// </summary>
        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = true,
            Exposure = ExposureLevel.Hidden)]
        public Dictionary<DataReference, RegisteredFileInfo> RegisteredExternalFilesInfo;

        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = true,
            Exposure = ExposureLevel.Hidden)]
        public bool AreParametersMigratedFromLegacyDatabaseImport;

        /// <summary>
        /// Set to false in the constructor and to true after each successful RetrieveData; not
        /// persisted.
        /// </summary>
        [Spec(
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = false,
            Exposure = ExposureLevel.Hidden)]
        public bool downConnectionsRefreshedInCurrentSession;

        /// <summary>
        /// This and the next two cached strings are session-only and start as empty strings.
        /// </summary>
        [Spec(
           Usage = SpecUsage.Required,
           Access = SpecAccess.ReadWrite,
           IsPersistent = false,
           Exposure = ExposureLevel.Hidden)]
        public string CachedCellID = "";

        [Spec(
            Usage = SpecUsage.Required,
            IsPersistent = false,
            Access = SpecAccess.ReadWrite,
            Exposure = ExposureLevel.Hidden)]
        public string CachedSystemTypeAbbr = "";

        [Spec(
            Usage = SpecUsage.Required,
            IsPersistent = false,
            Access = SpecAccess.ReadWrite,
            Exposure = ExposureLevel.Hidden)]
        public string CachedUniqueSystemDirectory = "";


        // Constructor
        public GeometryDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
            // Each new object gets a fresh GUID string, so two objects never share a
            // connection-registry entry unless Guid is overwritten.
            Guid = System.Guid.NewGuid().ToString();
            // Goes through the GeometryFilePath setter; an empty value takes its else branch and
            // stores "" in _geometryFileRelativePath.
            GeometryFilePath = "";
            // Writes only _geometryPlugInName; TemporaryPlugInName is cleared next, so PlugInName
            // then reads the empty backing field.
            PlugInName = "";
            TemporaryPlugInName = "";
            GeomFileReference = null;
            // The three maps are created empty so later code can add entries without null checks.
            UpstreamConnections = new Dictionary<DataReference, Guid>();
            ImportedFeatures = new Dictionary<DataReference, string>();
            RegisteredExternalFilesInfo = new Dictionary<DataReference, RegisteredFileInfo>();
            IsSpaceClaimGeometry = false;
            downConnectionsRefreshedInCurrentSession = false;
            // No editor is created here; the GeometryEditor getter builds one on first access.
            _geometryEditor = null;
        }

        /// <summary>
        /// Applies a fixed option profile: body types, CAD attributes, named selections, coordinate
        /// systems, work points, associativity, enclosure and disjoint-face processing are all
        /// switched on, and every key filter is emptied. Mixed resolution is set to None. With
        /// bIsDM false, import-using-instances and smart update keep their existing values.
        /// </summary>
        public static void SetDMOrSpaceClaimDefaultProperties(GeometryDataObject geometryDataObject, bool bIsDM = false)
        {
            geometryDataObject.GeometryImportSolidBodies = true;
            geometryDataObject.GeometryImportSurfaceBodies = true;
            geometryDataObject.GeometryImportLineBodies = true;
            geometryDataObject.GeometryImportParameters = eCADImportParameterType.eCADImportParameterType_Independent;
            geometryDataObject.GeometryImportParametersFilter = "";
            geometryDataObject.GeometryImportCadAttributes = true;
            geometryDataObject.GeometryImportCadAttributesFilter = "";
            geometryDataObject.GeometryImportNamedSelections = true;
            geometryDataObject.GeometryImportNamedSelectionsFilter = "";
            // Unlike the plain assignments around it, this option goes through
            // DataModelHelper.SetProperty in CurrentContext.AsWriteContext, and only when it is
            // still false, so an already-true value causes no write.
            if (!geometryDataObject.GeometryImportMaterialProperties)            // Once this is set to true, it doesn't go back to false again.
            {
                DataModelHelper.SetProperty<bool>(CurrentContext.AsWriteContext, geometryDataObject.GetDataReference(),
                    "GeometryImportMaterialProperties", true);
            }
            geometryDataObject.GeometryImportCadAssociativity = true;
            geometryDataObject.GeometryImportCoordinateSystems = true;
            geometryDataObject.GeometryImportCoordinateSystemsFilter = "";
            geometryDataObject.GeometryImportWorkPoints = true;
            if (bIsDM)
            {
                geometryDataObject.GeometryImportImportUsingInstances = true;
                geometryDataObject.GeometryImportSmartUpdate = true;
            }
            geometryDataObject.GeometryImportProcessEnclosures = true;
            geometryDataObject.GeometryImportDecomposeDisjointFaces = true;
            geometryDataObject.GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_None;
        }

        public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
        {
            // An `as` cast gives null both for a null argument and for any other args type, so
            // either case throws ArgumentException naming "args".
            if ((args as DMGeometryTransferDataArgs) == null)
            {
                throw new ArgumentException("The given DataTransferArgs must be of type DMGeometryTransferDataArgs",
                    "args");
            }

            // Cannot be null here, because the check above has already thrown for that case.
            var geomTransferArgs = args as DMGeometryTransferDataArgs;
            var dataReference = GetDataReference();

            // Execute the command
            var acquireCommand = new AcquireDataConnectionHelper(dataReference, geomTransferArgs.DataType);
            // The returned key identifies this connection; callers pass it back to RetrieveData
            // and ReleaseDataConnection.
            Guid connectionKey = acquireCommand.Execute(context);

            return connectionKey;
        }

        /// <summary>
        /// Runs RetrieveDataHelper for this object with the key from AcquireDataConnection and
        /// returns the data reference it yields.
        /// </summary>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            // Do a connection handshake
            var dataReference = GetDataReference();

            // Execute the connection command
            var connectCommand = new RetrieveDataHelper(dataReference, connectionKey);
            var geomGuid = connectCommand.Execute(context);
            // Only reached when Execute returns normally; if the helper throws, the session flag
            // stays as it was.
            downConnectionsRefreshedInCurrentSession = true;
            return geomGuid;
        }

        /// <summary>
        /// Runs ReleaseDataConnectionHelper for the given key; no local field changes here.
        /// </summary>
        public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            // Do a connection handshake
            var dataReference = GetDataReference();

            // Execute the connection command
            var connectCommand = new ReleaseDataConnectionHelper(dataReference, connectionKey);
            connectCommand.Execute(context);
        }


        // Properties
        [Spec(
            Label = "Geometry File Name",
            Group = "Geometry Source",
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = false,
            Exposure = ExposureLevel.Regular)]
        public string GeometryFilePath
        {
            // Resolves the stored path in this order: empty gives "", special or rooted paths are
            // returned unchanged, and a relative path is joined to the project files directory.
            // When that directory is unknown, the result is "".
            get
            {
                if (string.IsNullOrEmpty(_geometryFileRelativePath)) return "";

                if (Addin.IsFilePathSpecial(_geometryFileRelativePath))
                {
                    return _geometryFileRelativePath;
                }
                if (Addin.IsFilePathRooted(_geometryFileRelativePath))
                {
                    return _geometryFileRelativePath;
                }
                if (!string.IsNullOrEmpty(Addin.StaticHelper._projectFilesDirectory))
                {
                    // A relative path whose first segment starts with "dp" but is not "dpall" and
                    // not the current DP directory has that segment replaced. For example,
                    // "dp3\part.agdb" with current directory "dp0" becomes "dp0\part.agdb". Note
                    // that this read also rewrites the stored field.
                    if (_geometryFileRelativePath.StartsWith("dp") && !_geometryFileRelativePath.StartsWith("dpall") && !_geometryFileRelativePath.StartsWith(Addin.StaticHelper._currentDPDirectory))
                    {
                        // Need to change the dp name. 
                        int firstSeperatorLocation = _geometryFileRelativePath.IndexOf(System.IO.Path.DirectorySeparatorChar);
                        // Tries the platform separator first and then both literal separators, so
                        // paths saved with either slash style can be split.
                        if (firstSeperatorLocation == -1) { firstSeperatorLocation = _geometryFileRelativePath.IndexOf('\\'); }
                        if (firstSeperatorLocation == -1) { firstSeperatorLocation = _geometryFileRelativePath.IndexOf('/'); }
                        if (firstSeperatorLocation == -1)
                        {
                            // A "dp..." path with no separator cannot be re-rooted, so this getter
                            // throws InvalidOperationException instead of returning a value.
                            throw new System.InvalidOperationException(
                                string.Format("Unable to parse the geometry file path: {0}", _geometryFileRelativePath));
                        }
                        _geometryFileRelativePath = Addin.StaticHelper._currentDPDirectory +
                                                    _geometryFileRelativePath.Substring(firstSeperatorLocation);
                    }
                    // Only relative paths reach this join.
                    return Path.Combine(Addin.StaticHelper._projectFilesDirectory, _geometryFileRelativePath);
                }
                return "";
            }
            // Stores paths under the project files directory as relative ones. For example, with
            // directory "C:\Proj\files" and value "C:\Proj\files\dp0\a.agdb", the directory match
            // is case-insensitive at index 0. The directory's length plus one separator character
            // is removed, leaving "dp0\a.agdb".
            set
            {
                string valueGeometryPath = value;
                if (!string.IsNullOrEmpty(valueGeometryPath) && !string.IsNullOrEmpty(Addin.StaticHelper._projectFilesDirectory) &&
                    valueGeometryPath.StartsWith(Addin.StaticHelper._projectFilesDirectory, StringComparison.CurrentCultureIgnoreCase))
                {
                    int pfdLocation = valueGeometryPath.IndexOf(Addin.StaticHelper._projectFilesDirectory, StringComparison.CurrentCultureIgnoreCase);
                    _geometryFileRelativePath = valueGeometryPath.Remove(pfdLocation, Addin.StaticHelper._projectFilesDirectory.Length + Path.DirectorySeparatorChar.ToString().Length);
                }
                else
                {
                    // A path outside the project directory is kept as given, and a null value is
                    // stored as "".
                    _geometryFileRelativePath = string.IsNullOrEmpty(valueGeometryPath) ? "" : valueGeometryPath;
                }
            }
        }

        /// <summary>
        /// Pass-through to its persisted backing field; the property itself is non-persistent, so
        /// the value is saved once, through the field.
        /// </summary>
        [Spec(
            Label = "Teamcenter Connection",
            Group = "Geometry Source",
            Usage = SpecUsage.Required,
            Access = SpecAccess.ReadWrite,
            IsPersistent = false,
            Exposure = ExposureLevel.Regular)]
        public string TeamcenterConnection
        {
            get
            {
                return _geometryTeamcenterConnection;
            }
            set
            {
                _geometryTeamcenterConnection = value;
            }
        }

        /// <summary>
        /// TemporaryPlugInName overrides the persisted name while it is non-empty. Setting this
        /// property writes only the backing field, so the new value shows only after the temporary
        /// name is cleared by IsRunning, GeometryEditor or IsDMRunningInBatchMode.
        /// </summary>
        [Spec(
           Label = "CAD Plug-In",
           Group = "Geometry Source",
           Usage = SpecUsage.Required,
           Access = SpecAccess.ReadWrite,
           IsPersistent = false,
           Exposure = ExposureLevel.Regular)]
        public string PlugInName
        {
            get
            {
                if (string.IsNullOrEmpty(TemporaryPlugInName))
                {
                    return _geometryPlugInName;
                }
                return TemporaryPlugInName;
            }
            set
            {
                _geometryPlugInName = value;
            }
        }

        /// <summary>
        /// Reports whether the external editor is alive. With an editor object it asks that object;
        /// otherwise it looks up the connection entry by Guid. Any false result also clears
        /// TemporaryPlugInName.
        /// </summary>
        [Spec(
            IsPersistent = false,
            Access = SpecAccess.Internal,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Hidden)]
        public bool IsRunning
        {
            get
            {
                bool bReturnValue = false;

                // In some cases we might not have a GeometryEditor where the GeometryDataObject gets initialized
                // but instead get the GeometryEditor on demand later, so we remember to initialize the GeometryEditor
                if (_geometryEditor == null)
                {
                    GeometryApplicationConnectionObject localGeoAppConnectionObject = null;

                    // new Guid throws if Guid is null or not a valid GUID string.
                    var existingGuid = new Guid(Guid);
                    // TryGetValue leaves the local null when the registry has no entry for this
                    // object.
                    Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(existingGuid, out localGeoAppConnectionObject);

                    if (IsSpaceClaimGeometry)
                    {
                        if (localGeoAppConnectionObject == null || localGeoAppConnectionObject.SpaceClaimHelper == null)
                        {
                            // Nothing there? Not running
                            bReturnValue = false;
                        }
                        else
                        {
                            try
                            {
                                // We have the SpaceClaim connection
                                bReturnValue = true;
                                // Checks the editor's process id: a live connection counts as
                                // running unless the process has exited. GetProcessById throws
                                // when no such process exists, and that lands in the catch below
                                // as "not running".
                                int pid = localGeoAppConnectionObject.SpaceClaimHelper.GetProcessId();
                                using (Process process = Process.GetProcessById(pid))
                                {
                                    if (process.HasExited)
                                    {
                                        // SC crashed and is not running
                                        bReturnValue = false;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // RemoteAPI calls will throw an exception when the process they're connected
                                // to exits, so we assume SC isn't running until proven otherwise
                                bReturnValue = false;
                            }
                        }
                    }
                    else
                    {
                        // For the other editor type, running means an entry exists, has a
                        // server-to-client connection, and that connection reports its client as
                        // running and connected.
                        bReturnValue = localGeoAppConnectionObject != null && localGeoAppConnectionObject.ServerToClientConnection != null && localGeoAppConnectionObject.ServerToClientConnection.IsClientRunningAndConnected();
                    }
                }
                else
                {
                    bReturnValue = _geometryEditor.IsRunning();
                }

                if (!bReturnValue)
                {
                    TemporaryPlugInName = "";
                }

                return bReturnValue;
            }
        }

        /// <summary>
        /// NotSet is the starting value of _requestGeometryEditor and means no explicit editor
        /// request.
        /// </summary>
        public enum GeometryEditorType
        {
            GeometryEditorDesignModeler,
            GeometryEditorSpaceClaim,
            GeometryEditorNotSet
        }

        private GeometryEditorType _requestGeometryEditor = GeometryEditorType.GeometryEditorNotSet;

        public GeometryEditorType RequestedGeometryEditor
        {
            get
            {
                return _requestGeometryEditor;
            }
            set
            {
                _requestGeometryEditor = value;
            }
        }

        /// <summary>
        /// Returns null without a command context. Otherwise it recomputes IsSpaceClaimGeometry: a
        /// persisted true with no request, or an explicit request for SpaceClaimGeometryEditor,
        /// becomes the current add-in-mode check, and any other case becomes false. For example,
        /// persisted true, NotSet and add-in mode false turns the flag false.
        /// </summary>
        public BaseGeometryEditor GeometryEditor
        {
            get
            {
                var context = Addin.GetCommandContext();
                if (context == null)
                {
                    return null; 
                }
                var currentFileBasedGeometryEditor = IsSpaceClaimGeometry;
                var isSCInAddinMode = Addin.IsSCInAddinMode(context, Container.ContainerReference);

                // User / solution hasn't specified a particular geometry editor, so open the existing persisted choice
                if (IsSpaceClaimGeometry && _requestGeometryEditor == GeometryEditorType.GeometryEditorNotSet)
                {
                    IsSpaceClaimGeometry = isSCInAddinMode;
                }
                else if (_requestGeometryEditor == GeometryEditorType.GeometryEditorSpaceClaim)
                {
                    // User / solution has requested the SpaceClaim editor
                    IsSpaceClaimGeometry = isSCInAddinMode;
                }
                else
                {
                    IsSpaceClaimGeometry = false;
                }

                // The editor choice changed, so the existing editor has to be replaced.
                var useGeometryEditor = (currentFileBasedGeometryEditor != IsSpaceClaimGeometry);

                // A new editor is built when none exists yet or when the recomputed flag differs
                // from the value read at entry; otherwise the cached editor is returned unchanged.
                if (_geometryEditor == null || useGeometryEditor)
                {
                    // A running old editor is marked as not needing saving and has callbacks
                    // disabled before Exit. The temporary plug-in name is then cleared, so
                    // PlugInName falls back to the persisted one.
                    if (_geometryEditor != null && _geometryEditor.IsRunning())
                    {
                        _geometryEditor.SetNeedSaving(0);
                        _geometryEditor.AllowCallbacks(false);
                        _geometryEditor.Exit();

                        TemporaryPlugInName = "";
                    }

                    // The editor type follows the just-recomputed flag, and the new editor is
                    // given this object.
                    if (IsSpaceClaimGeometry)
                    {
                        _geometryEditor = new SpaceClaimGeometryEditor(this);
                    }
                    else
                    {
                        _geometryEditor = new DesignModelerGeometryEditor(this);
                    }
                }

                return _geometryEditor;
            }
            // Assigns the editor directly, without the flag recomputation or shutdown that the
            // getter performs.
            set
            {
                _geometryEditor = value;
            }
        }

        /// <summary>
        /// Returns null both when no registry entry exists for this Guid and when the entry's
        /// connection is itself null.
        /// </summary>
        public IServerToClientConnection ServerToClientConnection
        {
            get
            {
                GeometryApplicationConnectionObject geoAppConnectionObject;
                var existingGuid = new Guid(Guid);

                if (Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(existingGuid, out geoAppConnectionObject))
                {
                    return geoAppConnectionObject.ServerToClientConnection;
                }

                return null;
            }
        }

        /// <summary>
        /// For SpaceClaimGeometryEditor geometry, the getter returns the value last stored by the
        /// setter. Otherwise it reads the batch state from the live connection.
        /// </summary>
        [Spec(
           Usage = SpecUsage.Required, 
           Access = SpecAccess.Internal, 
           IsPersistent = false,
           Exposure = ExposureLevel.Hidden)]
        public bool IsDMRunningInBatchMode
        {
            get
            {
                GeometryApplicationConnectionObject geoAppConnectionObject = null;
                var existingGuid = new Guid(Guid);
                Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(existingGuid, out geoAppConnectionObject);

                if (IsSpaceClaimGeometry)
                {
                    return _isSpaceClaimRunningInBatchMode;
                }

                // An entry without a connection returns false here and leaves TemporaryPlugInName
                // alone, unlike the fall-through at the end.
                if (geoAppConnectionObject != null && geoAppConnectionObject.ServerToClientConnection == null)
                {
                    // We can't figure out if DM is running in batch, because we couldn't connect back to it.
                    return false;
                }

                // Batch state is only queried when the entry has a connected client and a
                // DesignModelerHelper. Every other case (no entry, disconnected client, no helper)
                // falls through, clears TemporaryPlugInName and returns false.
                if (geoAppConnectionObject != null && 
                    geoAppConnectionObject.ServerToClientConnection.IsClientRunningAndConnected() &&
                    geoAppConnectionObject.DesignModelerHelper != null)
                {
                    if (geoAppConnectionObject.ServerToClientConnection.IsClientBatch())
                    {
                        return true;
                    }
                    return false;
                }

                // At this point, we don't know what DM is doing, could be closed, or user is busy, so we need to clear the temp plug-in
                TemporaryPlugInName = "";
                return false;

            }
            set
            {
                // Writes are ignored unless IsSpaceClaimGeometry is true, because the other
                // editor's batch state is always read from its connection.
                if (IsSpaceClaimGeometry)
                {
                    _isSpaceClaimRunningInBatchMode = value;
                }
            }
        }
    }
    #endregion
}
