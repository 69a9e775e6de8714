/*
 * Base for presentations tied to a user object. The constructor stores the definition, application
 * and user object, then fills the data-model properties and callbacks from the definition. Each
 * lifecycle method (Initialize, Update, Highlight, Unhighlight and Dispose) sends its matching
 * callback through the application's UI call delegate, and only when that callback is set and
 * valid. Subclasses override these methods and call the base so the callbacks still fire.
 */
using System;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interfaces.Presentations;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;
using XmlPresentation = Melmedex.ACT.Core.XmlDataModel.Application.Presentation;

namespace Melmedex.ACT.Core.UI.Presentations
{
    public class Presentation : IDisposable, IPresentation
    {
        #region Data Model Members

        /// <summary>
        /// ReadDataModel fills this property from the definition attribute named in the map, not
        /// callers; the two properties below are filled the same way.
        /// </summary>
        [DataModelAttributeMap("UserObject")]
        public string UserObjectName { get; set; }

        [DataModelAttributeMap("AllowHighlight")]
        public bool AllowHighlight { get; set; }

        [DataModelAttributeMap("Visibility")]
        public VisibilityOptions Visibility { get; set; }

        #endregion

        protected XmlPresentation _definition;
        protected CustomApplication.Application _application;
        protected DataModelUserObject _userObject;
        protected IUserObject _userEntity;

        /// <summary>
        /// The callback fields are bound from the definition during construction, and each is
        /// checked for null and validity before use, so an unset callback just skips its step.
        /// </summary>
        [DataModelCallbackMap("OnAdd")]
        protected ActionCallback<IPresentation> OnAdd;

        [DataModelCallbackMap("OnUpdate")]
        protected ActionCallback<IPresentation> OnUpdate;

        [DataModelCallbackMap("OnDelete")]
        protected ActionCallback<IPresentation> OnDelete;

        [DataModelCallbackMap("OnHighlight")]
        protected ActionCallback<IPresentation> OnHighlight;

        [DataModelCallbackMap("OnUnhighlight")]
        protected ActionCallback<IPresentation> OnUnhighlight;

        public Presentation(CustomApplication.Application application, XmlPresentation definition, DataModelUserObject userObject)
        {
            _definition = definition;
            _application = application;
            _userObject = userObject;
            // UserObject returns this cached entity instead of reading it from _userObject on each
            // call.
            _userEntity = _userObject.UserEntity;
            // Runs last so that _definition and _application, which it reads, are already set.
            ReadDataModel();
        }

        public virtual void Initialize()
        {
            if (OnAdd != null && OnAdd.IsValid)
            {
                _application.UICallDelegate(() => OnAdd.Invoke(this));
            }
        }

        public virtual void Update()
        {
            if (OnUpdate != null && OnUpdate.IsValid)
            {
                _application.UICallDelegate(() => OnUpdate.Invoke(this));
            }
        }

        public virtual void Highlight()
        {
            if (OnHighlight != null && OnHighlight.IsValid)
            {
                _application.UICallDelegate(() => OnHighlight.Invoke(this));
            }
        }

        public virtual void Unhighlight()
        {
            if (OnUnhighlight != null && OnUnhighlight.IsValid)
            {
                _application.UICallDelegate(() => OnUnhighlight.Invoke(this));
            }
        }

        /// <summary>
        /// Dispose releases nothing itself; it only fires the OnDelete callback.
        /// </summary>
        public virtual void Dispose()
        {
            if (OnDelete != null && OnDelete.IsValid)
            {
                _application.UICallDelegate(() => OnDelete.Invoke(this));
            }
        }

        private void ReadDataModel()
        {
            XmlHelpers.PopulatePropertiesFromDataModel(this, _definition);
            AttributeHelper.InitializeCallbacksAndController(_application.Extension, _definition, this);
        }

        public IUserObject UserObject
        {
            get { return _userEntity; }
        }
    }
}
