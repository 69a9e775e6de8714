/*
 * Hosts one service object as a singleton WCF ServiceHost, with one endpoint for each service
 * contract the object implements. Start discards any host left from a previous attempt and builds
 * a fresh one. It configures the metadata and debug behaviors, adds endpoints for the qualifying
 * interfaces at the manager's current BaseAddress, and opens the host. All endpoints on a host
 * share one binding object whose type follows the BaseAddress scheme. Protobuf and timeouts come
 * from the service object's ServiceFeatures.
 */
using System;
using System.Linq;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using Melmedex.ACT.Wcf.ClientServer.Core.Exceptions;

namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    internal class WcfServiceHoster
    {
        /// <summary>
        /// Non-null only between Start and Stop, and replaced on every Start.
        /// </summary>
        protected ServiceHost _serviceHost;
        private readonly IServiceContract _serviceObject;
        private readonly ServiceManager _manager;
        /// <summary>
        /// Binding shared by every endpoint of the current host; it is reset on each Start, so
        /// every new host gets its own binding.
        /// </summary>
        private Binding _binding;

        public WcfServiceHoster(ServiceManager manager, IServiceContract serviceObject)
        {
            _manager = manager;
            _serviceObject = serviceObject;
        }

        public void Start(WcfServiceOptions wcfServiceOptions)
        {
            if (_serviceHost != null)
            {
                // Close on a faulted host throws, while Abort tears it down at once in any state,
                // including after a failed Open.
                _serviceHost.Abort();
            }
            _binding = null;
            // Passing an instance to ServiceHost requires InstanceContextMode.Single, which
            // SetupServiceMetadata sets before Open.
            _serviceHost = new ServiceHost(_serviceObject);
            SetupServiceMetadata();
            SetupServiceDebug();
            var interfaces = _serviceObject.GetType().GetInterfaces()
                .Where(contract =>
                {
                    // E.g. for a class implementing IResultQueryService, IServiceContract and
                    // IDisposable, only IResultQueryService qualifies: IDisposable fails this
                    // test, and IServiceContract is excluded below.
                    if (typeof(IServiceContract).IsAssignableFrom(contract)) //Select interfaces inheriting IServiceContract
                    {
                        // Only attributes declared on the interface itself count; an inheriting
                        // interface without its own ServiceContract attribute is skipped.
                        if (contract.GetCustomAttributes(false).FirstOrDefault(m => m is ServiceContractAttribute) != null) //With ServiceContract attributes
                        {
                            return contract != typeof(IServiceContract);//Filter them as we are only interested in their inheritors
                        }
                    }
                    return false;
                })
                .Select(contract => contract).ToList();

            foreach (var intface in interfaces)
            {
                // Every contract gets the same URI, which is built from the implementation class
                // name rather than from the contract.
                var baseAddress = GetAddress(intface);
                var serviceEndpoint = CreateEndpoint(intface, baseAddress);
                TryAddProtobuf(serviceEndpoint);
            }
            // Open throws AddressAlreadyInUseException when the address is taken; ServiceManager
            // catches it and retries with a new base address.
            Open();
        }


        /// <summary>
        /// Close lets in-flight calls finish; the host is then cleared, so a later Start builds a
        /// new one.
        /// </summary>
        public virtual void Stop()
        {
            if (_serviceHost != null)
            {
                _serviceHost.Close();
                _serviceHost = null;
            }
        }

        protected ServiceEndpoint CreateEndpoint(Type contract, Uri address)
        {
            ServiceEndpoint endpoint = null;
            Binding binding = null;

            if (IsNetTcp())
            {
                binding = new NetTcpBinding(SecurityMode.None)
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue
                };
            }
            else if (IsNamedPipe())
            {
                binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue
                };
            }
            else
            {
                // Raised when BaseAddress has neither prefix; the prefix checks here are
                // case-sensitive.
                throw new UnsupportedBindingException();
            }

            // The first binding is cached and reused, so all endpoints on this host share one
            // binding instance, as WCF needs when endpoints share a listen address.
            if (_binding == null)
            {
                _binding = binding;
            }
            binding = _binding;

            // Reapplied to the shared binding for each endpoint; the values are the same every
            // time.
            ApplyStandardConfiguration(binding);

            endpoint = _serviceHost.AddServiceEndpoint(contract, binding, address);

            return endpoint;
        }

        protected virtual void Open()
        {
            _serviceHost.Open();
        }

        private void SetupServiceMetadata()
        {
            var metadataBehavior = _serviceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();
            if (metadataBehavior == null)
            {
                metadataBehavior = new ServiceMetadataBehavior();
                _serviceHost.Description.Behaviors.Add(metadataBehavior);
            }

            ServiceBehaviorAttribute serviceBehavior = _serviceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            if (serviceBehavior == null)
            {
                serviceBehavior = new ServiceBehaviorAttribute();
                _serviceHost.Description.Behaviors.Add(serviceBehavior);
            }
            // Single mode is required because the host wraps an existing object rather than
            // creating instances.
            serviceBehavior.InstanceContextMode = InstanceContextMode.Single;

            // Metadata is not published over HTTP; the endpoints are net.tcp or named pipe only.
            metadataBehavior.HttpGetEnabled = false;
        }

        private void SetupServiceDebug()
        {
            var debugBehaviour = _serviceHost.Description.Behaviors.Find<ServiceDebugBehavior>();
            if (debugBehaviour == null)
            {
                debugBehaviour = new ServiceDebugBehavior();
                _serviceHost.Description.Behaviors.Add(debugBehaviour);
            }
            // Server exception details are sent to clients inside faults.
            debugBehaviour.IncludeExceptionDetailInFaults = true;
        }

        private void TryAddProtobuf(ServiceEndpoint serviceEndpoint)
        {
            // Driven by the instance's ServiceFeatures, while the client checks for
            // ProtoContractAttribute on the contract type; the two settings need to agree.
            if (_serviceObject.ServiceFeatures.ProtoBufEnabled)
            {
                var behavior = new ProtoEndpointBehavior();
                serviceEndpoint.Behaviors.Add(behavior);
            }
        }

        private void ApplyStandardConfiguration(Binding binding)
        {
            // A null timeout leaves the binding's default send and receive timeouts.
            if (_serviceObject.ServiceFeatures.SendAndReceiveTimeout != null)
            {
                binding.ReceiveTimeout = _serviceObject.ServiceFeatures.SendAndReceiveTimeout.Value;
                binding.SendTimeout = _serviceObject.ServiceFeatures.SendAndReceiveTimeout.Value;
            }
        }

        private Uri GetAddress(Type contract)
        {
            return new Uri(_manager.BaseAddress + _serviceObject.GetType().Name);
        }

        private bool IsNetTcp()
        {
            return _manager.BaseAddress.StartsWith("net.tcp");
        }

        private bool IsNamedPipe()
        {
            return _manager.BaseAddress.StartsWith("net.pipe");
        }
    }
}
