// Stand-in of the external AQWA editor program (MelmedexWBU.exe started with -AQWAApplet -port N).
// It connects back to the add-in over Melviren.IPC.Remoting, serves IAQWAHelper and calls IAQWACallbackHelper.
using System;
using System.Threading;
using Melviren.AQWA.RemoteItf;
using Melviren.IPC.Remoting.Client;

namespace Melmedex.AqwaEditorStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "-port")
                    port = int.Parse(args[i + 1]);
            if (port == 0)
            {
                Console.Error.WriteLine("usage: MelmedexWBU.exe -AQWAApplet -port N");
                return 1;
            }

            var editor = new AqwaEditor();
            var connection = new ClientToServerConnection(port);
            editor.StopAnswering = connection.Close;
            connection.MarshalObject(editor, typeof(IAQWAHelper));
            connection.Connect();
            editor.Attach((IAQWACallbackHelper)connection.Connect(typeof(IAQWACallbackHelper)),
                (IAQWAParameterEventHandlers)connection.Connect(typeof(IAQWAParameterEventHandlers), typeof(IAQWACallbackHelper)));
            connection.WaitWhileServerAlive(editor.Closed);
            connection.Close();
            // Lets the reply to WB2CloseAQWAWB reach the add-in before the process ends.
            Thread.Sleep(200);
            return 0;
        }
    }
}
