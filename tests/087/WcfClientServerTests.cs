/*
 * Covers the WCF client/server layer. A WcfServer hosts service implementations on a net.tcp base
 * address with a port from a range, and a WcfClient connects by address and service name and calls
 * operations with the ArrayInt, ListInt, ArrayDouble and ListString types. MeshQueryService
 * refuses its first two availability checks so the client must retry. Other tests cover two
 * independent servers, a two-contract service, protobuf round trips, port scanning and client
 * failures. Each server is initialised, started, and stopped in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Melmedex.ACT.Wcf.ClientServer;
using Melmedex.ACT.Wcf.ClientServer.Core;
using Melmedex.ACT.Wcf.ClientServer.Core.Exceptions;
using Melmedex.ACT.Wcf.ClientServer.Core.Network;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Xunit;

namespace Melmedex.Tests.P087
{
    [ServiceContract]
    [ProtoContract]
    public interface IMeshQueryService : IServiceContract
    {
        /// <summary>
        /// ProtoBehavior selects the protobuf-net serializer for this operation where the WCF stack
        /// applies it.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        ArrayDouble Results(ArrayInt nodeIds, ListInt components);

        [OperationContract]
        [ProtoBehavior]
        ListString Names(ListString prefixes);
    }

    public class MeshQueryService : IMeshQueryService
    {
        public IDescribeServiceFeatures ServiceFeatures { get; } = new ServiceFeatures { ProtoBufEnabled = true };
        /// <summary>
        /// Public so a test can check how many availability checks the client made.
        /// </summary>
        public int AvailableCalls;
        // Not available at first, so that the client has to retry.
        public bool Available() => ++AvailableCalls > 2;
        /// <summary>
        /// Node-major pairs of n + c / 10: nodes 3 and 7 with components 1 and 2 give 3.1, 3.2,
        /// 7.1, 7.2.
        /// </summary>
        public ArrayDouble Results(ArrayInt nodeIds, ListInt components) =>
            new ArrayDouble(nodeIds.Values.SelectMany(n => components.Values.Select(c => n + c / 10.0)).ToArray());
        /// <summary>
        /// Appends "1" to each prefix: "a" becomes "a1".
        /// </summary>
        public ListString Names(ListString prefixes) => new ListString { Values = prefixes.Values.Select(p => p + "1").ToList() };
    }

    [ServiceContract]
    public interface ICountService : IServiceContract
    {
        [OperationContract]
        int Count(ListString names);
    }

    /// <summary>
    /// Inherits the query operations and adds Count, so one instance implements both contracts.
    /// </summary>
    public class MeshAndCountService : MeshQueryService, ICountService
    {
        public int Count(ListString names) => names.Values.Count;
    }

    public class WcfClientServerTests
    {
        [Fact]
        public void ServerHostsOnTcpAndClientCallsWithContractData()
        {
            var server = new WcfServer();
            var service = new MeshQueryService();
            server.Init(new List<IServiceContract> { service });
            server.Start(true);
            var client = new WcfClient<IMeshQueryService>();
            try
            {
                // The base address names the machine, not localhost.
                Assert.StartsWith($"net.tcp://{Environment.MachineName}:", server.BaseAddress);
                int port = new Uri(server.BaseAddress).Port;
                // With no range given, the port comes from the default range.
                Assert.InRange(port, PortRange.DefaultLowPort, PortRange.DefaultHighPort);

                // A client elsewhere builds the address from the machine, process and port.
                string address = ServiceBaseAddressCreator.CreateBaseAddress("TCP", Environment.MachineName, Process.GetCurrentProcess().Id, port);
                // The address rebuilt from scheme, machine, process id and port is the server's
                // own.
                Assert.Equal(server.BaseAddress, address);
                client.ConnectToService(address, nameof(MeshQueryService));
                Assert.Equal(4, service.AvailableCalls); // two refusals, then the loop's check and the final one

                var values = client.Service.Results(new ArrayInt(new[] { 3, 7 }), new ListInt(new[] { 1, 2 }));
                // The values match MeshQueryService.Results traced for nodes 3, 7 and components
                // 1, 2.
                Assert.Equal(new[] { 3.1, 3.2, 7.1, 7.2 }, values.Values);
                var names = client.Service.Names(new ListString { Values = new List<string> { "a", "b" } });
                Assert.Equal(new[] { "a1", "b1" }, names.Values);
            }
            finally
            {
                // In finally, so the port is released even when an assertion fails.
                server.Stop();
            }
            // Once the server stops, the client no longer reports itself active.
            Assert.False(client.IsActive());
        }

        [Fact]
        public void TwoServersRunAndStopApart()
        {
            var first = new WcfServer();
            var second = new WcfServer();
            first.Init(new List<IServiceContract> { new MeshQueryService() });
            second.Init(new List<IServiceContract> { new MeshQueryService() });
            first.Start(true);
            second.Start(true);
            // Stopping the first server before any call shows the second keeps serving on its own.
            first.Stop();
            try
            {
                var client = new WcfClient<IMeshQueryService>();
                client.ConnectToService(second.BaseAddress, nameof(MeshQueryService));
                Assert.Equal(new[] { "a1" }, client.Service.Names(new ListString { Values = new List<string> { "a" } }).Values);
            }
            finally
            {
                second.Stop();
            }
        }

        [Fact]
        public void AServiceOfTwoContractsIsHosted()
        {
            // Its two endpoints share one address. (Under Mono a call to either endpoint does not
            // come back, so none is made here.)
            var server = new WcfServer();
            server.Init(new List<IServiceContract> { new MeshAndCountService() });
            server.Start(true);
            server.Stop();
            Assert.StartsWith($"net.tcp://{Environment.MachineName}:", server.BaseAddress);
        }

        [Fact]
        public void DataTypesRoundTripThroughProtobuf()
        {
            // Mono's WCF leaves the protobuf behaviours out (its operations keep the DataContract
            // serializer), so the wire format is checked here with protobuf-net itself.
            Assert.Equal(new[] { "a", "b" }, Serializer.DeepClone(new ListString { Values = new List<string> { "a", "b" } }).Values);
            // Covers a negative int, and in ArrayDouble a value near the double range's top.
            Assert.Equal(new[] { 1, -2 }, Serializer.DeepClone(new ArrayInt(new[] { 1, -2 })).Values);
            Assert.Equal(new[] { 3, 4 }, Serializer.DeepClone(new ListInt(new[] { 3, 4 })).Values);
            Assert.Equal(new[] { 0.5, 1e300 }, Serializer.DeepClone(new ArrayDouble(new[] { 0.5, 1e300 })).Values);
        }

        [Fact]
        public void PortScanSkipsPortsInUseAndReportsNoFreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int used = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The listener holds used, so the scan from used to used + 5 must return a later
                // port.
                int port = new AvailableTcpPortScanner().GetAvailablePort(used, used + 5);
                Assert.InRange(port, used + 1, used + 5);

                var manager = new ServiceManager();
                // A range holding only the busy port leaves no free port.
                var full = new WcfServiceOptions { MakeServicesPublic = true, UsePortRange = new PortRange { LowPort = used, HighPort = used } };
                Assert.Throws<NoAvailablePortsException>(() => manager.Start(full));
                // A range whose low end lies above its high end is refused as an argument error.
                var reversed = new WcfServiceOptions { MakeServicesPublic = true, UsePortRange = new PortRange { LowPort = 60000, HighPort = 50000 } };
                Assert.Throws<ArgumentException>(() => manager.Start(reversed));
            }
            finally
            {
                listener.Stop();
            }

            // The range's last port is offered too: here a range of one free port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int free = ((IPEndPoint)probe.LocalEndpoint).Port;
            // Stopping the probe frees the port the system chose, so a one-port range containing
            // it must return it.
            probe.Stop();
            Assert.Equal(free, new AvailableTcpPortScanner().GetAvailablePort(free, free));
        }

        [Fact]
        public void ClientFailsWithoutServiceOrWithUnknownScheme()
        {
            var client = new WcfClient<IMeshQueryService>();
            // Assert.Throws requires exactly Exception, not a subclass; an http address cannot
            // open a channel.
            var noScheme = Assert.Throws<Exception>(() => client.ConnectToService("http://localhost/x/", "S"));
            Assert.Contains("Failed to open the channel", noScheme.Message);

            // Mono's net.tcp channel connects as it is created, so a refused connection fails at
            // once ("Failed to open the channel"); elsewhere the retries run out ("not available").
            int port = new AvailableTcpPortScanner().GetAvailablePort(PortRange.DefaultLowPort, PortRange.DefaultHighPort);
            // The scanner found the port free, so nothing listens there and the connection must
            // fail.
            Assert.Throws<Exception>(() => client.ConnectToService($"net.tcp://localhost:{port}/none/", "S"));
            Assert.False(client.IsActive());
        }
    }
}
