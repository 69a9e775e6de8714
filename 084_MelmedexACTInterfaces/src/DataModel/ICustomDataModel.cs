using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.DataModel
{
    /// <summary>
    /// Interface for a custom data model
    /// </summary>
    public interface ICustomDataModel
    {
        /// <summary>
        /// Name of this custom datamodel, most likely a namespace
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Creates a DataModel object with the given name
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="parent">Parent object in datamodel</param>
        /// <param name="caption">Optional caption</param>
        /// <returns>ICustomUserObject</returns>
        ICustomUserObject CreateDataModelObject(string name, ICustomUserObject parent, string caption = null);

        /// <summary>
        /// Deletes a DataModel object
        /// </summary>
        /// <param name="obj">DataModel object</param>
        void DeleteDataModelObject(ICustomUserObject obj);

        /// <summary>
        /// Returns a list with the DataModel objects that match the given name
        /// </summary>
        /// <param name="name">Name of objects</param>
        /// <returns>List of ICustomUserObject</returns>
        IList<ICustomUserObject> GetObjectsByName(string name);
    }
}
