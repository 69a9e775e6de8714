/*
 * Proxies an action instance that lives in a remote repository. It holds only that repository and
 * an integer Reference into it, and forwards execution, input and output access and event
 * attachment there. Before a value is sent, local operators and action-output arguments are turned
 * into remote references with CreateRemoteInstance. On the way back, references whose Uri is the
 * current repository's are resolved to local actions by id. Serialization carries Reference,
 * WorkflowName, the underlying definition and Uri, and deserialization looks the remote repository
 * up again from Uri.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melmedex.ACT.Language.Core
{
    [Serializable]
    public class RemoteActionInstance : ActionInstance, ISerializable, IRemoteInstance 
    {
        private RemoteRepository _remoteRepository;
        public int Reference { get; protected set; }
        public string Uri { get; protected set; }

        /// <summary>
        /// Creates the real instance in the remote repository and keeps only the id it returns; the
        /// base constructor still builds local input slots from the definition.
        /// </summary>
        public RemoteActionInstance(RemoteActionDefinition definition, int id, string workflowName)
          : base(definition, id, workflowName)
        {
            Uri = definition.Uri;
            _remoteRepository = Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);
            Reference = _remoteRepository.CreateActionInstance(definition.BaseDefinition as ActionDefinition, workflowName);
        }

        /// <summary>
        /// Builds a reference to an existing local action. Reference is that action's Id and Uri is
        /// this repository's own, so another repository can hand the reference back and have it
        /// resolved here.
        /// </summary>
        public RemoteActionInstance(ActionInstance instance)
        : base(instance.Definition, 0, instance.WorkflowName)
        {
            Reference = instance.Id;
            Uri = Repository.GetOrCreate().CurrentUri;

        }

        public override void Execute()
        {
            _remoteRepository.ExecuteAction(Reference);
        }

        /// <summary>
        /// Nothing is stored locally and no Changed event is raised; every value goes straight to
        /// the remote action.
        /// </summary>
        public override void SetInputValue(string inputName, object value)
        {
            // A local operator is sent as a RemoteOperatorInstance carrying its Id and this
            // repository's Uri, not as the object itself.
            if(value is OperatorInstance && !(value is IRemoteInstance))
            {
                var v = (value as OperatorInstance).CreateRemoteInstance();
                _remoteRepository.SetInputValueToAction(Reference, inputName, v);
                return;
            }

            // An action-output argument is split into its action and output name, the action is
            // converted if needed, and the remote side rebuilds the argument from the pair.
            if(value is ActionInstanceArgument)
            {
                var aI = (value as ActionInstanceArgument).ActionInstance;
                var outName = (value as ActionInstanceArgument).OutputName;
                if(!(aI is IRemoteInstance))
                {
                    aI = aI.CreateRemoteInstance();
                }
                _remoteRepository.SetInputValueToActionAsActionOutput(Reference, inputName, aI, outName);
                return;
            }
            _remoteRepository.SetInputValueToAction(Reference, inputName, value);          
        }

        public override object GetInputValue(string inputName)
        {
            return _remoteRepository.GetInputValueFromAction(Reference, inputName);
        }
        public override object GetOutputValue(string outputName)
        {
            return _remoteRepository.GetOutputValueFromAction(Reference, outputName);
        }

        /// <summary>
        /// A remote instance whose Uri is this repository's is looked up locally with
        /// GetActionById. A RemoteActionInstanceArgument becomes an ActionInstanceArgument pointing
        /// at either the local action or the proxy. Anything else is returned as received.
        /// </summary>
        public override object GetInputExpression(string inputName)
        {
            var expr = _remoteRepository.GetInputExpressionFromAction(Reference, inputName);
            if (expr is IRemoteInstance)
            {
                if ((expr as IRemoteInstance).Uri == Repository.GetOrCreate().CurrentUri)
                    return Repository.GetOrCreate().GetActionById((expr as IRemoteInstance).Reference);
            }
            else if (expr is RemoteActionInstanceArgument)
            {
                ActionInstance action = null;
                var v = (expr as RemoteActionInstanceArgument).ActionInstance;
                if (v.Uri == Repository.GetOrCreate().CurrentUri)
                {
                    action = Repository.GetOrCreate().GetActionById(v.Reference);
                }
                else
                {
                    action = v as ActionInstance;
                }


                var ai = new ActionInstanceArgument(action) { OutputName = (expr as RemoteActionInstanceArgument).OutputName };
                return ai;
            }
            return expr;
        }

        /// <summary>
        /// RemoteRepository.AttachActionToEvent throws for non-remote actions, so a local action is
        /// converted first.
        /// </summary>
        public override void AttachActionToEvent(string eventName, ActionInstance action)
        {
            if (action is IRemoteInstance)
            {
                _remoteRepository.AttachActionToEvent(Reference, eventName, action);
            }
            else
            {
                var remoteAction = action.CreateRemoteInstance();
                _remoteRepository.AttachActionToEvent(Reference, eventName, remoteAction);
            }
        }
        /// <summary>
        /// Yields lazily, resolving each reference as it goes: ones from this repository become
        /// local actions by id, and the rest are used as proxies.
        /// </summary>
        public override IEnumerable<ActionInstance> GetActionsForEvent(string eventName)
        {
            var acts = _remoteRepository.GetActionsForEvent(Reference, eventName);
            foreach (var item in acts)
            {
                if (item.Uri == Repository.GetOrCreate().CurrentUri)
                    yield return Repository.GetOrCreate().GetActionById(item.Reference);
                else
                    yield return item as ActionInstance;
            }
        }

        /// <summary>
        /// The base Id is set to 0; the instance is identified by Reference.
        /// </summary>
        protected RemoteActionInstance(SerializationInfo info, StreamingContext context)
            : base(info.GetValue("Definition", typeof(ActionDefinition)) as ActionDefinition, 0, info.GetString("WorkflowName"))
        {
            Uri = info.GetString("Uri");
            Reference = info.GetInt32("Reference");
            _remoteRepository = Repository.GetOrCreate().GetRemoteRepositoryFromUri(Uri);
        }

        /// <summary>
        /// A RemoteActionDefinition is unwrapped to its BaseDefinition, so the stream carries the
        /// underlying action definition, which the serialization constructor reads back under the
        /// same key.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Reference", Reference);
            info.AddValue("WorkflowName", WorkflowName);
            if (Definition is RemoteActionDefinition)
            {
                info.AddValue("Definition", (Definition as RemoteActionDefinition).BaseDefinition);
            }
            else
            {
                info.AddValue("Definition", Definition);
            }
            info.AddValue("Uri", Uri);
        }
    }
}
