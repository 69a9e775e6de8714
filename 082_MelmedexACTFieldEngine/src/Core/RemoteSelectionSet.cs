/*
 * Proxy for a selection-set operator held by another repository. It forwards input reads and
 * writes, expression reads and value reads through a RemoteRepository, keyed by Reference. There
 * are three construction paths. From a RemoteSelectionSetDefinition, it asks the remote side to
 * create the operator and keeps the returned reference. From a local SelectionSet, it records that
 * set's Id and this process's URI. On deserialization, it resolves the stored URI to reach the
 * owning repository. Model is always null.
 */
using System;
using System.Runtime.Serialization;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable]
    public class RemoteSelectionSet : SelectionSet, ISerializable, IRemoteInstance
    {
        public int Reference { get; protected set; }

        private RemoteRepository _remoteRepository;

        public string Uri { get; protected set; }

        public override Model Model { get { return null; } }

        public RemoteSelectionSet(RemoteSelectionSetDefinition definition, int id, string workflowName)
                     : base(definition, id, workflowName)
        {
            Uri = definition.Uri;
            // The repository must be resolved before CreateOperatorInstance is called on it. The
            // reference returned by that call identifies the remote operator in every forwarded
            // call.
            _remoteRepository = Melmedex.ACT.Language.Core.Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);

            // Call the RPC Server to instantiate the operator remotely
            Reference = _remoteRepository.CreateOperatorInstance(definition.BaseDefinition as OperatorDefinition, workflowName);
        }

        public RemoteSelectionSet(SelectionSet instance)
                     : base(instance.Definition as SelectionSetDescriptor, 0, instance.WorkflowName)
        {
            // The local instance Id becomes the Reference, and CurrentUri tells a receiver where
            // to send forwarded calls.
            Reference = instance.Id;
            Uri = Repository.GetOrCreate().CurrentUri;
        }

        public override void SetInputValue(string inputName, object value)
        {
            // A local, non-remote operator is turned into its remote proxy before being sent, so
            // the remote side gets a callable reference. Any other value goes across unchanged.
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
        protected RemoteSelectionSet(SerializationInfo info, StreamingContext context) : base(info.GetValue("Definition", typeof(SelectionSetDescriptor)) as SelectionSetDescriptor, 0, info.GetString("WorkflowName"))
        {
            Uri = info.GetString("Uri");
            Reference = info.GetInt32("Reference");
            // Links the deserialized proxy to the repository named by the stored URI. Without this
            // step the forwarding members would have no repository to call. The id is 0 in this
            // path.
            _remoteRepository = Melmedex.ACT.Language.Core.Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);
        }

        /// <summary>
        /// Serialization support.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Reference", Reference);
            info.AddValue("WorkflowName", WorkflowName);
            // A RemoteSelectionSetDefinition is unwrapped to its BaseDefinition, so the receiver
            // reconstructs from the original SelectionSetDescriptor.
            if (Definition is RemoteSelectionSetDefinition)
            {
                info.AddValue("Definition", (Definition as RemoteSelectionSetDefinition).BaseDefinition);
            }
            else
            {
                info.AddValue("Definition", Definition);
            }
            info.AddValue("Uri", Uri);
        }

        #endregion

        #region Remote Support
        /// <summary>
        /// Returns a new proxy wrapping this instance, taking this proxy's own Id as the reference.
        /// </summary>
        public override OperatorInstance CreateRemoteInstance()
        {
            return new RemoteSelectionSet(this);
        }
        #endregion

    }
}
