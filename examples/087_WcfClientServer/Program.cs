/*
 * Hosts one SumService in a WcfServer, reaches it through a WcfClient typed by the ISumService
 * contract, and calls both of its protobuf-serialised operations. The client's address is the
 * server's base address followed by the service's class name, the same string that is printed. The
 * server is stopped in a finally block, so it also shuts down when a call throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Melmedex.ACT.Wcf.ClientServer;
using Melmedex.ACT.Wcf.ClientServer.Core;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Example087
{
    /// <summary>A small service contract of the kind the library hosts.</summary>
    [ServiceContract]
    [ProtoContract]
    public interface ISumService : IServiceContract
    {
        [OperationContract]
        [ProtoBehavior]
        ArrayDouble Scale(ArrayDouble values, double factor);

        [OperationContract]
        [ProtoBehavior]
        ListString Names(ListInt ids);
    }

    /// <summary>
    /// InstanceContextMode.Single makes one service object serve every call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SumService : ISumService
    {
        public IDescribeServiceFeatures ServiceFeatures { get; } = new ServiceFeatures { ProtoBufEnabled = true };
        public bool Available() { return true; }
        /// <summary>
        /// Each value is multiplied by factor: {1.0, 2.5} × 2 gives {2, 5}.
        /// </summary>
        public ArrayDouble Scale(ArrayDouble values, double factor) { return new ArrayDouble(values.Values.Select(v => v * factor).ToArray()); }
        /// <summary>
        /// Each id becomes "node" plus the id: {3, 7} gives "node3 node7".
        /// </summary>
        public ListString Names(ListInt ids) { return new ListString { Values = ids.Values.Select(i => "node" + i).ToList() }; }
    }

    public static class Program
    {
        public static int Main()
        {
            // A public service (net.tcp on a free port found by the port scanner); a private one
            // (net.pipe) opens under Mono too, but Mono's clients can't reach it.
            var server = new WcfServer();
            server.Init(new List<IServiceContract> { new SumService() });
            server.Start(true);
            Console.WriteLine("Hosted at " + server.BaseAddress + nameof(SumService));
            try
            {
                var client = new WcfClient<ISumService>();
                // The service name must match the name the host published, which is the SumService
                // class name.
                client.ConnectToService(server.BaseAddress, nameof(SumService));
                var scaled = client.Service.Scale(new ArrayDouble(new[] { 1.0, 2.5 }), 2);
                Console.WriteLine("Scale: " + string.Join(" ", scaled.Values));
                var names = client.Service.Names(new ListInt(new[] { 3, 7 }));
                Console.WriteLine("Names: " + string.Join(" ", names.Values));
            }
            finally
            {
                server.Stop();
            }
            return 0;
        }
    }
}
