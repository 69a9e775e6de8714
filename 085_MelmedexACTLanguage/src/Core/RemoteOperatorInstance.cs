/*
 * Proxies an operator instance held in a remote repository, identified there by Reference. Input
 * writes convert local operators and action-output arguments into remote references before sending
 * them. Reads return whatever the remote side gives, except that action-output arguments are
 * mapped back to local actions when they belong to this repository. GetValue is evaluated entirely
 * on the remote side.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melmedex.ACT.Language.Core
{
    [Serializable]
    public class RemoteOperatorInstance : OperatorInstance, ISerializable, IRemoteInstance
    {
        private RemoteRepository _remoteRepository;
        public int Reference { get; protected set; }
        public string Uri { get; protected set; }

        /// <summary>
        /// Creates the real operator remotely and keeps the returned id as Reference.
        /// </summary>
        public RemoteOperatorInstance(RemoteOperatorDefinition definition, int id, string workflowName)
          : base(definition, id, workflowName)
        {
            Uri = definition.Uri;
            _remoteRepository = Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);
            Reference = _remoteRepository.CreateOperatorInstance(definition.BaseDefinition as OperatorDefinition, workflowName);
        }

        /// <summary>
        /// Makes a reference to an existing local operator: its Id becomes Reference and this
        /// repository's Uri becomes Uri.
        /// </summary>
        public RemoteOperatorInstance(OperatorInstance instance)
          : base(instance.Definition, 0, instance.WorkflowName)
        {
            Reference = instance.Id;
            Uri = Repository.GetOrCreate().CurrentUri;
        }

        /// <summary>
        /// The base input storage and Changed event are not used; each write goes to the remote
        /// operator.
        /// </summary>
        public override void SetInputValue(string inputName, object value)
        {

            // A local operator is sent as a remote reference to itself rather than as the object.
            if (value is OperatorInstance && !(value is IRemoteInstance))
            {
                var v = (value as OperatorInstance).CreateRemoteInstance();
                _remoteRepository.SetInputValueToOperator(Reference, inputName, v);
                return;
            }

            // The remote side rebuilds the ActionInstanceArgument from the converted action and
            // the output name.
            if (value is ActionInstanceArgument)
            {
                var aI = (value as ActionInstanceArgument).ActionInstance;
                var outName = (value as ActionInstanceArgument).OutputName;
                if (!(aI is IRemoteInstance))
                {
                    aI = aI.CreateRemoteInstance();
                }
                _remoteRepository.SetInputValueToOperatorAsActionOutput(Reference, inputName, aI, outName);
                return;
            }
            _remoteRepository.SetInputValueToOperator(Reference, inputName, value);
        }

        public override object GetInputValue(string inputName)
        {
            return _remoteRepository.GetInputValueFromOperator(Reference, inputName);
        }

        /// <summary>
        /// Only a RemoteActionInstanceArgument is translated, to an ActionInstanceArgument over the
        /// local action or the proxy; other results, including operator references, are returned as
        /// received.
        /// </summary>
        public override object GetInputExpression(string inputName)
        {
            var expr = _remoteRepository.GetInputExpressionFromOperator(Reference, inputName);
            if (expr is RemoteActionInstanceArgument)
            {
                var v = (expr as RemoteActionInstanceArgument).ActionInstance;
                var action = v.Uri == Repository.GetOrCreate().CurrentUri ? Repository.GetOrCreate().GetActionById(v.Reference) : v as ActionInstance;
                return new ActionInstanceArgument(action) { OutputName = (expr as RemoteActionInstanceArgument).OutputName };
            }
            return expr;
        }

        /// <summary>
        /// The local IsInputsValid check is skipped; validation and evaluation both happen in the
        /// remote operator's own GetValue.
        /// </summary>
        public override object GetValue()
        {
            return _remoteRepository.GetValueFromOperator(Reference);
        }

        protected RemoteOperatorInstance(SerializationInfo info, StreamingContext context)
            : base(info.GetValue("Definition", typeof(OperatorDefinition)) as OperatorDefinition, 0, info.GetString("WorkflowName"))
        {
            Uri = info.GetString("Uri");
            Reference = info.GetInt32("Reference");
            _remoteRepository = Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);
        }

        /// <summary>
        /// Writes the underlying definition instead of the remote wrapper, plus the Reference,
        /// WorkflowName and Uri that the serialization constructor reads back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Reference", Reference);
            info.AddValue("WorkflowName", WorkflowName);
            if (Definition is RemoteOperatorDefinition)
            {
                info.AddValue("Definition", (Definition as RemoteOperatorDefinition).BaseDefinition);
            }
            else
            {
                info.AddValue("Definition", Definition);
            }
            info.AddValue("Uri", Uri);

        }
    }
}
