/*
 * Operator definition for fields. It adds the kind of entity the field is located on, its
 * component names and how values are stored. The values are set once in the constructor,
 * round-tripped through ISerializable under fixed keys, and copied into a RemoteFieldDefinition
 * when the definition is exposed remotely. When no components are given, the field has a single
 * component named "Scalar". StorageType defaults to ByEntities.
 */
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable]
    public class FieldDescriptor : OperatorDefinition
    {
        public SelectableEntityType LocationType { get; protected set; }

        public List<string> Components { get; protected set; }

        public StorageType StorageType { get; protected set; }

        public FieldDescriptor(Category category, Type operatorInstanceType, string name, string description, Type baseType, SelectableEntityType type, IEnumerable<string> components = null, StorageType storageType = StorageType.ByEntities)
                     : base(category, operatorInstanceType, name, description, baseType)
        {
            LocationType = type;
            // A null components argument produces exactly one component, "Scalar", so one value is
            // stored per location.
            if (components == null)
            {
                Components = new List<string> { "Scalar" };
            }
            else
            {
                // ToList copies the sequence, so later changes to the caller's collection do not
                // alter the descriptor.
                Components = components.ToList();
            }
            StorageType = storageType;
        }

        #region Serialization

        /// <summary>
        /// Reads back the three keys written by GetObjectData. The key strings in both methods must
        /// stay identical.
        /// </summary>
        protected FieldDescriptor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            LocationType = info.GetValue("LocationType", typeof(SelectableEntityType)) as SelectableEntityType;
            StorageType = (StorageType)(info.GetValue("StorageType", typeof(StorageType)));
            Components = info.GetValue("Components", typeof(List<string>)) as List<string>;
        }

        /// <summary>
        /// The base data is written first, then this class's three values are added on top.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LocationType", LocationType);           
            info.AddValue("StorageType", StorageType);
            info.AddValue("Components", Components);
        }

        #endregion

        #region Remote Support
        public override IRemoteDefinition CreateRemoteDefinition(string repositoryName, string uri)
        {
            return new RemoteFieldDefinition(Category, repositoryName, uri, this);
        }
        #endregion

    }
}
