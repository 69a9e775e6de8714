/*
 * Describes an operator that runs in another repository. The name, description and output type are
 * taken from the wrapped definition, and its inputs are reused. That definition is kept as
 * BaseDefinition, and instances are created as RemoteOperatorInstance proxies. RepositoryName and
 * Uri locate the real operator and are round-tripped through custom serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melmedex.ACT.Language.Core
{
    [Serializable]
    public class RemoteOperatorDefinition : OperatorDefinition, IRemoteDefinition
    {
        protected string _repositoryName;
        public BaseDefinition BaseDefinition { get; private set; }
        public string RepositoryName { get { return _repositoryName; } }
        public string Uri { get; private set; }

        public RemoteOperatorDefinition(Category category, string repositoryName, string uri, OperatorDefinition definition) : base (category, definition.InstanceType, definition.Name, definition.Description, definition.OutputType)
        {
            _repositoryName = repositoryName;
            Uri = uri;
            // Replaces the instance type the base constructor received, so that instances created
            // from this definition are proxies.
            InstanceType = typeof(RemoteOperatorInstance);
            this.BaseDefinition = definition;
            Inputs = definition.Inputs;
        }

        /// <summary>
        /// Called by RemoteRepository to attach the local category registered under the
        /// repository-name prefix.
        /// </summary>
        public void SetCategory(Category category)
        {
            Category = category;
        }

        protected RemoteOperatorDefinition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _repositoryName = info.GetString("RepositoryName");
            BaseDefinition = info.GetValue("BaseDefinition", typeof(BaseDefinition)) as BaseDefinition;
            Uri = info.GetString("Uri");
        }

        /// <summary>
        /// The keys must match the serialization constructor; the base data is written first.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("RepositoryName", _repositoryName);
            info.AddValue("BaseDefinition", this.BaseDefinition);
            info.AddValue("Uri", Uri);
        }
    }
}
