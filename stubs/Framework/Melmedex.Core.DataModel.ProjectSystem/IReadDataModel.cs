// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>Read access to the project's containers and data objects.</summary>
    public partial interface IReadDataModel
    {
        IDataContainer GetContainerObject(DataContainerReference container, string reason);
        string GetContainerType(DataContainerReference container);
        IEnumerable<DataContainerReference> GetContainers();
        ReadOnlyCollection<DataContainerReference> GetContainersByType(string type);
        IList<DataReference> GetAllDataReferences(DataContainerReference container);
        DataReferenceSet GetDataReferencesByType(DataContainerReference container, string type);
        bool Implements<T>(DataReference reference) where T : class;
        T Bind<T>(DataReference reference) where T : class;
        T TryBind<T>(DataReference reference) where T : class;
        TypeSpec GetTypeSpec(DataReference reference);
        object GetProperty(DataReference reference, string property);
    }
}
