using System;

namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// Describes a tool able to create (and optionally destroy) entities.
    /// </summary>
    public class IDEToolInfo
    {
        #region Properties

        /// <summary>
        /// Image explicitly given to the tool.
        /// </summary>
        public string _image;

        /// <summary>
        /// Name of the tool.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// True if the tool is hidden.
        /// </summary>
        public bool Hide { get; private set; }

        /// <summary>
        /// True if the tool switches automatically.
        /// </summary>
        public bool AutomaticSwitch { get; private set; }

        /// <summary>
        /// Tooltip built from the name (first letter kept, the rest in lower case).
        /// </summary>
        public string Tooltip
        {
            get
            {
                // Needed because Name[0] throws on an empty string.
                if (string.IsNullOrEmpty(Name))
                    return "";

                // Only the first character keeps its case: "MyTool" gives "Mytool". A
                // one-character name is returned as is, because Substring(1) is empty.
                return Name[0] + Name.Substring(1).ToLower();
            }
        }

        /// <summary>
        /// Image of the tool, or the default image of the created entity type.
        /// </summary>
        public string Image
        {
            get
            {
                // An explicitly given image wins, and an empty string counts as not given.
                if (!string.IsNullOrEmpty(_image))
                    return _image;

                // Falls back to the default image registered for the created type; null if no info
                // exists for it.
                IDEEntityInfo entityInfo = IDEEntityInfos.GetEntityInfo(EntityType);
                if (entityInfo != null)
                    return entityInfo.DefaultImage;

                return null;
            }
            private set { _image = value; }
        }

        /// <summary>
        /// Type of the entity created by the tool.
        /// </summary>
        public Type EntityType { get; private set; }

        /// <summary>
        /// Method creating the entity.
        /// </summary>
        public CreateEntityDelegate CreateEntity { get; private set; }

        /// <summary>
        /// Method returning the properties of the tool.
        /// </summary>
        private GetPropertiesDelegate GetPropertiesMethod { get; set; }

        /// <summary>
        /// Method destroying an entity.
        /// </summary>
        public DestroyEntityDelegate DestroyEntity { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// This event is raised whenever the properties of the tool are retrieved.
        /// </summary>
        public event EventHandler<IDEToolGetPropertiesEventArgs> GettingProperties;

        #endregion

        #region Constructors

        /// <summary>
        /// Build a tool.
        /// </summary>
        public IDEToolInfo(string name, string image, CreateEntityDelegate createDelegate, GetPropertiesDelegate propsDelegate = null, DestroyEntityDelegate destroyDelegate = null, bool hide = false, bool automaticSwitch = true)
        {
            Name = name;
            // Goes through the private setter, so only _image is stored and the fallback still
            // applies on read.
            Image = image;
            Hide = hide;
            AutomaticSwitch = automaticSwitch;
            CreateEntity = createDelegate;
            GetPropertiesMethod = propsDelegate;
            DestroyEntity = destroyDelegate;
            // This is the return type of the bound method. A method returning a subclass of
            // IDEEntity gives that subclass, while a lambda gives IDEEntity. A null createDelegate
            // throws here.
            EntityType = createDelegate.Method.ReturnType;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check if the tool has properties.
        /// </summary>
        public bool HaveToolProperties()
        {
            return GetPropertiesMethod != null;
        }

        /// <summary>
        /// Check if the tool can destroy entities.
        /// </summary>
        public bool CanDestroy()
        {
            return DestroyEntity != null;
        }

        /// <summary>
        /// Get the properties of the tool and notify the listeners.
        /// </summary>
        /// <returns>The properties, or null if the tool has none</returns>
        public IDEProperties GetProperties()
        {
            if (GetPropertiesMethod == null)
                return null;

            IDEProperties properties = GetPropertiesMethod();

            // Listeners receive the same instance that is returned, so their changes show in the
            // result. The event is raised only when a properties method exists.
            if (GettingProperties != null)
                GettingProperties(this, new IDEToolGetPropertiesEventArgs(properties));

            return properties;
        }

        #endregion

        #region Delegates

        public delegate IDEEntity CreateEntityDelegate(IDEProperties properties = null);

        public delegate bool DestroyEntityDelegate(IDEEntity entity);

        public delegate IDEProperties GetPropertiesDelegate();

        #endregion
    }
}
