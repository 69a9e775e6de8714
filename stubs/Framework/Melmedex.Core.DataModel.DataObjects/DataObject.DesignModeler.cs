// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>The object's entity type.</summary>
        public string TypeString { get { return EntityType; } }

        /// <summary>The value of the object's property of that name, read as the session's project reads it.</summary>
        public object GetProperty(string property)
        {
            return Melmedex.Core.Framework.Session.Current.Project.GetProperty(GetDataReference(), property);
        }
    }
}
