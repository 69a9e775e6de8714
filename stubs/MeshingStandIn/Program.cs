// Stand-in of the external Meshing editor program (started with -MeshingMode -port N [-b] [-ajnin]), and of the
// Simulation editor program (the same program started with -DSApplet -port N [-b] [-readonly]).
// It connects back to the add-in over Melviren.IPC.Remoting and serves IMeshingHelper, or ISimulationHelper.
using System;
using System.Threading;
using Melviren.IPC.Remoting.Client;
using Melviren.Meshing.RemoteItf;
using Melviren.Simulation.RemoteItf;

namespace Melmedex.MeshingStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "-port")
                    port = int.Parse(args[i + 1]);
            if (port != 0 && Array.IndexOf(args, "-DSApplet") >= 0)
                return RunSimulationEditor(port, Array.IndexOf(args, "-b") >= 0, Array.IndexOf(args, "-readonly") >= 0);
            if (port == 0 || Array.IndexOf(args, "-MeshingMode") < 0)
            {
                Console.Error.WriteLine("usage: .workbench -MeshingMode -port N [-b] [-ajnin], or .workbench -DSApplet -port N [-b] [-readonly]");
                return 1;
            }

            var editor = new MeshingEditor(Array.IndexOf(args, "-b") >= 0);
            var connection = new ClientToServerConnection(port);
            connection.MarshalObject(editor, typeof(IMeshingHelper));
            connection.Connect();
            editor.Ready();
            connection.WaitWhileServerAlive(editor.Closed);
            connection.Close();
            // Lets the reply to the last call reach the add-in before the process ends.
            Thread.Sleep(200);
            return 0;
        }

        private static int RunSimulationEditor(int port, bool batch, bool readOnly)
        {
            var editor = new SimulationEditor(batch, readOnly);
            var connection = new ClientToServerConnection(port);
            connection.MarshalObject(editor, typeof(ISimulationHelper));
            connection.Connect();
            editor.Ready();
            connection.WaitWhileServerAlive(editor.Closed);
            connection.Close();
            Thread.Sleep(200);
            return 0;
        }
    }
}
