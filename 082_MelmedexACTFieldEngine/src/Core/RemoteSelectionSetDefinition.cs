/*
 * Selection-set definition standing for a descriptor in another repository. It copies the name,
 * description, output type and entity type from the wrapped SelectionSetDescriptor and keeps that
 * original as BaseDefinition. Instances are created as RemoteSelectionSet proxies. Serialization
 * adds the repository name, base definition and URI on top of the descriptor data.
 */
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using System;
using System.Runtime.Serialization;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable]
    public class RemoteSelectionSetDefinition : SelectionSetDescriptor, IRemoteDefinition
    {
        protected string _repositoryName;
        public BaseDefinition BaseDefinition { get; private set; }

        public string RepositoryName { get { return _repositoryName; } }

        public string Uri { get; private set; }

        // Constructor sets InstanceType to RemoteSelectionSet
        public RemoteSelectionSetDefinition(Category category, string repositoryName, string uri, SelectionSetDescriptor definition)
            : base(category, definition.InstanceType, definition.Name, definition.Description, definition.OutputType, definition.Type)
        {
            _repositoryName = repositoryName;
            Uri = uri;
            // Any operator built from this definition is therefore a RemoteSelectionSet, whose
            // constructor sends BaseDefinition to the remote repository.
            InstanceType = typeof(RemoteSelectionSet);
            BaseDefinition = definition;

            // Exposes the wrapped definition's Inputs, so the proxy accepts the same named inputs
            // as the original.
            Inputs = definition.Inputs;
        }

        /// <summary>
        /// Change the category, used after deserialization to relink to a local one.
        /// </summary>
        public void SetCategory(Category category)
        {
            Category = category;
        }

        #region Serialization / Deserialization

        /// <summary>
        /// Restores the descriptor data through the base constructor, then the three extra keys
        /// written by GetObjectData.
        /// </summary>
        protected RemoteSelectionSetDefinition(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _repositoryName = info.GetString("RepositoryName");
            BaseDefinition = info.GetValue("BaseDefinition", typeof(BaseDefinition)) as BaseDefinition;
            Uri = info.GetString("Uri");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("RepositoryName", _repositoryName);
            info.AddValue("BaseDefinition", BaseDefinition);
            info.AddValue("Uri", Uri);
        }

        #endregion

    }
}
