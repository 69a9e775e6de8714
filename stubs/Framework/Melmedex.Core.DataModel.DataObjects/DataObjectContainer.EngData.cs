// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public T GetDataObject<T>(string name) where T : DataObject
        {
            return GetAllDataObjects().OfType<T>().FirstOrDefault(o => o.Name == name);
        }

        public string GetTypeString() { return Type; }

        /// <summary>Gives the object a new name, unique in the container.</summary>
        public void RenameDataObject(DataObject data, string newName)
        {
            lock (objects)
            {
                string name = newName;
                for (int i = 2; objects.Any(o => o != data && o.Name == name); i++) name = newName + ":" + i;
                data.Rename(name);
            }
        }

        public Project Project { get { return Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project; } }
    }
}
