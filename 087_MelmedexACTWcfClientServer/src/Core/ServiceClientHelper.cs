/*
 * Builds a client proxy of contract type T for a service at the base address plus the service
 * name. The binding type follows the address scheme and has no security. Protobuf serialization is
 * added only when T itself carries ProtoContractAttribute. The binding and the serializer must
 * both be compatible with what the host configured, or calls cannot interoperate.
 */
using Melmedex.ACT.Wcf.ClientServer.Core.Exceptions;
using ProtoBuf.ServiceModel;
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    public class ServiceClientHelper<T> where T : IServiceContract
    {
        public T CreateService(string baseAddress, string serviceName)
        {
            // No separator is inserted; the base address is expected to end with a slash already.
            string address = baseAddress + serviceName;
            Binding binding = CreateBinding(baseAddress);
            ChannelFactory<T> channelFactory = new ChannelFactory<T>(binding, address);
            TryAddProtoBufBehavior(channelFactory);
            // CreateChannel makes the proxy without contacting the server; an absent service only
            // shows up when an operation is invoked.
            T service = channelFactory.CreateChannel();

            return service;
        }

        private void TryAddProtoBufBehavior(ChannelFactory<T> channelFactory)
        {
            // Only attributes declared directly on T are checked, because inherit is false.
            var attributes = typeof(T).GetCustomAttributes(typeof(ProtoBuf.ProtoContractAttribute), false);
            if (attributes.Any())
            {
                channelFactory.Endpoint.Behaviors.Add(new ProtoEndpointBehavior());
            }
        }

        private Binding CreateBinding(string address)
        {
            // The scheme test is case-insensitive; any scheme other than net.tcp or net.pipe is
            // rejected below.
            var isTcp = address.ToLower().StartsWith("net.tcp");
            var isPipe = address.ToLower().StartsWith("net.pipe");

            Binding binding;

            if (isTcp)
            {
                // No transport security and maximal message and buffer sizes, the same settings
                // the host uses for its bindings.
                binding = new NetTcpBinding(SecurityMode.None) { MaxBufferSize = int.MaxValue, MaxReceivedMessageSize = int.MaxValue };
            }
            else if (isPipe)
            {
                binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None) { MaxBufferSize = int.MaxValue, MaxReceivedMessageSize = int.MaxValue };
            }
            else
            {
                throw new ArgumentException("Address must be either tcp or named piped");
            }

            return binding;
        }
    }
}
