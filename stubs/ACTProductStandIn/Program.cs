// Stand-in of a product that hosts ACT (the host's project page, application context "Project"), which
// can't be had here. Its ACT core (079) serves the App Builder's client service over .NET remoting; the
// product opens the App Builder as its menu does (the launcher, -ide -uri <the service's address>), here
// on 127.0.0.1. While the App Builder records, the product runs the commands it was given, each one
// journaled (the App Builder receives them as the journal's commands). When the App Builder ends, the
// product prints the extension the App Builder last sent it and whether it is loaded.
//
//   mono ACTProductStandIn.exe [-command "<command>"]... <launcher.exe> <more arguments of the App Builder>
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.ConnectionServices;
using Melmedex.ACT.Interfaces.Common;

internal static class Program
{
    private class ProductApplication : ApplicationAPI
    {
        public ProductApplication() { ContextName = "Project"; IsBatch = true; }
        public GeneralManager Manager { get; set; }
        public override ApplicationContext ApplicationContext { get { return Manager.MainContext; } }
        public override ReadOnlyCollection<string> SupportedControls { get { return new List<string> { "text", "float" }.AsReadOnly(); } }
        protected override ExtensionAPI CreateExtensionApi(Extension extension) { return new ProductExtensionAPI(ApplicationContext, extension); }
    }

    private class ProductExtensionAPI : ExtensionAPI
    {
        public ProductExtensionAPI(ApplicationContext context, Extension extension) : base(context, extension) { }
        public override void CleanUp() { }
        public override IApplicationObject ApplicationDataModel { get { return null; } }
    }

    /// <summary>The product's journal recorder: while started, the commands the product runs are journaled.</summary>
    private class Recorder : IJournalRecorder
    {
        public JournalCode JournalCode { get; private set; }
        public bool Started { get; private set; }
        public JournalCode Start() { JournalCode = new JournalCode(); Started = true; return JournalCode; }
        public JournalCode Stop() { Started = false; return JournalCode; }
    }

    private class ProductManager : GeneralManager
    {
        public ProductManager(ApplicationAPI application) : base(application) { }
        public readonly Recorder Recorder = new Recorder();
        public override IJournalRecorder GetJournalRecorder() { return Recorder; }
    }

    private static int Main(string[] args)
    {
        var commands = new List<string>();
        int i = 0;
        while (i + 1 < args.Length && args[i] == "-command")
        {
            commands.Add(args[i + 1]);
            i += 2;
        }
        if (i >= args.Length)
        {
            Console.Error.WriteLine("usage: ACTProductStandIn.exe [-command <command>]... <launcher.exe> [arguments]");
            return 2;
        }
        string launcher = args[i];
        var rest = new List<string>();
        for (int j = i + 1; j < args.Length; j++)
            rest.Add(args[j].Contains(" ") ? "\"" + args[j] + "\"" : args[j]);

        var application = new ProductApplication();
        var manager = new ProductManager(application);
        application.Manager = manager;
        manager.Initialize();
        manager.MainContext.StartApplication();

        AppBuilderClientService client = manager.MainContext.GetOrCreateClientService();
        client.WaitConnectionFromServer();
        string uri = new UriBuilder(client.GetUri()) { Host = "127.0.0.1" }.Uri.ToString();

        var start = new ProcessStartInfo("mono", "\"" + launcher + "\" -ide -uri " + uri + " " + string.Join(" ", rest))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        using (Process appBuilder = Process.Start(start))
        {
            // The commands run once the App Builder says it records (its journal listens by then).
            appBuilder.OutputDataReceived += (sender, line) =>
            {
                if (line.Data == null)
                    return;
                Console.WriteLine(line.Data);
                if (line.Data.Trim() == "recording" && manager.Recorder.Started)
                {
                    foreach (string command in commands)
                    {
                        Console.WriteLine("product runs: " + command);
                        manager.Recorder.JournalCode.AddCommand(command.Split(' ')[0], command + Environment.NewLine);
                    }
                }
            };
            appBuilder.BeginOutputReadLine();
            appBuilder.WaitForExit();

            PrintExtension(client);
            return appBuilder.ExitCode;
        }
    }

    private static void PrintExtension(AppBuilderClientService client)
    {
        var extension = client.GetIDEExtension();
        Console.WriteLine("product's App Builder extension (" + (extension.Loaded ? "loaded" : "not loaded") + "):");
        Console.WriteLine(extension.Content);
    }
}
