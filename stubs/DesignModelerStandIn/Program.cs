// Stand-in of the external DesignModeler program (started as <install>/aisol/.workbench -AGApplet -port N [-b]).
// It connects back to the add-in over Melviren.IPC.Remoting, serves IDesignModelerHelper and calls the add-in's
// IDesignModelerCallbackHelper. As the installation's launcher it starts the other applets built beside it
// (-FEModeler: the FE Modeler editor's stand-in; -MeshingMode and -DSApplet: the Meshing editor's stand-in), and
// runs a command in the installation's environment (-cmd <program> <arguments>: 018 starts the ACT launcher so).
using System;
using System.IO;
using System.Threading;
using Melviren.DesignModeler.RemoteItf;
using Melviren.IPC.Remoting.Client;

namespace Melmedex.DesignModelerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 1 && args[0] == "-cmd")
            {
                var command = new System.Diagnostics.ProcessStartInfo(args[1], string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\""), 2, args.Length - 2)) { UseShellExecute = false };
                using (System.Diagnostics.Process program = System.Diagnostics.Process.Start(command))
                {
                    program.WaitForExit();
                    return program.ExitCode;
                }
            }
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "-port")
                    port = int.Parse(args[i + 1]);
            string here = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            if (Array.IndexOf(args, "-FEModeler") >= 0 && File.Exists(Path.Combine(here, "FEModelerEditor.exe")))
                return AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(here, "FEModelerEditor.exe"), args);
            if ((Array.IndexOf(args, "-MeshingMode") >= 0 || Array.IndexOf(args, "-DSApplet") >= 0) && File.Exists(Path.Combine(here, "MeshingEditor.exe")))
                return AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(here, "MeshingEditor.exe"), args);
            if (port == 0 || Array.IndexOf(args, "-AGApplet") < 0)
            {
                Console.Error.WriteLine("usage: .workbench -AGApplet -port N [-b]");
                return 1;
            }

            var connection = new ClientToServerConnection(port);
            IDesignModelerCallbackHelper callbacks = null;
            var editor = new DesignModelerEditor(() => callbacks ?? (callbacks = (IDesignModelerCallbackHelper)connection.Connect(typeof(IDesignModelerCallbackHelper))));
            connection.MarshalObject(editor, typeof(IDesignModelerHelper));
            connection.Connect();
            editor.Ready();
            connection.WaitWhileServerAlive(editor.Closed);
            connection.Close();
            // Lets the reply to ExitDesignModeler reach the add-in before the process ends.
            Thread.Sleep(200);
            return 0;
        }
    }
}
