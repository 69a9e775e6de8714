/*
 * Serves the local Repository to other repositories through .NET Remoting, addressing instances by
 * integer id. Definitions and categories arriving from elsewhere are registered under a
 * repository-name prefix. Proxies call in to create instances, execute actions, evaluate
 * operators, read and write inputs and attach event actions. Incoming IRemoteInstance values whose
 * Uri is this repository's are replaced by the local object with that id, while other values are
 * kept as proxies. Outgoing local operators, actions and action-output arguments are converted to
 * remote references, so only remote references or plain values go back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using System.Security.Permissions;

namespace Melmedex.ACT.Language.Core
{
    public class RemoteRepository : MarshalByRefObject
    {
        protected Repository _repository;
        protected ObjRef _reference;

        /// <summary>
        /// Returning null gives the remoted object an infinite lease, so remoting does not
        /// disconnect it after the default lease time.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Binds to the repository from Repository.GetOrCreate(); the integer references used by
        /// the methods below are ids in that repository.
        /// </summary>
        public RemoteRepository()
        {
            _repository = Repository.GetOrCreate();

        }

        /// <summary>
        /// Mutates the passed category by prefixing the repository name. For example, category
        /// "Math" from repository "Lab" becomes "Lab.Math", which is the key the definition
        /// registration methods look up.
        /// </summary>
        public void RegisterCategory(string repositoryName, string uri, Category category)
        {
            category.Identifier = repositoryName + "." + category.Identifier;
            Repository.GetOrCreate().RegisterCategory(category);
        }

        /// <summary>
        /// RegisterCategory must already have registered the prefixed category; the found category
        /// is set on the definition before it is registered.
        /// </summary>
        public void RegisterOperatorDefinition(string repositoryName, string uri, IRemoteDefinition definition)
        {
            var cat = _repository.FindCategory(repositoryName + "." + definition.BaseDefinition.Category.Identifier);
            definition.SetCategory(cat);
            _repository.RegisterOperator(definition as OperatorDefinition);
        }
        public void RegisterActionDefinition(string repositoryName, string uri, IRemoteDefinition definition)
        {
            var cat = _repository.FindCategory(repositoryName + "." + definition.BaseDefinition.Category.Identifier);
            definition.SetCategory(cat);

            _repository.RegisterAction(definition as ActionDefinition);
        }

        /// <summary>
        /// Looks the definition up by its category identifier and name, for example "Math" and
        /// "Add" give "Math.Add". Only the new instance's Id is returned, and the proxy keeps it as
        /// Reference.
        /// </summary>
        public int CreateActionInstance(ActionDefinition definition, string workflowName)
        {
            var action = _repository.CreateActionInstance(definition.Category.Identifier + "." + definition.Name, workflowName);
            return action.Id;
        }

        public int CreateOperatorInstance(OperatorDefinition definition, string workflowName)
        {
            var op = _repository.CreateOperatorInstance(definition.Category.Identifier + "." + definition.Name, workflowName);
            return op.Id;
        }

        public void ExecuteAction(int reference)
        {
            var act = _repository.GetActionById(reference);
            act.Execute();
        }

        public object GetValueFromOperator(int reference)
        {
            var op = _repository.GetOperatorById(reference);
            return op.GetValue();
        }

        /// <summary>
        /// Incoming remote references that point back at this repository are replaced by the local
        /// operator or action with that id. References to other repositories are stored as proxies.
        /// </summary>
        public void SetInputValueToAction(int reference, string inputName, object value)
        {
            var act = _repository.GetActionById(reference);

            if (value is OperatorInstance && value is IRemoteInstance)
            {
                var op = value as IRemoteInstance;
                if (op.Uri == _repository.CurrentUri)
                    value = _repository.GetOperatorById(op.Reference);
            }
            else if (value is ActionInstance && value is IRemoteInstance)
            {
                var aI = value as IRemoteInstance;

                if (aI.Uri == _repository.CurrentUri)
                    value = _repository.GetActionById(aI.Reference);
            }
            act.SetInputValue(inputName, value);
        }
        /// <summary>
        /// outAction must be an IRemoteInstance; if it belongs to this repository it is swapped for
        /// the local action before the ActionInstanceArgument is rebuilt.
        /// </summary>
        public void SetInputValueToActionAsActionOutput(int reference, string inputName, ActionInstance outAction, string outName)
        {
            var act = _repository.GetActionById(reference);
            var remAc = outAction as IRemoteInstance;
            if (remAc.Uri == _repository.CurrentUri)
            {
                outAction = _repository.GetActionById(remAc.Reference);
            }

            var va = new ActionInstanceArgument(outAction) { OutputName = outName };
            act.SetInputValue(inputName, va);
        }
        public void SetInputValueToOperator(int reference, string inputName, object value)
        {
            var op = _repository.GetOperatorById(reference);
            if (value is OperatorInstance && value is IRemoteInstance)
            {
                var remOp = value as IRemoteInstance;
                if (remOp.Uri == _repository.CurrentUri)
                    value = _repository.GetOperatorById(remOp.Reference);
            }
            else if (value is ActionInstance && value is IRemoteInstance)
            {
                var aI = value as IRemoteInstance;

                if (aI.Uri == _repository.CurrentUri)
                    value = _repository.GetActionById(aI.Reference);
            }
            op.SetInputValue(inputName, value);
        }
        public void SetInputValueToOperatorAsActionOutput(int reference, string inputName, ActionInstance outAction, string outName)
        {
            var op = _repository.GetOperatorById(reference);
            var remAc = outAction as IRemoteInstance;
            if (remAc.Uri == _repository.CurrentUri)
            {
                outAction = _repository.GetActionById(remAc.Reference);
            }

            var va = new ActionInstanceArgument(outAction) { OutputName = outName };
            op.SetInputValue(inputName, va);
        }

        /// <summary>
        /// Mirrors the incoming conversion: a local operator leaves as a RemoteOperatorInstance
        /// reference, and other values are returned unchanged.
        /// </summary>
        public object GetInputValueFromAction(int reference, string inputName)
        {
            var act = _repository.GetActionById(reference);
            var val = act.GetInputValue(inputName);
            if (val is OperatorInstance && !(val is IRemoteInstance))
            {
                return (val as OperatorInstance).CreateRemoteInstance();
            }
            return val;
        }

        /// <summary>
        /// Every entry in the list is an IRemoteInstance: local actions are converted and proxies
        /// pass through.
        /// </summary>
        public List<IRemoteInstance> GetActionsForEvent(int reference, string eventName)
        {
            var act = _repository.GetActionById(reference);
            var vals = new List<IRemoteInstance>();
            foreach (var item in act.GetActionsForEvent(eventName))
            {
                if(!(item is IRemoteInstance))
                {
                    var v = item.CreateRemoteInstance() as IRemoteInstance;
                    vals.Add(v);
                }
                else
                    vals.Add(item as IRemoteInstance);
            }
            return vals;
        }

        public object GetOutputValueFromAction(int reference, string outputName)
        {
            var act = _repository.GetActionById(reference);
            var val = act.GetOutputValue(outputName);
            if (val is OperatorInstance && !(val is IRemoteInstance))
            {
                return (val as OperatorInstance).CreateRemoteInstance();
            }
            return val;
        }

        public object GetInputValueFromOperator(int reference, string inputName)
        {
            var op = _repository.GetOperatorById(reference);
            var val = op.GetInputValue(inputName);
            if (val is OperatorInstance && !(val is IRemoteInstance))
            {
                return (val as OperatorInstance).CreateRemoteInstance();
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// Reads a public property by name through reflection on the operator's runtime type. An
        /// unknown name gives null, and an operator-valued result is returned as a remote
        /// reference.
        /// </summary>
        public object GetSpecialValueFromOperator(int reference, string propName)
        {
            var op = _repository.GetOperatorById(reference);

            var prop = op.GetType().GetProperty(propName);
            if (prop == null)
                return null;

            var result = prop.GetValue(op);
            if (result is OperatorInstance)
            {
                if (!(result is IRemoteInstance))
                {
                    return (result as OperatorInstance).CreateRemoteInstance();
                }
            }

            return result;
        }

        /// <summary>
        /// An ActionInstanceArgument is sent as a RemoteActionInstanceArgument with the same
        /// OutputName and a remote action reference; RemoteActionInstance.GetInputExpression turns
        /// it back into an ActionInstanceArgument.
        /// </summary>
        public object GetInputExpressionFromAction(int reference, string inputName)
        {
            var act = _repository.GetActionById(reference);
            var val = act.GetInputExpression(inputName);
            if (val is OperatorInstance && !(val is IRemoteInstance))
            {
                return (val as OperatorInstance).CreateRemoteInstance();
            }
            else if (val is ActionInstanceArgument)
            {
                var v = val as ActionInstanceArgument;
                var ra = new RemoteActionInstanceArgument();
                ra.OutputName = v.OutputName;
                if (!(v.ActionInstance is IRemoteInstance))
                {
                    ra.ActionInstance = v.ActionInstance.CreateRemoteInstance() as IRemoteInstance;
                }
                else
                    ra.ActionInstance = v.ActionInstance as IRemoteInstance;
                return ra;
            }
            return val;
        }

        public object GetInputExpressionFromOperator(int reference, string inputName)
        {
            var op = _repository.GetOperatorById(reference);
            var val = op.GetInputExpression(inputName);
            if (val is OperatorInstance && !(val is IRemoteInstance))
            {
                return (val as OperatorInstance).CreateRemoteInstance();
            }
            else if (val is ActionInstanceArgument)
            {
                var v = val as ActionInstanceArgument;
                var ra = new RemoteActionInstanceArgument();
                ra.OutputName = v.OutputName;
                if (!(v.ActionInstance is IRemoteInstance))
                {
                    ra.ActionInstance = v.ActionInstance.CreateRemoteInstance() as IRemoteInstance;
                }
                else
                    ra.ActionInstance = v.ActionInstance as IRemoteInstance;
                return ra;
            }
            return val;
        }

        /// <summary>
        /// Throws for a non-remote action. A reference to this repository is resolved to the local
        /// action before attaching, and any other reference attaches the proxy itself.
        /// </summary>
        public void AttachActionToEvent(int reference, string eventName, ActionInstance remoteAction)
        {

            if (remoteAction is IRemoteInstance == false)
            {
                throw new Exception("Need to be a remote instance.");
            }

            var rem = remoteAction as IRemoteInstance;

            if (rem.Uri == _repository.CurrentUri)
            {
                remoteAction = _repository.GetActionById(rem.Reference);
            }

            var act = _repository.GetActionById(reference);
            act.AttachActionToEvent(eventName, remoteAction);
        }
    }
}
