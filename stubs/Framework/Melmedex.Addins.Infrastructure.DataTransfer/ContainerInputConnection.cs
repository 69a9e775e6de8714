// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// One input of a container: the upstream container, its data entity handing on the data, the
    /// transfer type and the key of the connection. Two connections are the same link when
    /// container, entity and type match, whatever their keys.
    /// </summary>
    public partial class ContainerInputConnection : IEquatable<ContainerInputConnection>
    {
        public ContainerInputConnection(DataContainerReference upstreamContainer, DataReference upstreamEntity, string dataTransferType, Guid connectionIdentifier)
        {
            UpstreamProviderDataContainer = upstreamContainer;
            UpstreamProviderDataEntity = upstreamEntity;
            DataTransferType = dataTransferType;
            ConnectionIdentifier = connectionIdentifier;
        }

        public DataContainerReference UpstreamProviderDataContainer { get; private set; }
        public DataReference UpstreamProviderDataEntity { get; private set; }
        public string DataTransferType { get; private set; }
        public Guid ConnectionIdentifier { get; private set; }

        public bool Equals(ContainerInputConnection other)
        {
            return other != null && Equals(UpstreamProviderDataContainer, other.UpstreamProviderDataContainer)
                && Equals(UpstreamProviderDataEntity, other.UpstreamProviderDataEntity) && DataTransferType == other.DataTransferType;
        }

        public override bool Equals(object obj) { return Equals(obj as ContainerInputConnection); }

        public override int GetHashCode()
        {
            return (UpstreamProviderDataContainer == null ? 0 : UpstreamProviderDataContainer.GetHashCode())
                ^ (DataTransferType ?? string.Empty).GetHashCode();
        }
    }
}
