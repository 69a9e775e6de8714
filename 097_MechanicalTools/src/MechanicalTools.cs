/*
 * Connects a script-driven user solver to the host's processing events and wraps remote point
 * objects from the host tree. RemoteMechanicalUserSolver attaches handlers to the data-store
 * application's processing-state events when it is constructed. When the assembly mesh finishes,
 * it calls the controller's onremotesolve method. When solve objects finish and the first
 * solution-information tool is canceled, it runs the post-started callback and then
 * EvaluateResults. EvaluateResults writes a results descriptor into the working directory and
 * builds a post provider over it. RemotePoint reads a tree object by id and exposes its scoping,
 * location, degree-of-freedom, mesh-node and idealization data.
 */
namespace MechanicalTools
{
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Core.Units;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSWBApplet;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.MelvirenStdObjects;
using Melmedex.Common.Interop.AAPWBAddin;
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Common.Geometry;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.SimData;

public class RemoteMechanicalUserSolver : IDisposable
{
    /// <summary>
    /// These attachers stay null when the data model has no IDSAppObject under "ds". Dispose uses
    /// the null-conditional call so that case is handled.
    /// </summary>
    private CustomDSEventAttacher _processingStateStarted;
    private CustomDSEventAttacher _processingStateFinished;

    private IMechanicalExtAPI _main;
    private readonly IUserSolver _solver;
    /// <summary>
    /// Taken from the solver's extension; its engine lists the script controller's member names for
    /// the case-insensitive method lookups below.
    /// </summary>
    private Microsoft.Scripting.Hosting.ScriptScope _scope;

    public RemoteMechanicalUserSolver(IMechanicalExtAPI main, IUserSolver solver)
    {
        _main = main;
        _solver = solver;
        _scope = solver.Extension.ScriptScope;

        // The data model's internal dictionary is indexed directly, so a missing "ds" key throws
        // KeyNotFoundException. A value of another type leaves ds null, and then no handler is
        // ever attached.
        var ds = ((_main.DataModel as MechanicalDataModel).InternalObject as Dictionary<string, object>)["ds"] as IDSAppObject;
        if (ds != null)
        {
            _processingStateStarted = new CustomDSEventAttacher(ds.OnProcessingStateStarted);
            _processingStateStarted.Attach(OnProcessingStateStarted);

            _processingStateFinished = new CustomDSEventAttacher(ds.OnProcessingStateFinished);
            _processingStateFinished.Attach(OnProcessingStateFinished);
        }
    }

    private void OnProcessingStateFinished(object sender, object args)
    {

    }

    private void OnProcessingStateStarted(object sender, object args)
    {
        // Events arrive for every sender. Only those raised by this solver's answer set are
        // handled. AnswerSet is re-read on each event and is null when the solver has no
        // mechanical analysis.
        if (sender != null && sender == AnswerSet)
        {
            var e = args as IMelvirenProcessingStateEventArgs;
            // Only SolveObjectsComplete and SolveAssemblyMeshComplete are acted on; any other
            // state type falls through with no effect.
            if (e is not null && e.Type == DSProcessingStateType.SolveObjectsComplete)
            {
                var solutioninfos = AnswerSet.SolutionInfoTools as IDSCollectionAuto;
                // Data-store collections are indexed from 1, as the loops over Count below show,
                // so this takes the first solution-information tool.
                var solutioninfo = solutioninfos[1] as IDSSolutionInfoToolAuto;
                // Taken together, the three tests pass only when the state is Canceled.
                if (solutioninfo.State != eObjectState.Ran && solutioninfo.State != eObjectState.Locked && solutioninfo.State == eObjectState.Canceled)
                {
                    // The post-started callback runs only when the solver is an
                    // IMechanicalUserSolver with an Extension that has a callback set. Result
                    // evaluation runs in either case.
                    var o = _solver as IMechanicalUserSolver;
                    if (o is not null)
                    {
                        Extension p = o.Extension as Extension;
                        if (p != null)
                        {
                            var postStarted = p.Interface.OnPostStartedCallback;
                            if (postStarted != null)
                            {
                                postStarted.Invoke(o.Analysis);
                            }
                        }
                    }
                    // Any exception from evaluation, such as an empty or non-string reader list,
                    // is written to the console and kept inside this handler.
                    try
                    {
                        EvaluateResults();
                    }
                    catch (Exception err)
                    {
                        Console.WriteLine(err);
                    }
                }
            }
            else
                if (e is not null && e.Type == DSProcessingStateType.SolveAssemblyMeshComplete)
            {
                var solutioninfos = AnswerSet.SolutionInfoTools as IDSCollectionAuto;
                var solutioninfo = solutioninfos[1] as IDSSolutionInfoToolAuto;

                // The controller is a script object. Its method is found through the script
                // engine's member names and then invoked by reflection.
                if (_solver.Controller is not null)
                {
                    var obj = _solver.Controller;
                    var cb = "onremotesolve";
                    
                    // Script member names are compared in lower case, so a controller method
                    // spelled OnRemoteSolve is found by the check. The reflection lookup then uses
                    // the name as the controller spells it.
                    var mname = _scope.Engine.Operations.GetMemberNames(obj).FirstOrDefault(name => name.ToLower() == cb);
                    if (mname != null)
                    {
                        var md = obj.GetType().GetMethod(mname);
                        // The solver is the only argument. Exceptions from the controller method
                        // are not caught here and leave the event handler.
                        md.Invoke(obj, new object[] { _solver});
                    }
                }
            }
        }

    }

    /// <summary>
    /// Asks the controller's getreader method for a list of strings. The first entry names the
    /// reader opened on the working directory. The remaining entries are recorded as reader
    /// information lines. Nothing happens when the controller has no such method. If the solver is
    /// not an IMechanicalUserSolver, the controller is still called but no file is written.
    /// </summary>
    private void EvaluateResults()
    {
        Extension s = _solver.Extension as Extension;
        if (s != null)
        {
            var controller = _solver.Controller;
            var getreader = _scope.Engine.Operations.GetMemberNames(controller).FirstOrDefault(name => name.ToLower() == "getreader");
            if (getreader != null)
            {
                var md = controller.GetType().GetMethod(getreader);
                var o = md.Invoke(controller, new object[] { _solver });
                var readers = o as IEnumerable<string>;

                var p = _solver as IMechanicalUserSolver;
                if (p is not null)
                {
                    var w = p.Analysis.WorkingDir;

                    // The collection expression passes the working directory as the reader's only
                    // argument.
                    var r = s.GetReader(readers.First(), [w]);

                    // A single step of 1.0 is written when the reader reports no steps. For
                    // example, if the reader reports 0.5 and 1.0, those two values replace the
                    // default.
                    var steps = new List<double>() { 1.0 };
                    var resSteps = r.GetStepValues().ToList();
                    if (resSteps.Any())
                    {
                        steps.Clear();
                        steps.AddRange(resSteps);
                    }

                    // The descriptor always has the same name in the working directory. The false
                    // argument to StreamWriter overwrites any earlier copy on each evaluation.
                    string file = Path.Combine(w,"file.actres");
                    
                    using (var writer = new StreamWriter(file, false))
                    {
                        // Line layout: VERSION 2, the serialized extension identifier, the READER
                        // name, one READERINFO per extra reader entry, then one step value per
                        // line.
                        var VERSION = 2;
                        writer.WriteLine("VERSION {0}", VERSION);
                        writer.WriteLine("EXTENSION {0}", s.Identifier.Serialize());
                        writer.WriteLine("READER {0}", readers.First());
                        foreach (var reader in readers.Skip(1))
                        {
                            writer.WriteLine("READERINFO {0}", reader);
                        }

                        foreach (var step in steps)
                        {
                            // Invariant culture keeps the decimal point fixed, so 0.5 is written
                            // as "0.5" even under a locale that uses a comma.
                            writer.WriteLine(step.ToString(CultureInfo.InvariantCulture));
                        }
                    }

                    {
                        var mech = GetMechanicalApplicationAPI();
                        {
                            IPostProviderInterop postimpl = mech.PostProvider;
                            if (postimpl != null)
                            {
                                postimpl = null;
                            }

                            {
                                WBResultRepository tmp = new WBResultRepository();
                                {
                                    // A provider is built only when the analysis mesh data is a
                                    // MeshWrapper. It gets the assembly mesh, a new result
                                    // repository and the descriptor just written.
                                    var mm = p.Analysis.MeshData as MeshWrapper;
                                    if (mm != null)
                                    {
                                        postimpl = new MechanicalPostProvider(s.ApplicationContext, mm.AssemblyMesh, tmp);
                                        postimpl.SetFileName(file);
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Detaches only the attachers that the constructor created.
    /// </summary>
    public void Dispose()
    {
        // The handlers are detached with the same delegates the constructor attached.
        _processingStateStarted?.Dettach(OnProcessingStateStarted);
        _processingStateFinished?.Dettach(OnProcessingStateFinished);

    }

    /// <summary>
    /// Null when there is no environment or its answer set is not an IDSAnswerSetAuto.
    /// OnProcessingStateStarted compares senders against this value.
    /// </summary>
    private IDSAnswerSetAuto AnswerSet
    {
        get
        {
            IDSEnvironmentAuto env = Environment;
            if (env != null)
            {
                return env.AnswerSet as IDSAnswerSetAuto;
            }
            return null;
        }
    }
    /// <summary>
    /// The environment is the internal object of the solver's Analysis. It is null for solvers that
    /// are not IMechanicalUserSolver or whose analysis is not an Analysis.
    /// </summary>
    protected IDSEnvironmentAuto Environment
    {
        get
        {

            IMechanicalUserSolver Localsolver = _solver as IMechanicalUserSolver;
            if (Localsolver != null)
            {
                Analysis ana = Localsolver.Analysis as Analysis;
                if (ana != null)
                {
                    return ana.InternalObject;
                }
            }
            return null;


        }
    }

    /// <summary>
    /// Resolves the solver through the sim entity registered under its id. Returns null unless the
    /// extension, a SimSolver and a MechanicalEntity are all found along that chain.
    /// </summary>
    public MechanicalApplicationAPI GetMechanicalApplicationAPI()
    {
        var ext = _solver.Extension as Extension;

        if (ext is not null)
        {
            var se = ext.ApplicationContext.GetSimEntityById(_solver.Id);
            if (se is SimSolver spd)
            {
                if (spd.ApplicationEntity is MechanicalEntity mt)
                    return mt.ApplicationApi;
            }
        }

        return null;
    }
}

/// <summary>
/// Raised by RemotePoint.NodeId when the mesh query rejects a node lookup with an
/// ArgumentException; the original message is kept.
/// </summary>
public class RemotePointException : Exception
{
    public RemotePointException(string message) : base(message)
    {

    }
}


/// <summary>
/// _remoteObj is looked up once in the constructor. Ids, IsValid, Name and SelectionType look the
/// object up again on each call, so they reflect later changes to the tree.
/// </summary>
public class RemotePoint : SelectionInfo, IRemotePoint
{
    /// <summary>
    /// Locations and the pinball radius all use the Length unit category.
    /// </summary>
    private const WBUnitCategoryType unitcategory = WBUnitCategoryType.Length;

    private int _dsId;
    private IDSRemotePointAuto _remoteObj;

    private MechanicalExtensionAPI _main;
    private IDSTreeRootAuto _tree;

    public RemotePoint(MechanicalExtensionAPI main, int dsId)
    {
        _main = main;
        _dsId = dsId;

        // The selection base shares the tree id, so the selection and the remote point identify
        // the same object.
        base.Id = _dsId;

        _tree = ((_main.DataModel as MechanicalDataModel).InternalObject as Dictionary<string, object>)["tree"] as IDSTreeRootAuto;
        // Null when the id does not refer to a remote point. The location, degree-of-freedom and
        // state properties read _remoteObj without a null check.
        _remoteObj = _tree.GetObject((uint)dsId) as IDSRemotePointAuto;
    }

    /// <summary>
    /// The 1-based references map onto a 0-based array. For example, three references fill list[0]
    /// to list[2] with their geometry reference ids. Any exception, or an object that is not
    /// attached, gives an empty array. The setter discards values.
    /// </summary>
    public override IList<int> Ids
    {
        get
        {
            try
            {
                var objAttached = _tree.GetObject((uint)_dsId) as IDSAttached;
                if (objAttached != null)
                {
                    var refs = objAttached.GetReferences(0, false);
                    var list = new int[refs.Count];
                    for (uint j = 1; j <= refs.Count; ++j)
                    {
                        var reference = refs[j];
                        list[j - 1] = (int)reference.GeomReferenceId;
                    }
                    return list;
                }
            }
            catch { }
            return new int[0];
        }
        set { }
    }

    /// <summary>
    /// False when the tree lookup throws or the object is no longer a remote point, for example
    /// after it has been deleted.
    /// </summary>
    public bool IsValid
    {
        get
        {
            try
            {
                var obj = _tree.GetObject((uint)_dsId) as IDSRemotePointAuto;
                if (obj == null)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// An empty string is returned when the lookup fails or throws. Assignments are ignored.
    /// </summary>
    public override string Name
    {
        get
        {
            try
            {
                var obj = _tree.GetObject((uint)_dsId) as IDSRemotePointAuto;
                if (obj != null)
                {
                    return obj.Name;
                }
            }
            catch (Exception) { }
            return "";
        }
        set { }
    }

    /// <summary>
    /// The attachment type starts as Element and is filled by reference. Only an eUSolverNode
    /// attachment gives MeshNodes. Everything else, including an object that is not attached, gives
    /// GeometryEntities.
    /// </summary>
    public override SelectionTypeEnum SelectionType
    {
        get
        {
            var objAttached = _tree.GetObject((uint)_dsId) as IDSAttached;
            var attachmentType = DSAttachClassType.Element;
            if (objAttached != null)
            {
                objAttached.getAttachmentType(0, ref attachmentType);
                if (attachmentType == DSAttachClassType.eUSolverNode)
                {
                    return SelectionTypeEnum.MeshNodes;
                }
            }
            return SelectionTypeEnum.GeometryEntities;
        }
    }
    /// <summary>
    /// The getter passes the stored value through the consistent-unit conversion and labels it with
    /// the current consistent length unit. The setter converts the incoming Quantity into that unit
    /// before storing it.
    /// </summary>
    public Quantity LocationX
    {
        get
        {
            var val = UnitsLayer.ConvertToConsistentUnitSystem(_remoteObj.LocationX, _main, unitcategory);
            var unitstr = UnitsLayer.CurrentConsistentUnitString(_main, unitcategory);
            var q = new Quantity(val, unitstr);
            return q;
        }
        set
        {
            var unitstr = UnitsLayer.CurrentConsistentUnitString(_main, unitcategory);
            var val = value.GetConvertedValue(unitstr);
            _remoteObj.LocationX = val;
        }
    }
    /// <summary>
    /// Same conversion pattern as LocationX, applied to the Y coordinate.
    /// </summary>
    public Quantity LocationY
    {
        get
        {
            var val = UnitsLayer.ConvertToConsistentUnitSystem(_remoteObj.LocationY, _main, unitcategory);
            var unitstr = UnitsLayer.CurrentConsistentUnitString(_main, unitcategory);
            var q = new Quantity(val, unitstr);
            return q;
        }
        set
        {
            var unitstr = UnitsLayer.CurrentConsistentUnitString(_main, unitcategory);
            var val = value.GetConvertedValue(unitstr);
            _remoteObj.LocationY = val;
        }
    }
    /// <summary>
    /// Same conversion pattern as LocationX, applied to the Z coordinate.
    /// </summary>
    public Quantity LocationZ
    {
        get
        {
            var val = UnitsLayer.ConvertToConsistentUnitSystem(_remoteObj.LocationZ, _main, unitcategory);
            var unitstr = UnitsLayer.CurrentConsistentUnitString(_main, unitcategory);
            var q = new Quantity(val, unitstr);
            return q;
        }
        set
        {
            var unitstr = UnitsLayer.CurrentConsistentUnitString(_main, unitcategory);
            var val = value.GetConvertedValue(unitstr);
            _remoteObj.LocationZ = val;
        }
    }

    /// <summary>
    /// True only for DOFInactive; any other value counts as active.
    /// </summary>
    private bool DOFHelper(DOFActiveOrInactive component)
    {
        if (component == DOFActiveOrInactive.DOFInactive)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each of these six flags reports whether one translational or rotational component is set
    /// inactive on the remote point.
    /// </summary>
    public bool DOFXInactive
    {
        get { return DOFHelper(_remoteObj.ComponentXActiveOrInactive); }
    }

    public bool DOFYInactive
    {
        get { return DOFHelper(_remoteObj.ComponentYActiveOrInactive); }
    }

    public bool DOFZInactive
    {
        get { return DOFHelper(_remoteObj.ComponentZActiveOrInactive); }
    }

    public bool DOFRotXInactive
    {
        get { return DOFHelper(_remoteObj.RotationXActiveOrInactive); }
    }

    public bool DOFRotYInactive
    {
        get { return DOFHelper(_remoteObj.RotationYActiveOrInactive); }
    }

    public bool DOFRotZInactive
    {
        get { return DOFHelper(_remoteObj.RotationZActiveOrInactive); }
    }

    /// <summary>
    /// Only the Suppressed state counts; any other state returns false.
    /// </summary>
    public bool Suppressed
    {
        get { return _remoteObj.State == eObjectState.Suppressed; }
    }

    /// <summary>
    /// Walks from the add-in's current branch to its mesh control group. Returns the assembly mesh
    /// as an IMeshQuery only when it is also an IAssemblyMesh. Exceptions are logged and give null.
    /// </summary>
    private IMeshQuery GetMesh()
    {
        try
        {
            IAAPWBAddin accmodel = _main.InternalObject as IAAPWBAddin;
            if (accmodel is not null)
            {

                var dsBrHlp = accmodel.CurrentBranch as IDSBranchAuto;
                if (dsBrHlp is not null)
                {
                    IDSMeshControlGroupAuto dsMeshGp = dsBrHlp.MeshControlGroup as IDSMeshControlGroupAuto;
                    if (dsMeshGp is not null)
                    {
                        IAssemblyMesh mesh = dsMeshGp.AssemblyMesh as IAssemblyMesh;
                        IMeshQuery meshquery = dsMeshGp.AssemblyMesh as IMeshQuery;
                        if (mesh is not null)
                        {
                            return meshquery;
                        }
                    }
                }
            }
        }
        catch (Exception err)
        {
            Console.WriteLine(err);
        }
        return null;
    }

    /// <summary>
    /// Follows the same chain as GetMesh but returns the assembly mesh's independent mesh. A failed
    /// cast to IBodyMesh is caught, logged and gives null.
    /// </summary>
    private IBodyMesh GetIndependentMesh()
    {
        try
        {
            IAAPWBAddin accmodel = _main.InternalObject as IAAPWBAddin;
            if (accmodel is not null)
            {
                var dsBrHlp = accmodel.CurrentBranch as IDSBranchAuto;
                if (dsBrHlp is not null)
                {
                    IDSMeshControlGroupAuto dsMeshGp = dsBrHlp.MeshControlGroup as IDSMeshControlGroupAuto;
                    if (dsMeshGp is not null)
                    {
                        IAssemblyMesh mesh = dsMeshGp.AssemblyMesh as IAssemblyMesh;
                        if (mesh is not null)
                        {
                            IBodyMesh indpmesh = (IBodyMesh)mesh.GetIndependentMesh();
                            return indpmesh;
                        }
                    }
                }
            }
        }
        catch (Exception err)
        {
            Console.WriteLine(err);
        }
        return null;
    }

    /// <summary>
    /// Reads the remote point's mesh node reference and resolves it in the independent mesh. The
    /// result is 0 when that mesh is missing or is not an IMeshQuery. ReturnFunctionMemory runs
    /// after a successful lookup and also before an ArgumentException is rethrown as
    /// RemotePointException.
    /// </summary>
    public int NodeId
    {
        get
        {
            uint Xid = 67117057;

            Xid = 67117057;
            var reff = _remoteObj as IDSRemotePoint;
            // Stays 0 when _remoteObj is not an IDSRemotePoint, since the reference id is then
            // never read.
            uint meshid = 0;
            if (reff is not null)
                reff.getMeshNodeReferenceID(ref meshid);
            int meshnodeid = 0;
            var md = GetIndependentMesh() as IMeshQuery;
            if (md is not null)
            {
                try
                {
                    md.GetNodeId(0, Xid, meshid, 0, ref meshnodeid);
                    md.ReturnFunctionMemory();
                }
                catch (System.ArgumentException e)
                {
                    md.ReturnFunctionMemory();
                    throw new RemotePointException(e.Message);
                }
            }
            return meshnodeid;
        }
    }

    /// <summary>
    /// A selection of 0 means the global coordinate system. If no system reports IsGlobal, the
    /// lookup falls back to an id match against 0. The result is null when nothing matches or the
    /// data model is not a MechanicalDataModel.
    /// </summary>
    public ICoordinateSystem CoordinateSystem
    {
        get
        {
            var doc = _main.DataModel as MechanicalDataModel;
            if (doc is not null)
            {
                if (_remoteObj.CoordinateSystemSelection == 0)
                {
                    var gc = doc.CoordinateSystems.ToList().Find((ICoordinateSystem o) => {return o.IsGlobal();});
                    if (gc is not null)
                    {
                        return gc;
                    }
                }

                var related = doc.CoordinateSystems.ToList().Find(o => o.Id == _remoteObj.CoordinateSystemSelection);
                return related;
            }
            return null;
        }
    }

    /// <summary>
    /// Collects the ids of bodies reachable from each scoped geometry entity. A body adds itself, a
    /// face adds its body, an edge adds the bodies of its faces, and a vertex adds its bodies. The
    /// HashSet removes duplicates. For example, an edge shared by faces on bodies 5 and 7 keeps
    /// only prototypes with BodyID 5 or 7. An empty Ids list gives an empty result.
    /// </summary>
    public List<IModelIdealization> Prototypes
    {
        get
        {
            var idealizations = new List<IModelIdealization>();

            var bodiesIDs = new HashSet<int>();
            foreach (var geoitemid in this.Ids)
            {
                IGeoEntity item = _main.DataModel.GeoData.GeoEntityById(geoitemid);
                if (item is GeoBodyWrapper)
                {
                    bodiesIDs.Add((item as GeoBodyWrapper).Id);
                }
                if (item is GeoFaceWrapper)
                {
                    var gw = item as GeoFaceWrapper;
                    var body = gw.Body as GeoBodyWrapper;
                    if (body is not null)
                    {
                        bodiesIDs.Add(body.Id);
                    }
                }

                if (item is GeoEdgeWrapper)
                {
                    var faces = (item as GeoEdgeWrapper).Faces;
                    foreach (var face in faces)
                    {
                        var gw = face as GeoFaceWrapper;
                        if (gw is not null)
                        {
                            var bd = gw.Bodies;
                            foreach (var tmp in bd)
                            {
                                var body = tmp as GeoBodyWrapper;
                                if (body is not null)
                                {
                                    bodiesIDs.Add(body.Id);
                                }
                            }
                        }
                    }
                }

                if (item is GeoVertexWrapper)
                {
                    var gw = item as GeoVertexWrapper;
                    var bd = gw.Bodies;
                    foreach (var tmp in bd)
                    {
                        var body = tmp as GeoBodyWrapper;
                        if (body is not null)
                        {
                            bodiesIDs.Add(body.Id);
                        }
                    }
                }
            }
            var dm = _main.DataModel as MechanicalDataModel;
            if (dm is not null)
            {
                var d = dm.InternalObject as Dictionary<string, object>;
                if (d is not null)
                {
                    // The "model" key is indexed directly, so a missing key throws rather than
                    // giving null.
                    var model = d["model"] as IDSModelAuto;
                    if (model is not null)
                    {
                        var list = model.PrototypeGroup as IDSPrototypeGroupAuto;
                        if (list != null)
                        {
                            var objects = list.Prototypes as IDSCollectionAuto;
                            if (objects is not null)
                            {
                                // The prototype collection is 1-based; every prototype is wrapped
                                // before the body filter is applied.
                                for (int i = 1; i <= objects.Count; ++i)
                                {
                                    var obj = objects[i] as IDSPrototypeAuto;
                                    if (obj is not null)
                                    {
                                        idealizations.Add(new PrototypeWrapper(_main, obj));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return idealizations.FindAll(o => bodiesIDs.Contains((int)o.BodyID)).ToList();
        }
    }
    public bool IsGlobal
    {
        get
        {
            // Reports the remote point's GloballyAvailable flag as it is.
            return _remoteObj.GloballyAvailable;
        }
    }
    public bool IsUsedForDirectScoping
    {
        get
        {
            // The interop call writes an sbyte flag. Only the value 1 means true. The flag stays 0
            // when _remoteObj is not an IDSRemotePoint.
            sbyte tmp = 0;
            var remote = _remoteObj as IDSRemotePoint;
            if (remote is not null)
                remote.isUsedForDirectScoping(ref tmp);
            if (tmp == 1)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Read-only. The pinball size goes through the same consistent-unit conversion as the location
    /// getters.
    /// </summary>
    public Quantity PinballRadius
    {
        get {
                var val = UnitsLayer.ConvertToConsistentUnitSystem(_remoteObj.PinballSize, _main, unitcategory);
                var unitstr = UnitsLayer.CurrentConsistentUnitString(_main, unitcategory);
                var q = new Quantity(val, unitstr);
                return q;
            }
    }
}
}
