/*
 * Checks that a page reaching a panel service over a WebSocket raises that service's
 * ConnectionOpened event. A server under a fresh name registers the "panel" service. A
 * ClientWebSocket connects to /ACT/panel on the server's port and sends a FirstConnection message
 * as UTF-8 text. The test waits up to ten seconds each for the connect, the send and the event.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using Melmedex.ACT.Core.UI;
using Xunit;

namespace Melmedex.Tests.P079
{
    public class PageServiceTests
    {
        [Fact]
        public void APageThatConnectsToAPanelServiceIsReportedToThatService()
        {
            WSServer server = WSServer.GetServer("P079_" + Guid.NewGuid().ToString("N"));
            WebService service = server.CreateAndRegisterService("panel");
            var opened = new ManualResetEventSlim();
            service.ConnectionOpened += (sender, e) => opened.Set();
            try
            {
                using (var page = new ClientWebSocket())
                {
                    Assert.True(page.ConnectAsync(new Uri("ws://localhost:" + server.Port + "/ACT/panel"), CancellationToken.None).Wait(10000));
                    string message = new ServiceWebObject { Service = "FirstConnection" }.WriteToString(true);
                    page.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None).Wait(10000);

                    Assert.True(opened.Wait(10000));
                }
            }
            finally
            {
                server.Dispose();
            }
        }
    }
}
