/*
 * Test fixture that builds a fresh MELMEDEX environment: it points the solver root variable at the
 * stub build, makes a unique temporary directory, sends the project directory variable into it,
 * replaces the current Session and loads the schematic and MELMEDEX add-ins. Tests then drive the
 * add-in through Invoke, which packs alternating name and value arguments and an optional typed
 * output for a named command and waits for it, and they read results through the project of the
 * root command context. Dispose unloads the MELMEDEX add-in and clears the project directory
 * variable.
 */
using System;
using System.IO;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.MELMEDEX.DataModel;

namespace Melmedex.Tests.P003
{
    /// <summary>
    /// A new session with the MELMEDEX add-in loaded, its commands invoked by name as the start
    /// invokes them, the solver stand-in found through AWP_ROOT&lt;version&gt;, and a project directory of its own.
    /// </summary>
    public sealed class MapdlSession : IDisposable
    {
        public MapdlSession()
        {
            // CodeBase is a file URI; LocalPath turns it into a path, and the stub build is then
            // found three folders above the test assembly's folder, so the fixture depends on that
            // folder layout.
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(MapdlSession).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(Path.Combine(testDirectory, "../../../stubs/MelmedexSolver/bin/Debug")));
            // The GUID in format N (hex digits, no hyphens) makes the directory name unique for
            // each session, so tests do not share files.
            Directory = Path.Combine(Path.GetTempPath(), "mapdl-test-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(Directory);
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", Path.Combine(Directory, "project"));
            Session.Current = new Session();
            AddinManager.LoadAddinObject(new Melmedex.ProjectSchematic.ProjectSchematicAddin());
            AddinManager.LoadAddinObject(addin);
            Context = Session.Current.CommandManager.RootContext;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this instance exists when it is
        /// loaded, and it is the same one that Dispose unloads.
        /// </summary>
        private readonly Melmedex.MELMEDEX.Core.Addin addin = new Melmedex.MELMEDEX.Core.Addin();

        public string Directory { get; private set; }
        public IFullContext Context { get; private set; }
        public Project Project { get { return Context.Project; } }

        /// <summary>Runs the command; the value of its return output, if an output of that name is asked for.</summary>
        public T Invoke<T>(string name, string output, params object[] namesAndValues)
        {
            var arguments = new ArgumentDictionary();
            for (int i = 0; i < namesAndValues.Length; i += 2) arguments[(string)namesAndValues[i]] = namesAndValues[i + 1];
            var result = new Output<T>();
            if (output != null) arguments[output] = result;
            Context.InvokeAsync(name, arguments).Wait();
            return output != null ? result.Get() : default(T);
        }

        public void Invoke(string name, params object[] namesAndValues)
        {
            Invoke<object>(name, null, namesAndValues);
        }

        public DataContainerReference CreateSetup()
        {
            return Invoke<DataContainerReference>("MAPDL.CreateSetupContainer", "CreatedContainer", "Name", "Setup");
        }

        public string WriteFile(string name, string text)
        {
            // Files are written to the session's own temporary directory, not to the project
            // directory, and the full path is returned for commands that take a file path.
            string path = Path.Combine(Directory, name);
            File.WriteAllText(path, text);
            return path;
        }

        public SetupDataObject Setup(DataContainerReference container)
        {
            // Finds the container's MapdlSetup entity and binds it to its data object, which gives
            // typed access to members such as InputFiles.
            return Project.Bind<SetupDataObject>(Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", container));
        }

        public string WorkingDirectory(DataContainerReference container)
        {
            // The container's unique system directory name, joined to the MELMEDEX add-in folder
            // of the project's file manager.
            return Project.FileManager.GetActiveAddinDirectoryPath(
                Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Context, container), "MELMEDEX");
        }

        public void Dispose()
        {
            AddinManager.UnloadAddinObject(addin);
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", null);
        }
    }
}
