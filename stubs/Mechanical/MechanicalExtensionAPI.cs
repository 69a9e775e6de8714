// Stand-in of the structural editor's extension API (see README): the ExtAPI object handed to the extensions'
// callbacks, over the in-memory model that the host (the example, the tests) builds.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Mechanical
{
    public partial class MechanicalExtensionAPI : ExtensionAPI, IMechanicalExtAPI
    {
        public MechanicalExtensionAPI(ApplicationContext context, Extension extension, MechanicalDataModel dataModel)
            : base(context, extension)
        {
            DataModel = dataModel;
        }

        public IMechanicalDataModel DataModel { get; private set; }

        public IMechanicalApplication Application { get; set; } = new MechanicalApplicationWithFilter();

        public IGraphics Graphics { get; set; }

        public ISelectionManager SelectionManager { get; set; }

        /// <summary>True: results are read by the extension's own reader.</summary>
        public bool UsesStandaloneResultReaderImplementation { get; set; } = true;

        /// <summary>The host's application object (the add-in), as the extensions reach it.</summary>
        public object InternalObject { get; set; }

        public IExtensionManager ExtensionMgr
        {
            get { return ExtensionManager; }
        }

        public IUserInterface UserInterface { get; set; }

        public Dictionary<string, object> ExecuteCommand(string cmd, Dictionary<string, object> args = null, string vars = null)
        {
            throw new NotSupportedException("The structural editor runs no commands here: " + cmd);
        }

        public override void CleanUp()
        {
        }

        public override IApplicationObject ApplicationDataModel
        {
            get { return null; }
        }
        public dynamic GetResultsData(object a0)
        {
            throw new System.NotImplementedException("MechanicalExtensionAPI.GetResultsData");
        }
        public dynamic Tools { get; set; }
    }

    /// <summary>
    /// The editor's data model: geometry, meshes, analyses, user objects and coordinate systems kept in memory.
    /// InternalObject holds the DS objects by key ("ds", "tree", "model").
    /// </summary>
    public partial class MechanicalDataModel : IMechanicalDataModel, Melmedex.ACT.Interfaces.DataModel.IDataModelObject
    {
        // The data model is the parent of its analyses (their Parent).
        public ObjectTypeEnum ObjectType { get { return ObjectTypeEnum.DataModel; } }
        public ObjectLocationEnum ObjectLocation { get { return ObjectLocationEnum.Default; } }
        public Melmedex.ACT.Interfaces.DataModel.IDataModelObject Parent { get { return null; } }
        public ObjectLocationEnum[] SupportedLocations { get { return new ObjectLocationEnum[0]; } }

        public MechanicalDataModel()
        {
            InternalObject = new Dictionary<string, object>();
            Meshes = new Dictionary<string, IMeshData>();
            AnalysisList = new List<IAnalysis>();
            UserObjectList = new List<IUserObject>();
            Components = new List<ISelectionInfo>();
            CoordinateSystemList = new List<Melmedex.ACT.Common.Geometry.CoordinateSystem>();
        }

        public Dictionary<string, object> InternalObject { get; private set; }

        public IGeoData GeoData { get; set; }

        public Dictionary<string, IMeshData> Meshes { get; private set; }

        public IList<string> MeshDataNames
        {
            get { return Meshes.Keys.ToList(); }
        }

        public IMeshData MeshDataByName(string name)
        {
            IMeshData mesh;
            return Meshes.TryGetValue(name, out mesh) ? mesh : null;
        }

        public IList<string> AnalysisNames
        {
            get { return AnalysisList.Select(a => a.Name).ToList(); }
        }

        public IList<IAnalysis> AnalysisList { get; private set; }

        public IAnalysis AnalysisByName(string name)
        {
            return AnalysisList.FirstOrDefault(a => a.Name == name);
        }

        public IAnalysis AnalysisById(int id)
        {
            return AnalysisList.FirstOrDefault(a => a.Id == id);
        }

        /// <summary>The unit of the quantity in the consistent unit system the model is set to.</summary>
        public string CurrentConsistentUnitFromQuantityName(string quantityName)
        {
            return Melmedex.Core.Units.UnitsManager.GetQuantityUnitForUnitSystem(UnitSystem, quantityName);
        }

        /// <summary>The model's unit system name ("SI", "NMM", ...).</summary>
        public string UnitSystem { get; set; } = "SI";

        public IList<ISelectionInfo> Components { get; private set; }

        public ISelectionInfo ComponentById(int id)
        {
            return Components.FirstOrDefault(c => c.Id == id);
        }

        public List<IUserObject> UserObjectList { get; private set; }

        public IEnumerable<IUserObject> UserObjects
        {
            get { return UserObjectList; }
        }

        /// <summary>The unit of the quantity in the model's unit system.</summary>
        public string CurrentUnitFromQuantityName(string quantityName)
        {
            return CurrentConsistentUnitFromQuantityName(quantityName);
        }

        /// <summary>The editor's project tree (Model, Geometry, ...), as the host builds it.</summary>
        public dynamic Project { get; set; }

        public List<Melmedex.ACT.Common.Geometry.CoordinateSystem> CoordinateSystemList { get; private set; }

        public IEnumerable<ICoordinateSystem> CoordinateSystems
        {
            get { return CoordinateSystemList; }
        }
        public dynamic CoordinateSystemById(object a0)
        {
            throw new System.NotImplementedException("MechanicalDataModel.CoordinateSystemById");
        }
        public dynamic WorkingDir { get; set; }
    }

    /// <summary>
    /// The editor application as the extensions see it: its messages (kept in Messages, and written to the
    /// error stream) and its script engines by name.
    /// </summary>
    public partial class MechanicalApplication : IApplication
    {
        public MechanicalApplication()
        {
            Messages = new List<KeyValuePair<string, string>>();
            Scripts = new Dictionary<string, object>();
        }

        /// <summary>The messages posted, as (severity, text).</summary>
        public List<KeyValuePair<string, string>> Messages { get; private set; }

        /// <summary>The script engines by name ("jscript", "journaling"); none unless the host adds one.</summary>
        public Dictionary<string, object> Scripts { get; private set; }

        public void LogError(string message)
        {
            Log("Error", message);
        }

        public void LogInfo(string message)
        {
            Log("Info", message);
        }

        public void LogWarning(string message)
        {
            Log("Warning", message);
        }

        private void Log(string severity, string message)
        {
            Messages.Add(new KeyValuePair<string, string>(severity, message));
            System.Console.Error.WriteLine("{0}: {1}", severity, message);
        }

        public dynamic ScriptByName(string name)
        {
            object engine;
            return Scripts.TryGetValue(name, out engine) ? engine : null;
        }
    }

    /// <summary>A handler attached to a native event of the application object.</summary>
    public partial class DSEventAttacher
    {
        private readonly Melmedex.Common.Interop.MelvirenCoreObjects.IMelvirenDelegate _event;

        public DSEventAttacher(Melmedex.Common.Interop.MelvirenCoreObjects.IMelvirenDelegate nativeEvent)
        {
            _event = nativeEvent;
        }

        public void Attach(Melmedex.Common.Interop.MelvirenCoreObjects.MelvirenDelegateFunc function)
        {
            ((Melmedex.Common.Interop.MelvirenCoreObjects.MelvirenDelegate)_event).Add(function);
        }

        public void Detach(Melmedex.Common.Interop.MelvirenCoreObjects.MelvirenDelegateFunc function)
        {
            ((Melmedex.Common.Interop.MelvirenCoreObjects.MelvirenDelegate)_event).Remove(function);
        }
    }

    public partial interface IBeamSection
    {
        dynamic Cells { get; set; }
        dynamic Input { get; set; }
        dynamic Nodes { get; set; }
        dynamic Summary { get; set; }
    }

    public partial class MechanicalApplicationAPI
    {
        public dynamic PostProvider { get; set; }
    }
}
