// Example of part 096, run from the repository: `dotnet build examples/096_LSDYNA/096_LSDYNA.csproj &&
// MONO_IOMAP=all mono examples/096_LSDYNA/bin/Debug/096_LSDYNA.exe [folder]`. It plays the structural editor: loads the LSDYNA
// extension through the ACT core, builds a model of one quadratic tetrahedron, joins the extension's solver to an
// explicit analysis, checks the analysis, solves it in the folder (a new temporary one by default) with the solver
// programs' stand-in (stubs/LSDynaStandIn) with its results at 10 points (the output controls), reads them back
// through the reader the solver names, solves it again as MPP in double precision in millimetres with the memory of
// each process given (in "mpp"),
// writes the files of a remote solve ("remote"), then solves a small restart of it to a later end time (in the
// folder's "restart" folder; its type set through its controller, which switches the editor's menu filters) and a
// full restart (in "fullrestart"). The end time is set through its controller. The body's keywords typed by the
// user give its material; the menu writes the deck to a file chosen and reads the MPP run's d3plot back in. Last, a
// spring with damping and a rigid body force (in "springs"), a dynamic relaxation refused for want of a licence, and
// an aluminium of the engineering data solved in millimetres (MPP, "nmm"), centimetres ("cgs") and micrometres ("µmks"),
// each deck in its units; then the decks of an argon, a thermal steel and a concrete in their units ("materials").
using System;
using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Common.Geometry;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.DSGUIState;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSWBApplet;
using Melmedex.Common.Interop.WBGUIDriver;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.UI.Toolkit;

internal static class Program
{
    private static int Main(string[] args)
    {
        string folder = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "lsdyna096_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);

        // The mesh: four corners, then the middles of the edges 1-2, 2-3, 3-1, 1-4, 2-4, 3-4.
        var mesh = new MeshWrapper();
        double[][] nodes =
        {
            new[] { 0.0, 0, 0 }, new[] { 1.0, 0, 0 }, new[] { 0.0, 1, 0 }, new[] { 0.0, 0, 1 },
            new[] { 0.5, 0, 0 }, new[] { 0.5, 0.5, 0 }, new[] { 0.0, 0.5, 0 },
            new[] { 0.0, 0, 0.5 }, new[] { 0.5, 0, 0.5 }, new[] { 0.0, 0.5, 0.5 },
        };
        for (int i = 0; i < nodes.Length; i++)
            mesh.AddNode(i + 1, nodes[i][0], nodes[i][1], nodes[i][2]);

        var geometry = new GeoDataWrapper();
        var assembly = new GeoAssemblyWrapper { Name = "Model" };
        var part = new GeoPartWrapper { Id = 2, Name = "Block", GeoData = geometry };
        assembly.Parts.Add(part);
        geometry.Assemblies.Add(assembly);
        GeoBodyWrapper body = part.AddBody(1, "Block", GeoBodyTypeEnum.GeoBodySolid, null);
        mesh.AddElement(1, ElementTypeEnum.kTet10, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, 1, body);

        var environment = new DSEnvironment { ID = 1 };
        var analysis = new Analysis { Name = "Explicit Dynamics", Id = 1, SolverName = "LSDYNA", WorkingDir = folder + Path.DirectorySeparatorChar, MeshData = mesh, GeoData = geometry, InternalObject = environment };
        var dataModel = new MechanicalDataModel { GeoData = geometry };
        dataModel.Meshes["Global"] = mesh;
        dataModel.AnalysisList.Add(analysis);
        var model = new DSModel { BoundingBox = new[] { 0.0, 0, 0, 1, 1, 1 } };
        model.Prototypes.Add(new DSPrototype(body.Id));
        dataModel.InternalObject["model"] = model;
        // The editor's GUI driver (its menus ask the filters the extension sets up) and its tree.
        var guiDriver = new WBGUIDriver();
        dataModel.InternalObject["ds"] = new DSApplication(WBUnitSystemType.W_SI_M_KG_s_UST) { GUIState = new DSGUIState { GUIDriver = guiDriver } };
        var tree = new DSTreeRoot();
        dataModel.InternalObject["tree"] = tree;

        string extensions = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "extensions");
        MechanicalApplicationAPI application = MechanicalApplicationAPI.Start(dataModel, extensions);
        var extension = application.Extension("LSDYNA");
        if (extension == null)
        {
            Console.Error.WriteLine("The LSDYNA extension is not loaded.");
            return 1;
        }
        Console.WriteLine("Reader classes in the extension's scope: {0}",
            extension.ScriptScope.ContainsVariable("DynaReaderWrapperClass") && extension.ScriptScope.ContainsVariable("BinoutReaderWrapper"));
        SimSolver solver = application.AddSolver(extension, "LSDYNA", analysis);
        Console.WriteLine("Solver {0} of extension {1} on analysis '{2}'", solver.Name, extension.Name, analysis.Name);

        // The step controls as the details view runs their controllers: the end time goes to the analysis settings.
        var stepControls = (ISimPropertyGroup)solver.Properties.GetByName("Step Controls");
        var endTime = (SimProperty)stepControls.Properties.GetByName("Endtime");
        endTime.Value = 0.001;
        endTime.Validate();
        var massScaling = (SimProperty)stepControls.Properties.GetByName("Automatic Mass Scaling");
        massScaling.OnActivateProperty(true, 0, 0, 0, 0);
        Console.WriteLine("End time of the analysis settings: {0}; mass scaling options: {1}", environment.EndTime, string.Join(", ", massScaling.Options));
        var solverType = (SimProperty)((ISimPropertyGroup)solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Solver Type");
        solverType.OnActivateProperty(true, 0, 0, 0, 0);
        Console.WriteLine("Solver types: {0}", string.Join(", ", solverType.Options));
        // Global damping on, its magnitude (shown then) written as *DAMPING_GLOBAL.
        var dampingControls = (ISimPropertyGroup)solver.Properties.GetByName("Damping Controls");
        var damping = (SimProperty)dampingControls.Properties.GetByName("Global Damping");
        damping.OnActivateProperty(true, 0, 0, 0, 0);
        damping.Value = "Yes";
        damping.Validate();
        dampingControls.Properties.GetByName("Magnitude").Value = 0.05;
        Console.WriteLine("Global damping: {0}; magnitude shown: {1}", string.Join(", ", damping.Options), dampingControls.Properties.GetByName("Magnitude").Visible);
        // The thermal steps (written for a thermal model only): a fixed step, its bounds read-only then.
        var thermalSteps = (ISimPropertyGroup)solver.Properties.GetByName("Thermal Step Controls");
        var automaticStepping = (SimProperty)thermalSteps.Properties.GetByName("Automatic Time Stepping");
        automaticStepping.OnActivateProperty(true, 0, 0, 0, 0);
        automaticStepping.Value = "No";
        automaticStepping.Validate();
        Console.WriteLine("Thermal automatic time stepping: {0}; maximum step read-only: {1}", string.Join(", ", automaticStepping.Options), thermalSteps.Properties.GetByName("Maximum Time Step").ReadOnly);

        // The output controls: the results at 10 equally spaced points, the value shown once that is chosen.
        var outputControls = (ISimPropertyGroup)solver.Properties.GetByName("Output Controls");
        var resultsAt = (SimProperty)outputControls.Properties.GetByName("Calculate Results At");
        resultsAt.OnActivateProperty(true, 0, 0, 0, 0);
        resultsAt.Value = "Equally Spaced Points";
        resultsAt.Validate();
        outputControls.Properties.GetByName("--- Value").Value = 10;
        Console.WriteLine("Results at: {0}; points shown: {1}", string.Join(", ", resultsAt.Options), outputControls.Properties.GetByName("--- Value").Visible);
        // The time history outputs: the nodal data at 100 points (the global data and the others always asked for).
        var historyControls = (ISimPropertyGroup)solver.Properties.GetByName("Time History Output Controls");
        var historyAt = (SimProperty)historyControls.Properties.GetByName("Calculate Time History At");
        historyAt.Value = "Equally Spaced Points";
        historyAt.Validate();
        historyControls.Properties.GetByName("--- Value").Value = 100;
        var firstOutput = (SimProperty)historyControls.Properties.GetByName("Output1");
        firstOutput.OnActivateProperty(true, 0, 0, 0, 0);
        firstOutput.Value = "Nodal Data";
        firstOutput.Validate();
        Console.WriteLine("Time history outputs: {0}; next shown: {1}", string.Join(", ", firstOutput.Options), historyControls.Properties.GetByName("Output2").Visible);
        var precision = (SimProperty)((ISimPropertyGroup)solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Solver Precision");
        precision.OnActivateProperty(true, 0, 0, 0, 0);
        Console.WriteLine("Solver precisions: {0}", string.Join(", ", precision.Options));

        // The memory given to the program by hand (MEMORY=200M on its command line).
        var memoryManagement = (ISimPropertyGroup)solver.Properties.GetByName("Memory Management");
        var allocation = (SimProperty)memoryManagement.Properties.GetByName("Memory Allocation");
        allocation.OnActivateProperty(true, 0, 0, 0, 0);
        allocation.Value = "Manual";
        allocation.Validate();
        memoryManagement.Properties.GetByName("--- Value").Value = 200;

        // Keywords the user typed under the body (a commands object): its material, renumbered to the body's part.
        ((DSPrototype)model.Prototypes[0]).CommandEditors.Add(new DSCommandEditor { Text = "*MAT_ELASTIC\n        99    7850.0     2e+11       0.3\n" });

        int valid = solver.IsAnalysisValid(true);
        Console.WriteLine("Analysis valid: {0}", valid == 1);

        // The solver programs' stand-in is installed beside this program (MELMEDEX/bin/linx64).
        if (Environment.GetEnvironmentVariable("AWP_ROOT") == null)
            Environment.SetEnvironmentVariable("AWP_ROOT", Path.GetDirectoryName(typeof(Program).Assembly.Location));
        if (Environment.GetEnvironmentVariable("MELMEDEX_SYSDIR") == null)
            Environment.SetEnvironmentVariable("MELMEDEX_SYSDIR", "linx64");
        // The menu's Write Input File: the deck to the file chosen in the save dialog.
        var api = (Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI)extension.ExtensionAPI;
        DialogAnswers.Add(Path.Combine(folder, "written.k"));
        LSDynaSolverExtension.MenuUtils.OnClickWriteInputFile(api, analysis);
        Console.WriteLine("Written by the menu: {0}", File.Exists(Path.Combine(folder, "written.k")));
        // A kinetic energy chart of the whole model under the solution information, filled from the program's glstat.
        environment.ResultCharts.Add(new DSResultChart { ID = 31, ResultChartType = (int)MechanicalTools.ResultChartTypeEnum.KineticEnergy });
        bool solved = application.Solve(solver, analysis);
        string deck = Path.Combine(folder, "input.k");
        Console.WriteLine("Deck {0}: {1} lines", deck, File.ReadAllLines(deck).Length);
        Console.Write(File.ReadAllText(deck));
        Console.WriteLine("Solved: {0}; {1}", solved, File.ReadAllLines(Path.Combine(folder, "solve.out"))[0]);
        Console.WriteLine("Chart's history (file.nlh): {0}", string.Join(" | ", File.ReadAllLines(Path.Combine(folder, "file.nlh")).Where(l => l.Contains("RESULT_TRACKER_"))));

        // The results, read back as the editor reads them: the reader and folders file.actres names.
        string[] actres = File.ReadAllLines(Path.Combine(folder, "file.actres"));
        string readerName = actres.First(l => l.StartsWith("READER ")).Substring(7);
        string[] infos = actres.Where(l => l.StartsWith("READERINFO ")).Select(l => l.Substring(11)).ToArray();
        var reader = extension.GetReader(readerName, infos);
        Console.WriteLine("Reader {0}: steps {1}", readerName, string.Join(" ", reader.GetStepValues()));
        Console.WriteLine("Results: {0}", string.Join(", ", reader.GetResultNames()));

        // The same model solved as MPP: the MPI launcher runs the MPP program, whose binout l2a turns into the ASCII files.
        string mppFolder = Path.Combine(folder, "mpp") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(mppFolder);
        var mppAnalysis = new Analysis { Name = "Explicit Dynamics (MPP)", Id = 3, SolverName = "LSDYNA", WorkingDir = mppFolder, MeshData = mesh, GeoData = geometry };
        dataModel.AnalysisList.Add(mppAnalysis);
        SimSolver mppSolver = application.AddSolver(extension, "LSDYNA", mppAnalysis);
        var processingType = (ISimPropertyGroup)((ISimPropertyGroup)mppSolver.Properties.GetByName("Memory Management")).Properties.GetByName("Processing Type");
        processingType.Value = "MPP";
        // The memory of each process by hand (MEMORY2=100M).
        processingType.Properties.GetByName("Per Process Memory Allocation").Value = "Manual";
        processingType.Properties.GetByName("--- Value").Value = 100;
        var mppControls = (ISimPropertyGroup)mppSolver.Properties.GetByName("Solver Controls");
        mppControls.Properties.GetByName("Solver Precision").Value = "Solver Precision Double";
        // Its deck in millimetres (the unit systems its controller lists).
        var unitSystem = (SimProperty)mppControls.Properties.GetByName("Unit System");
        unitSystem.OnActivateProperty(true, 0, 0, 0, 0);
        unitSystem.Value = "nmm";
        Console.WriteLine("Unit systems: {0}", string.Join(", ", unitSystem.Options));
        bool mppSolved = application.Solve(mppSolver, mppAnalysis);
        Console.WriteLine("Solved as MPP in double precision: {0}; {1}; units {2}", mppSolved, File.ReadAllLines(Path.Combine(mppFolder, "solve.out")).First(),
            File.ReadAllLines(Path.Combine(mppFolder, "file.actunits"))[0]);

        // The deck of a solve on a remote site (097's SolveProcessSiteType.SolveOnRsm): the job's commands.xml and SecInput.txt.
        string remoteFolder = Path.Combine(folder, "remote") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(remoteFolder);
        var remote = new Analysis
        {
            Name = "Explicit Dynamics (remote)", Id = 5, SolverName = "LSDYNA", WorkingDir = remoteFolder, MeshData = mesh, GeoData = geometry,
            InternalObject = new DSEnvironment { ID = 5, SolveProcessSite = 4 },
        };
        dataModel.AnalysisList.Add(remote);
        application.AddSolver(extension, "LSDYNA", remote).OnBeforeSolve();
        Console.WriteLine("Remote job files: commands.xml {0}, SecInput.txt {1}", File.Exists(Path.Combine(remoteFolder, "commands.xml")), File.Exists(Path.Combine(remoteFolder, "SecInput.txt")));

        // A small restart of the solved analysis, to a later end time: an analysis whose initial conditions are it.
        string restartFolder = Path.Combine(folder, "restart") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(restartFolder);
        var restart = new Analysis
        {
            Name = "Restart", Id = 2, SolverName = "RestartLSDYNA", WorkingDir = restartFolder, MeshData = mesh, GeoData = geometry,
            InternalObject = new DSEnvironment { ID = 2, InitialConditionAnalysisId = analysis.Id },
        };
        dataModel.AnalysisList.Add(restart);
        SimSolver restartSolver = application.AddSolver(extension, "RestartLSDYNA", restart);
        // The restart type through its controller: 097's filters hide the loads from the editor's menus while the
        // small restart is the analysis active in the tree (the editor's GUI driver asks the filters).
        tree.FirstActiveBranch = new DSBranch { Environment = restart.InternalObject };
        var restartType = (SimProperty)restartSolver.Properties.GetByName("Restart Type");
        restartType.Value = "Small Restart";
        restartType.Validate();
        Console.WriteLine("Force shown in the small restart's menus: {0}",
            guiDriver.MenuListener.IsVisible("/toolbarList/toolbar[@stringid='ID_Loads']/button[@stringid='ID_EnvironmentInsertStructuralLoadForce']"));
        ((ISimPropertyGroup)restartSolver.Properties.GetByName("Step Controls")).Properties.GetByName("Endtime").Value = 0.002;
        bool restarted = application.Solve(restartSolver, restart);
        Console.WriteLine("Restarted: {0}; steps {1}", restarted,
            string.Join(" ", File.ReadAllLines(Path.Combine(restartFolder, "file.actres")).Where(l => !l.Contains(" "))));

        // A full restart: its deck holds the model again, and it goes on from the dump to the later end time.
        string fullFolder = Path.Combine(folder, "fullrestart") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(fullFolder);
        var full = new Analysis
        {
            Name = "Full Restart", Id = 4, SolverName = "RestartLSDYNA", WorkingDir = fullFolder, MeshData = mesh, GeoData = geometry,
            InternalObject = new DSEnvironment { ID = 4, InitialConditionAnalysisId = analysis.Id },
        };
        dataModel.AnalysisList.Add(full);
        SimSolver fullSolver = application.AddSolver(extension, "RestartLSDYNA", full);
        fullSolver.Properties.GetByName("Restart Type").Value = "Full Restart";
        ((ISimPropertyGroup)fullSolver.Properties.GetByName("Step Controls")).Properties.GetByName("Endtime").Value = 0.002;
        bool fullRestarted = application.Solve(fullSolver, full);
        Console.WriteLine("Full restart: {0}; {1}", fullRestarted, File.ReadAllLines(Path.Combine(fullFolder, "solve.out")).First());

        // The menu's Read Result File: the warning ignored, the MPP run's d3plot chosen, indexed for the editor.
        DialogAnswers.Add("Ignore");
        DialogAnswers.Add(Path.Combine(mppFolder, "d3plot"));
        LSDynaSolverExtension.MenuUtils.OnReadResultFile(api, analysis);
        Console.WriteLine("Results read from {0}", environment.ResultFile);
        // A spring with damping from a grounded remote point to one on the body (the editor's independent mesh has a
        // node for each), written to the deck of an analysis in "springs"; a rigid body force inserted in it, whose
        // controller lists its components.
        string springFolder = Path.Combine(folder, "springs") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(springFolder);
        var springs = new Analysis { Name = "Springs", Id = 6, SolverName = "LSDYNA", WorkingDir = springFolder, MeshData = mesh, GeoData = geometry, Parent = dataModel };
        dataModel.AnalysisList.Add(springs);
        var assemblyMesh = new Melmedex.Common.Interop.MelvirenStdObjects.AssemblyMesh();
        assemblyMesh.IndependentMesh.NodeIdsByReference[1] = 11;
        assemblyMesh.IndependentMesh.NodeIdsByReference[2] = 12;
        ((MechanicalExtensionAPI)extension.ExtensionAPI).InternalObject = new Melmedex.Common.Interop.AAPWBAddin.AAPWBAddin
        {
            CurrentBranch = new DSBranch { MeshControlGroup = new DSMeshControlGroup { AssemblyMesh = assemblyMesh } },
        };
        var independent = new MeshWrapper();
        independent.AddNode(11, 0, 0, 2);
        independent.AddNode(12, 0, 0, 1);
        mesh.IndependentMesh = independent;
        var ground = new DSRemotePoint(21) { Name = "Ground", LocationZ = 2.0, MeshNodeReferenceId = 1 };
        var onBody = new DSRemotePoint(22) { Name = "Block", LocationZ = 1.0, MeshNodeReferenceId = 2 };
        onBody.GeometryIds.Add(body.Id);
        foreach (var point in new[] { ground, onBody })
        {
            model.RemotePoints.Add(point);
            tree.Objects[(uint)point.ID] = point;
        }
        model.Springs.Add(new DSSpring(31)
        {
            SpringType = MechanicalTools.SpringTypeEnum.LongitudinalSpring, SpringBehavior = MechanicalTools.SpringBehaviorEnum.LinearSpring,
            SpringLongStiffness = 1000.0, SpringLongDamping = 5.0, SpringLength = 1.0, ReferenceRemotePointSelection = 21, MobileRemotePointSelection = 22,
        });
        var springsSolver = application.AddSolver(extension, "LSDYNA", springs);
        springsSolver.OnBeforeSolve();
        Console.WriteLine("Spring and damper: {0}", string.Join(", ", File.ReadAllLines(Path.Combine(springFolder, "input.k"))
            .Where(l => l == "*MAT_SPRING_ELASTIC" || l == "*MAT_DAMPER_VISCOUS" || l == "*ELEMENT_DISCRETE")));
        var force = application.AddLoad(extension, "Rigid Body Force", springs);
        var component = (SimProperty)force.Properties.GetByName("Component");
        component.OnActivateProperty(true, 0, 0, 0, 0);
        Console.WriteLine("Rigid body force components: {0}", string.Join(", ", component.Options));
        // The force on the body, its magnitude a table of times and forces (in N, the current unit of Force): written
        // as the load's curve and *LOAD_RIGID_BODY.
        force.Properties.GetByName("Geometry").Value = new Melmedex.ACT.Core.Utilities.SelectionInfo { Ids = new int[] { body.Id } };
        var magnitudeTable = (SimPropertyTable)force.Properties.GetByName("Magnitude");
        foreach (double[] row in new[] { new[] { 0.0, 0 }, new[] { 0.001, 250 } })
        {
            magnitudeTable.AddRow();
            magnitudeTable.Properties.GetByName("Time").Value = row[0];
            magnitudeTable.Properties.GetByName("Magnitude").Value = row[1];
            magnitudeTable.SaveActiveRow();
        }
        springsSolver.OnBeforeSolve();
        Console.WriteLine("Rigid body force written: {0}", File.ReadAllLines(Path.Combine(springFolder, "input.k")).Contains("*LOAD_RIGID_BODY"));
        // A dynamic relaxation is offered where the object's canadd allows: the solver licence is refused here.
        var relaxation = extension.SimulationDataManager.ObjectDefinitions.Single(d => d.Name == "DynamicRelaxation");
        var canAdd = new Melmedex.ACT.Core.Callbacks.CanAdd(application);
        canAdd.Initialize(extension.ScriptScope, relaxation.CallbackNameCanAdd, extension.ScriptEngine.Operations);
        Console.WriteLine("Dynamic relaxation offered: {0}", canAdd.Invoke(springs, relaxation.Name));

        // The body's material from the engineering data in place of the typed keywords: an aluminium of density
        // 2700 kg m^-3, solved as MPP in millimetres (in "nmm"), in centimetres (in "cgs") and in micrometres (in "µmks",
        // where the coordinates in metres fill their columns), each deck in its units.
        ((DSPrototype)model.Prototypes[0]).CommandEditors.Clear();
        var aluminium = new Melmedex.EngineeringData.Material.MaterialClass { NameInSource = "Aluminium" };
        AddProperty(aluminium, "Density", "", "", "Density", 2700.0, "kg m^-3");
        AddProperty(aluminium, "Elasticity", "Isotropic", "", "Young's Modulus", 7e10, "Pa", "Poisson's Ratio", 0.33, "");
        AddProperty(aluminium, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.8e8, "Pa", "Tangent Modulus", 5e8, "Pa");
        model.Materials.Add(aluminium);
        body.Material = aluminium;
        bool unitsSolved = true;
        foreach (var units in new[] { new { Name = "nmm", Id = 7, Type = "MPP" }, new { Name = "cgs", Id = 8, Type = "SMP" }, new { Name = "µmks", Id = 9, Type = "SMP" } })
        {
            string unitsFolder = Path.Combine(folder, units.Name) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(unitsFolder);
            var unitsAnalysis = new Analysis { Name = "Explicit Dynamics (" + units.Name + ")", Id = units.Id, SolverName = "LSDYNA", WorkingDir = unitsFolder, MeshData = mesh, GeoData = geometry, Parent = dataModel };
            dataModel.AnalysisList.Add(unitsAnalysis);
            SimSolver unitsSolver = application.AddSolver(extension, "LSDYNA", unitsAnalysis);
            ((ISimPropertyGroup)((ISimPropertyGroup)unitsSolver.Properties.GetByName("Memory Management")).Properties.GetByName("Processing Type")).Value = units.Type;
            ((ISimPropertyGroup)unitsSolver.Properties.GetByName("Solver Controls")).Properties.GetByName("Unit System").Value = units.Name;
            bool unitsSolve = application.Solve(unitsSolver, unitsAnalysis);
            unitsSolved &= unitsSolve;
            string[] unitsDeck = File.ReadAllLines(Path.Combine(unitsFolder, "input.k"));
            Console.WriteLine("Solved in {0} ({1}): {2}; *MAT_PLASTIC_KINEMATIC {3}", units.Name, units.Type, unitsSolve,
                unitsDeck.SkipWhile(l => l != "*MAT_PLASTIC_KINEMATIC").Skip(2).FirstOrDefault());
        }

        // The decks of other materials (in "materials"): an argon (an ideal gas) in millimetres, its internal energy a
        // unit volume's; a steel of density 15.2315 slug ft^-3 (7850 kg m^-3) in a coupled thermal analysis in
        // millimetres, with its thermal card; a concrete in inches, the factor of its stresses to MPa on its card.
        string materialsFolder = Path.Combine(folder, "materials") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(materialsFolder);
        var materialsAnalysis = new Analysis { Name = "Materials", Id = 10, SolverName = "LSDYNA", WorkingDir = materialsFolder, MeshData = mesh, GeoData = geometry, Parent = dataModel };
        dataModel.AnalysisList.Add(materialsAnalysis);
        SimSolver materialsSolver = application.AddSolver(extension, "LSDYNA", materialsAnalysis);
        var materialsControls = (ISimPropertyGroup)materialsSolver.Properties.GetByName("Solver Controls");
        var argon = new Melmedex.EngineeringData.Material.MaterialClass { NameInSource = "Argon" };
        AddProperty(argon, "Density", "", "", "Density", 1.6, "kg m^-3");
        AddProperty(argon, "Ideal Gas EOS", "", "", "Adiabatic Exponent γ", 1.67, "", "Specific Internal Energy", 2e5, "J kg^-1");
        var steel = new Melmedex.EngineeringData.Material.MaterialClass { NameInSource = "Steel" };
        AddProperty(steel, "Density", "", "", "Density", 15.2315, "slug ft^-3");
        AddProperty(steel, "Elasticity", "Isotropic", "", "Young's Modulus", 2.1e11, "Pa", "Poisson's Ratio", 0.3, "");
        AddProperty(steel, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.5e8, "Pa", "Tangent Modulus", 1.45e9, "Pa");
        AddProperty(steel, "Specific Heat", "", "", "Specific Heat", 434.0, "J kg^-1 C^-1");
        AddProperty(steel, "Thermal Conductivity", "", "", "Thermal Conductivity", 60.5, "W m^-1 C^-1");
        var concrete = new Melmedex.EngineeringData.Material.MaterialClass { NameInSource = "Concrete" };
        AddProperty(concrete, "Density", "", "", "Density", 2300.0, "kg m^-3");
        AddProperty(concrete, "Concrete EC2", "", "", "Compressive Strength", 3e7, "Pa", "Tensile Stress to cause Cracking", 3e6, "Pa",
            "Fraction of Reinforcment in X-Axis", 0.01, "", "Fraction of Reinforcment in Y-Axis", 0.01, "", "Young's Modulus of Reinforcement", 2e11, "Pa",
            "Poisson's Ratio of Reinforcement", 0.3, "", "Ultimate Stress of Reinforcement", 5e8, "Pa", "Strain to fully open a crack", 0.0025, "",
            "Maximum friction shear stress on crack planes", 1e6, "Pa", "Maximum through-thickness shear stress after cracking", 1e6, "Pa",
            "Strain parameter for aggregate interlock", 0.001, "", "Young's Modulus of Concrete", 3e10, "Pa", "Poisson's Ratio of Concrete", 0.2, "");
        foreach (string[] qualifier in new[] { new[] { "Concrete Aggregate Type", "Siliceous" }, new[] { "Type of Reinforcement", "Hot rolled reinforcing steel" } })
        {
            var added = concrete.GetPropertyByType("Concrete EC2").MaterialPropertyDatas.Get(0).QualifierColl.AddNew();
            added.Name = qualifier[0];
            added.Qualification = qualifier[1];
        }
        foreach (var material in new[] { new { Material = argon, Units = "nmm", Card = "*EOS_LINEAR_POLYNOMIAL", Line = 4 },
            new { Material = steel, Units = "nmm", Card = "*MAT_PLASTIC_KINEMATIC", Line = 2 }, new { Material = steel, Units = "nmm", Card = "*MAT_THERMAL_ISOTROPIC", Line = 4 },
            new { Material = concrete, Units = "Bin", Card = "*MAT_CONCRETE_EC2", Line = 2 } })
        {
            model.Materials.Clear();
            model.Materials.Add(material.Material);
            body.Material = material.Material;
            materialsControls.Properties.GetByName("Unit System").Value = material.Units;
            materialsControls.Properties.GetByName("Solver Type").Value = material.Material == steel ? "Coupled Structural Thermal Analysis" : "Program Controlled";
            materialsSolver.OnBeforeSolve();
            Console.WriteLine("{0} in {1}: {2} {3}", material.Material.NameInSource, material.Units, material.Card,
                File.ReadAllLines(Path.Combine(materialsFolder, "input.k")).SkipWhile(l => l != material.Card).Skip(material.Line).FirstOrDefault());
        }
        return valid == 1 && solved && mppSolved && restarted && fullRestarted && unitsSolved ? 0 : 2;
    }

    /// <summary>One property of the material, with one row of the named values (value and unit pairs).</summary>
    private static void AddProperty(Melmedex.EngineeringData.Material.IMaterial material, string type, string behavior, string method, params object[] values)
    {
        var property = material.MaterialProperties.AddNew();
        property.TypeName = type;
        property.Behavior = behavior;
        property.DefinitionMethod = method;
        var data = property.MaterialPropertyDatas.AddNew();
        data.TypeName = type;
        data.AddRows(1);
        for (int i = 0; i < values.Length; i += 3)
            data.Variables.AddNew((string)values[i], true).SetDatum(0, (double)values[i + 1], (string)values[i + 2]);
    }
}
