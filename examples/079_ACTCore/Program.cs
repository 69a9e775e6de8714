// Example of part 079, run from this folder: `dotnet build && mono bin/Debug/079_ACTCore.exe extensions`.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Interop;

/// <summary>
/// ExampleApplication.ApplicationContext reads Manager without a check, so Main assigns Manager
/// right after building the GeneralManager and before calling Initialize; anything that read the
/// context earlier would find Manager null.
/// </summary>
internal static class Program
{
    /// <summary>The application the host hands to the ACT core.</summary>
    private class ExampleApplication : ApplicationAPI
    {
        public ExampleApplication()
        {
            ContextName = "Project";
            IsBatch = true;
        }

        public GeneralManager Manager { get; set; }

        public override ApplicationContext ApplicationContext
        {
            get { return Manager.MainContext; }
        }

        /// <summary>
        /// A new read-only list is built on every read, offering the core exactly two control
        /// kinds, "text" and "float".
        /// </summary>
        public override ReadOnlyCollection<string> SupportedControls
        {
            get { return new List<string> { "text", "float" }.AsReadOnly(); }
        }

        /// <summary>
        /// Each extension gets its own ExampleExtensionAPI, all built on the one shared application
        /// context.
        /// </summary>
        protected override ExtensionAPI CreateExtensionApi(Extension extension)
        {
            return new ExampleExtensionAPI(ApplicationContext, extension);
        }
    }

    private class ExampleExtensionAPI : ExtensionAPI
    {
        public ExampleExtensionAPI(ApplicationContext context, Extension extension) : base(context, extension) { }

        public override void CleanUp() { }

        public override IApplicationObject ApplicationDataModel
        {
            get { return null; }
        }
    }

    private static void Main(string[] args)
    {
        // Without an argument, the folder is "extensions" under the current directory, made
        // absolute before it is handed to the manager.
        string folder = System.IO.Path.GetFullPath(args.Length > 0 ? args[0] : "extensions");
        var application = new ExampleApplication();
        // SearchExtensions is switched off; the only folder handed over is the one
        // AddExtensionFolders receives.
        var manager = new GeneralManager(application) { SearchExtensions = false };
        application.Manager = manager;
        manager.Initialize();
        manager.AddExtensionFolders(new[] { folder });
        manager.MainContext.StartApplication();

        // ToList copies the definitions first, so LoadExtension inside the loop does not run while
        // the definitions are still being enumerated.
        foreach (IExtensionDefinition definition in ExtensionHelper.ExtensionDefinitions(manager.ExtensionManager).ToList())
        {
            manager.LoadExtension(definition);
            // The Loaded flag is read after LoadExtension and printed with the major and minor
            // version, as in "Name 1.2 by Author: loaded True".
            Console.WriteLine("{0} {1}.{2} by {3}: loaded {4}", definition.Name, definition.Version.Major, definition.Version.Minor, definition.Author, definition.Loaded);
        }
        foreach (Extension extension in manager.MainContext.Extensions)
        {
            object answer;
            // Only extensions whose script scope defines a variable named "answer" print a line;
            // the others print nothing.
            if (extension.ScriptScope.TryGetVariable("answer", out answer))
                Console.WriteLine("{0}: answer = {1}", extension.Name, answer);
        }
    }
}
