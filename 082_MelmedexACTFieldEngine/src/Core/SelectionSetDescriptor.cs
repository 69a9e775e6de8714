/*
 * Operator definition for selection sets that adds the kind of entity a selection returns. The
 * value is stored under the key "Type" in both serialization methods. CreateRemoteDefinition wraps
 * this descriptor in a RemoteSelectionSetDefinition so that instances made elsewhere become
 * proxies.
 */
using Melmedex.ACT.Language.Core;
using System;
using System.Runtime.Serialization;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable] 
    public class SelectionSetDescriptor : OperatorDefinition
    {
        public SelectableEntityType Type { get; protected set; }

        public SelectionSetDescriptor( Category category, Type operatorInstanceType, string name, string description, Type baseType, SelectableEntityType type) : base(category, operatorInstanceType, name, description, baseType)
        {
            Type = type;
        }

        #region Serialization

        protected SelectionSetDescriptor(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The key must match the one written in GetObjectData.
            Type = info.GetValue("Type", typeof(SelectableEntityType)) as SelectableEntityType;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Type", Type);
        }

        #endregion

        #region Remote Support
        public override IRemoteDefinition CreateRemoteDefinition(string repositoryName, string uri)
        {
            return new RemoteSelectionSetDefinition(Category, repositoryName, uri, this);
        }
        #endregion

    }
}
