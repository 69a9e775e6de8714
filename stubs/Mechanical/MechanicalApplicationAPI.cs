// Stand-in of the structural editor as a host of the ACT core (see README): the application the extension manager
// is started with in the "Mechanical" context, over the in-memory model the host (the example, the tests) builds.
// Each extension gets a MechanicalExtensionAPI over that model; a solver of an extension is joined to an analysis
// of the model as the editor joins it (a MechanicalUserSolver over the core's solver entity), a load likewise.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.DataModel;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interop;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical.User;

namespace Melmedex.ACT.Mechanical
{
    public partial class MechanicalApplicationAPI : ApplicationAPI, IObjectManager
    {
        public MechanicalApplicationAPI(MechanicalDataModel dataModel)
        {
            ContextName = "Mechanical";
            IsBatch = true;
            DataModel = dataModel;
            // The editor is the application of its process.
            MechanicalAPI.Instance.ApplicationAPI = this;
        }

        public MechanicalDataModel DataModel { get; private set; }

        public GeneralManager Manager { get; set; }

        public override ApplicationContext ApplicationContext
        {
            get { return Manager.MainContext; }
        }

        public override ReadOnlyCollection<string> SupportedControls
        {
            get { return new List<string> { "text", "float", "integer", "select", "scoping" }.AsReadOnly(); }
        }

        /// <summary>The editor's user interface, the one every extension's API hands on.</summary>
        public MechanicalUserInterface UserInterface { get; } = new MechanicalUserInterface();

        protected override ExtensionAPI CreateExtensionApi(Extension extension)
        {
            return new MechanicalExtensionAPI(ApplicationContext, extension, DataModel) { UserInterface = UserInterface };
        }

        /// <summary>Starts the extension manager in the editor's context and loads the extensions of the folder.</summary>
        public static MechanicalApplicationAPI Start(MechanicalDataModel dataModel, string extensionFolder)
        {
            var application = new MechanicalApplicationAPI(dataModel);
            var manager = new GeneralManager(application) { SearchExtensions = false };
            application.Manager = manager;
            manager.Initialize();
            manager.AddExtensionFolders(new[] { extensionFolder });
            manager.MainContext.StartApplication();
            foreach (IExtensionDefinition definition in ExtensionHelper.ExtensionDefinitions(manager.ExtensionManager).ToList())
                manager.LoadExtension(definition);
            return application;
        }

        /// <summary>The loaded extension of the name given.</summary>
        public Extension Extension(string name)
        {
            return ApplicationContext.Extensions.FirstOrDefault(e => e.Name == name);
        }

        /// <summary>Sets the solver of the extension's definition on the analysis, as the editor does when an
        /// analysis of that solver is inserted.</summary>
        public SimSolver AddSolver(Extension extension, string solverName, Analysis analysis)
        {
            SimDataDefinition definition = extension.SimulationDataManager.ObjectDefinitions
                .First(d => d.Name == solverName && typeof(SimSolver).IsAssignableFrom(d.ObjectType));
            // The editor names an analysis's solver after the solver and its extension ("LSDYNA@LSDYNA").
            analysis.SolverName = solverName + "@" + extension.Name;
            return (SimSolver)ApplicationContext.CreateEntityUsingApplicationObject(definition, analysis);
        }

        /// <summary>Inserts a load (an object) of the extension's definition in the analysis, as the editor does from its
        /// toolbar: the analysis's user load over the core's load entity.</summary>
        public SimLoad AddLoad(Extension extension, string loadName, Analysis analysis)
        {
            SimDataDefinition definition = extension.SimulationDataManager.ObjectDefinitions
                .First(d => d.Name == loadName && typeof(SimLoad).IsAssignableFrom(d.ObjectType));
            return (SimLoad)ApplicationContext.CreateEntityUsingApplicationObject(definition, analysis);
        }

        /// <summary>Solves the analysis with its solver as the editor does. The deck is written first, in the analysis's
        /// folder (its solver files); the solve runs in a scratch folder under it ("SolverScratch"), where the editor
        /// copies the solver files, and which is the analysis's working folder and the current directory while the
        /// solver runs (the program writes there, the core writes file.actres there); then the results are checked and
        /// the files of the run copied back. True when the solve and the check succeed.</summary>
        public bool Solve(SimSolver solver, Analysis analysis)
        {
            string files = analysis.WorkingDir;
            string scratch = Path.Combine(files, "SolverScratch") + Path.DirectorySeparatorChar;
            string previous = Environment.CurrentDirectory;
            solver.OnBeforeSolve();
            CopyFiles(files, scratch);
            analysis.WorkingDir = scratch;
            Environment.CurrentDirectory = scratch;
            try
            {
                return solver.OnSolve() && solver.OnCheckResults();
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                analysis.WorkingDir = files;
                CopyFiles(scratch, files);
            }
        }

        private static void CopyFiles(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
        }

        public IEnumerable<Type> SupportedObjects
        {
            get { return new[] { typeof(SimSolver) }; }
        }

        public void RegisterObjectDefinition(SimDataDefinition definition)
        {
        }

        public void UnregisterObjectDefinition(SimDataDefinition definition)
        {
        }

        public void BindEntityWithNewObject(SimEntity entity, object parent, ObjectLocationEnum location)
        {
            BindEntityWithExistingObject(entity, parent);
        }

        public void BindEntityWithExistingObject(SimEntity entity)
        {
            throw new NotSupportedException("The editor stand-in binds an entity to the analysis it is given.");
        }

        public void BindEntityWithExistingObject(SimEntity entity, object applicationObject)
        {
            var analysis = (Analysis)applicationObject;
            var load = entity as SimLoad;
            if (load != null)
            {
                var userLoad = new MechanicalUserLoad(load, analysis);
                entity.BindWithApplication(userLoad, new MechanicalEntity(entity, this, analysis));
                analysis.Loads.Add(userLoad);
                return;
            }
            var solver = entity as SimSolver;
            if (solver == null)
                throw new NotSupportedException("The editor stand-in joins solvers and loads only: " + entity.GetType().Name);
            var userSolver = new MechanicalUserSolver(solver, analysis);
            entity.BindWithApplication(userSolver, new MechanicalEntity(entity, this, analysis));
            analysis.Solver = userSolver;
        }

        public void UnbindEntity(SimEntity entity)
        {
            entity.UnbindWithApplication();
        }

        public void Save(BinaryWriter writer)
        {
        }

        public void Resume(BinaryReader reader)
        {
        }
    }

    /// <summary>The editor's object an entity of an extension is bound to (the analysis of a solver or load).</summary>
    public partial class MechanicalEntity : IApplicationEntity
    {
        private readonly Analysis _analysis;

        public MechanicalEntity(SimEntity entity, MechanicalApplicationAPI applicationApi, Analysis analysis)
        {
            Entity = entity;
            ApplicationApi = applicationApi;
            _analysis = analysis;
        }

        public SimEntity Entity { get; private set; }

        public void BindEntity(SimEntity entity, bool isFirst)
        {
            Entity = entity;
        }

        public void NotifyChange()
        {
        }

        public void SetAsActiveObject()
        {
        }

        public IEnumerable<int> DefaultGeometryIds
        {
            get { return Enumerable.Empty<int>(); }
        }

        public ISelectionInfo DefaultScoping
        {
            get { return null; }
        }

        public ObjectIdentifier ObjectIdentifier
        {
            get { return null; }
        }

        public ObjectLocationEnum ObjectLocation
        {
            get { return ObjectLocationEnum.Default; }
        }

        public IApplicationObject Parent
        {
            get { return null; }
        }

        public IDataModelObject DataModelObject
        {
            get { return _analysis; }
        }

        public bool AreEqual(IApplicationObject other)
        {
            return ReferenceEquals(this, other);
        }

        public void Dispose()
        {
        }
    }
}

namespace Melmedex.ACT.Mechanical.User
{
    /// <summary>The custom solver of an analysis of the editor, over the ACT core's solver.</summary>
    public class MechanicalUserSolver : Melmedex.ACT.Core.UserObject.UserSolver, Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserSolver
    {
        public MechanicalUserSolver(SimSolver solver, IAnalysis analysis) : base(solver)
        {
            Analysis = analysis;
        }

        public IAnalysis Analysis { get; private set; }

        /// <summary>The deck generated (onbeforesolve) and handed to the file (onwriteinputfile).</summary>
        internal void WriteInputFile(string filename)
        {
            Entity.OnBeforeSolve();
            Entity.OnWriteInputFile(filename);
        }
    }
}
