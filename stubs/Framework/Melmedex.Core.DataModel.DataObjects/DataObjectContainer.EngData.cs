// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The object of the type by its name (or base name); none is a DataEntityNotFoundException, which 017
        /// catches where it makes the object (an optimization's criterion of a parameter).</summary>
        public T GetDataObject<T>(string name) where T : DataObject
        {
            T found = GetAllDataObjects().OfType<T>().FirstOrDefault(o => o.Name == name) ?? GetAllDataObjects().OfType<T>().FirstOrDefault(o => o.BaseName == name);
            if (found == null) throw new DataEntityNotFoundException("The container " + Name + " has no " + typeof(T).Name + " " + name + ".");
            return found;
        }

        public string GetTypeString() { return Type; }

        /// <summary>Gives the object a new base (display) name; its references keep pointing at it.</summary>
        public void RenameDataObject(DataObject data, string newName)
        {
            data.Rename(newName);
        }

        public Project Project { get { return Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project; } }
    }
}
