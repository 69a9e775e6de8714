// Stand-in of the external Meshing editor program (started with -MeshingMode -port N [-b] [-ajnin]).
// It connects back to the add-in over Melviren.IPC.Remoting and serves IMeshingHelper.
using System;
using System.Threading;
using Melviren.IPC.Remoting.Client;
using Melviren.Meshing.RemoteItf;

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
            if (port == 0 || Array.IndexOf(args, "-MeshingMode") < 0)
            {
                Console.Error.WriteLine("usage: .workbench -MeshingMode -port N [-b] [-ajnin]");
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
    }
}
