/*
 * Describes an operator for the repository. Besides the shared base data, it records the type of
 * the value the operator yields, carries that type through custom serialization, and builds the
 * matching remote definition.
 */
using System;
using System.Runtime.Serialization;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Metadata of an operator: its inputs, the type of its value and the OperatorInstance type
    /// to create.
    /// </summary>
    [Serializable]
    public class OperatorDefinition : BaseDefinition
    {
        public Type OutputType { get; protected set; }

        public OperatorDefinition(Category category, Type operatorInstanceType, string name, string description, Type outputType)
            : base(category, operatorInstanceType, name, description)
        {
            OutputType = outputType;
        }

        protected OperatorDefinition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads under the same "OutputType" key that GetObjectData writes; the base
            // constructor has already restored the shared fields.
            OutputType = info.GetValue("OutputType", typeof(Type)) as Type;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base fields first, so one SerializationInfo holds every key the protected
            // constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("OutputType", OutputType);
        }

        public override IRemoteDefinition CreateRemoteDefinition(string repositoryName, string uri)
        {
            // Passes this definition on with the repository name and uri.
            return new RemoteOperatorDefinition(Category, repositoryName, uri, this);
        }
    }
}
