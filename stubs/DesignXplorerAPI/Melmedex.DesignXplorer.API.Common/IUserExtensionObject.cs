// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>An object of an extension that the host hands to the extension's methods.</summary>
    public interface IUserExtensionObject : Melmedex.ACT.Interfaces.DataModel.IDataModelObject
    {
        /// <summary>The extension's method (optimizer, sampling) the object belongs to.</summary>
        Melmedex.ACT.Interfaces.UserObject.IUserObject ExtensionMethod { get; }
    }
}
