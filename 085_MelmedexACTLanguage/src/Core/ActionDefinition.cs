/*
 * Describes an action for the repository. On top of the shared base data it keeps the list of
 * outputs, carries that list through custom serialization, and builds the remote definition that
 * represents it in another repository.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Metadata of an action: its inputs, outputs and the ActionInstance type to create.
    /// </summary>
    [Serializable]
    public class ActionDefinition : BaseDefinition
    {
        public List<InOutDefinition> Outputs { get; protected set; }

        public ActionDefinition(Category category, Type actionInstanceType, string name, string description)
            : base(category, actionInstanceType, name, description)
        {
            // Starts empty, so an action with no outputs still has a usable list rather than null.
            Outputs = new List<InOutDefinition>();
        }

        protected ActionDefinition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads under the same "Outputs" key that GetObjectData writes; the base constructor
            // has already restored category, name and inputs.
            Outputs = info.GetValue("Outputs", typeof(List<InOutDefinition>)) as List<InOutDefinition>;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base fields go first, so the protected serialization constructor finds every key in
            // the one SerializationInfo.
            base.GetObjectData(info, context);
            info.AddValue("Outputs", Outputs);
        }

        public override IRemoteDefinition CreateRemoteDefinition(string repositoryName, string uri)
        {
            return new RemoteActionDefinition(Category, repositoryName, uri, this);
        }
    }
}
