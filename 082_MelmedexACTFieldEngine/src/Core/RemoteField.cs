/*
 * Proxy for a field operator held by another repository. Input reads and writes, expression reads
 * and value reads are all forwarded to a RemoteRepository under the integer Reference. Creating it
 * from a RemoteFieldDefinition asks the remote side to build the real operator. Wrapping a local
 * Field instead records that field's Id and this process's URI, and the deserialization
 * constructor on the receiving side resolves that URI to a RemoteRepository.
 */
using System;
using System.Runtime.Serialization;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable]
    public class RemoteField : Field, ISerializable, IRemoteInstance
    {
        public int Reference { get; protected set; }

        private RemoteRepository _remoteRepository;

        public string Uri { get; protected set; }

        /// <summary>
        /// A remote field exposes no model.
        /// </summary>
        public override Model Model { get { return null; } }

        public override SelectionSet Location
        {
            get
            {
                // GET value from repository here.
                return _remoteRepository.GetSpecialValueFromOperator(Reference, "Location") as SelectionSet;
            }
        }

        public RemoteField(RemoteFieldDefinition definition, int id, string workflowName)
                     : base(definition, id, workflowName)
        {
            Uri = definition.Uri;
            // The repository is resolved from the definition's URI before CreateOperatorInstance
            // is called on it below. The returned Reference keys every later forwarded call.
            _remoteRepository = Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);

            // Call the RPC Server to instantiate the operator remotely
            Reference = _remoteRepository.CreateOperatorInstance(definition.BaseDefinition as OperatorDefinition, workflowName);
        }

        /// <summary>
        /// Used by Field.CreateRemoteInstance. Reference is the local instance Id and Uri is this
        /// repository's URI, so whoever deserializes the proxy calls back into this process.
        /// </summary>
        public RemoteField(Field instance)
                     : base(instance.Definition as FieldDescriptor, 0, instance.WorkflowName)
        {
            Reference = instance.Id;
            Uri = Repository.GetOrCreate().CurrentUri;
        }

        public override void SetInputValue(string inputName, object value)
        {
            // A local operator that is not already remote is replaced by its remote proxy, so the
            // other side receives a reference to call back instead of the operator object. Other
            // values and existing proxies are passed as they are.
            if ((value is OperatorInstance) && !(value is IRemoteInstance))
            {
                var remote = (value as OperatorInstance).CreateRemoteInstance();
                _remoteRepository.SetInputValueToOperator(Reference, inputName, remote);
            }
            else
            {
                _remoteRepository.SetInputValueToOperator(Reference, inputName, value);
            }
        }

        public override object GetInputValue(string inputName)
        {
            return _remoteRepository.GetInputValueFromOperator(Reference, inputName);
        }

        public override object GetInputExpression(string inputName)
        {
            return _remoteRepository.GetInputExpressionFromOperator(Reference, inputName);
        }

        public override object GetValue()
        {
            // GET value from repository here.
            return _remoteRepository.GetValueFromOperator(Reference);
        }

        #region Serialization / Deserialization

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        protected RemoteField(SerializationInfo info, StreamingContext context) : base(info.GetValue("Definition", typeof(FieldDescriptor)) as FieldDescriptor, 0, info.GetString("WorkflowName"))
        {
            // Deserialization is where the proxy is linked: the URI stored by the sender is
            // resolved here to a RemoteRepository, which the forwarding members require. The
            // instance id is 0 in this path.
            Uri = info.GetString("Uri");
            Reference = info.GetInt32("Reference");
            _remoteRepository = Melmedex.ACT.Language.Core.Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);
        }

        /// <summary>
        /// Serialization support.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Reference", Reference);
            info.AddValue("WorkflowName", WorkflowName);
            // When the definition is itself a RemoteFieldDefinition, the wrapped original
            // descriptor is written instead, so the receiver rebuilds from the underlying
            // FieldDescriptor.
            if (Definition is RemoteFieldDefinition)
            {
                info.AddValue("Definition", (Definition as RemoteFieldDefinition).BaseDefinition);
            }
            else
            {
                info.AddValue("Definition", Definition);
            }
            info.AddValue("Uri", Uri);
        }

        #endregion
    }
}
