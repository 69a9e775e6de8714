// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The data object of that type and base name.</summary>
        public T GetDataObject<T>(string baseName) where T : DataObject
        {
            return GetDataObjectsByType<T>().First(o => o.BaseName == baseName);
        }

        /// <summary>Keeps a data object made for this container (a data object joins its container when it is made).</summary>
        public void AddDataObject(DataObject data)
        {
            if (!GetAllDataObjects().Contains(data)) Add(data);
        }


        /// <summary>An input of the container changed.</summary>
        public void SignalModified() { SignalModified(SpecUsage.Input); }
    }
}
