/*
 * Field definition that stands for a descriptor living in another repository. It copies the
 * wrapped descriptor's name, description, output type, location type, components and storage type,
 * keeps the original as BaseDefinition, and points InstanceType at RemoteField. Instantiating it
 * therefore produces a proxy that creates the real operator remotely. Serialization adds the
 * repository name, base definition and URI to the FieldDescriptor data.
 */
using Melmedex.ACT.Language.Core;
using System;
using System.Runtime.Serialization;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable]
    public class RemoteFieldDefinition : FieldDescriptor, IRemoteDefinition
    {
        protected string _repositoryName;
        public BaseDefinition BaseDefinition { get; private set; }

        public string RepositoryName { get { return _repositoryName; } }

        public string Uri { get; private set; }

        // Constructor sets InstanceType to RemoteField
        public RemoteFieldDefinition(Category category, string repositoryName, string uri, FieldDescriptor definition)
            : base(category, definition.InstanceType, definition.Name, definition.Description, definition.OutputType, definition.LocationType, definition.Components, definition.StorageType)
        {
            // The components passed to the base constructor are copied into a new list by
            // FieldDescriptor, so the two definitions do not share that list.
            _repositoryName = repositoryName;
            Uri = uri;
            // Instantiating from this definition now builds a RemoteField, whose constructor
            // passes BaseDefinition to the remote repository's CreateOperatorInstance.
            InstanceType = typeof(RemoteField);
            BaseDefinition = definition;

            // Takes over the wrapped definition's Inputs, so the proxy declares the same named
            // inputs as the original.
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
        /// The base constructor restores the FieldDescriptor values first. These three keys must
        /// match those added in GetObjectData.
        /// </summary>
        protected RemoteFieldDefinition(SerializationInfo info, StreamingContext context) : base(info, context)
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
