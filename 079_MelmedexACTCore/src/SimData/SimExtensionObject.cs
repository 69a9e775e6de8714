namespace Melmedex.ACT.Core.SimData
{
    using System;
    using System.Runtime.Serialization;
    using Melmedex.ACT.Core.Callbacks;
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.UserObject;

    /// <summary>
    /// A SimExtensionObject represents a Host Object that is attached to the overall Project.
    /// The purpose of this object is to store global event methods that can be attached to
    /// the Event methods available in ACT. You use XML to define new instances of this object.
    /// </summary>
    [Serializable()]
    [DataModelSimEntityMap("ExtensionObject")]
    public class SimExtensionObject : SimEntity, ISerializable
    {
        /// <summary>
        /// Class-wide version written as ExtensionObjectVersion by GetObjectData. It is a constant,
        /// so every instance writes the same value.
        /// </summary>
        private const int _versionObj = 1;

        /// <summary>
        /// Called when the host object is modified.
        /// </summary>
        [DataModelCallbackMap("HostObjectModified")]
        protected ActionCallback<IUserObject> HostObjectModifiedCallback = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimExtensionObject"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public SimExtensionObject(SimDataManager manager) : base(manager)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimExtensionObject"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="id">The id.</param>
        public SimExtensionObject(SimDataManager manager, int id) : base(manager, id)
        {

        }

        /// <summary>
        /// This method should be defined by the Extension XML file to be notified when the host object changes.
        /// </summary>
        public void HostObjectModified()
        {
            // Invoke host object modified callback
            if (HostObjectModifiedCallback != null)
            {
                // Only the HostObjectModified callback from the extension definition runs here.
                // With none mapped, the notification is dropped without error.
                HostObjectModifiedCallback.Invoke(UserEntity);
            }
        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SimExtensionObject"/> class.
        /// </summary>
        /// <param name="info">The Serialization Info.</param>
        /// <param name="context">The Streaming Context.</param>
        protected SimExtensionObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base writes its entries first and the version entry follows. Its name must
            // differ from every base entry, because AddValue throws SerializationException on a
            // duplicate name.
            base.GetObjectData(info, context);
            info.AddValue("ExtensionObjectVersion", SimExtensionObject._versionObj);
        }
        #endregion

    }
}
