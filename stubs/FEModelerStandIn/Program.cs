// Stand-in of the external FE Modeler editor program (started with -FEModeler -port N [-b]).
// It connects back to the add-in over Melviren.IPC.Remoting and serves IFEModelerHelper.
using System;
using System.Threading;
using Melviren.FEModeler.RemoteItf;
using Melviren.IPC.Remoting.Client;

namespace Melmedex.FEModelerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "-port")
                    port = int.Parse(args[i + 1]);
            if (port == 0 || Array.IndexOf(args, "-FEModeler") < 0)
            {
                Console.Error.WriteLine("usage: .workbench -FEModeler -port N [-b]");
                return 1;
            }

            var editor = new FEModelerEditor();
            var connection = new ClientToServerConnection(port);
            connection.MarshalObject(editor, typeof(IFEModelerHelper));
            connection.Connect();
            editor.Ready();
            connection.WaitWhileServerAlive(editor.Closed);
            connection.Close();
            // Lets the reply to Exit reach the add-in before the process ends.
            Thread.Sleep(200);
            return 0;
        }
    }
}
