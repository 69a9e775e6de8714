/*
 * Exposes a child collection of a supplied graphics scene as a selectable, highlightable
 * presentation. The constructor builds that subset through the application's UICallDelegate,
 * forwards its child-selection notifications to the Selected event and sets its starting
 * visibility. Highlight and Unhighlight mark or clear the subset when AllowHighlight is set and,
 * for VisibleOnHighlight, show it only while highlighted.
 */
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Presentations;
using Melmedex.ACT.Interop;
using System.Windows;
using System;

namespace Melmedex.ACT.Core.UI.Presentations
{
    public class ScenePresentation : Presentation, IScenePresentation
    {
        #region Fields

        /// <summary>
        /// Assigned only inside the delegate handed to UICallDelegate in the constructor; every
        /// other member reads it.
        /// </summary>
        protected IGraphicsCollection _scene;

        #endregion

        #region Constructor

        public ScenePresentation(Melmedex.ACT.Core.CustomApplication.Application application,
                                 Melmedex.ACT.Core.XmlDataModel.Application.Presentation definition,
                                 DataModelUserObject userObject,
                                 IGraphicsCollection scene)
            : base(application, definition, userObject)
        {
            // Only collections implementing ISelectableCollection get the selection hook; others
            // never raise Selected.
            _application.UICallDelegate(() =>
            {
                // Create a child collection of the scene to manipulate
                _scene = scene.CreateChildCollection();

                // If the child collection is selectable (ACTSceneSubsetImpl)
                if (_scene is ISelectableCollection)
                {
                    // Add the graphics selection chnaged event to detect
                    // when the scene subset is selected
                    (_scene as ISelectableCollection).ChildSelected += (sender, args) => { OnSelected(); };
                }

                // Set visibility in the 3D scene
                if (Visibility == VisibilityOptions.Visible || Visibility == VisibilityOptions.VisibleOnHighlight)
                {
                    // Visible shows the subset, VisibleOnHighlight starts it hidden until
                    // Highlight, and any other option leaves the collection's own visibility
                    // unchanged.
                    _scene.Visible = Visibility == VisibilityOptions.Visible;
                }
            });
        }

        #endregion

        public override void Highlight()
        {
            if (AllowHighlight)
            {
                // The scene highlight is applied before base.Highlight runs.
                _scene.Highlight(0xFF00, 0xFF);
            }

            base.Highlight();

            // Paired with the check in Unhighlight, so a VisibleOnHighlight subset is shown only
            // between Highlight and Unhighlight.
            if (Visibility == VisibilityOptions.VisibleOnHighlight)
            {
                _application.UICallDelegate(() =>
                {
                    _scene.Visible = true;
                });
            }
        }

        public override void Unhighlight()
        {
            if (AllowHighlight)
            {
                _scene.Unhighlight();
            }

            base.Unhighlight();

            if (Visibility == VisibilityOptions.VisibleOnHighlight)
            {
                _application.UICallDelegate(() =>
                {
                    _scene.Visible = false;
                });
            }
        }

        #region IScenePresentation Members

        /// <summary>
        /// Gets the geometry/scene under this presentation
        /// </summary>
        public IGraphicsCollection Scene
        {
            get
            {
                return _scene;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event to notify that the scene is selected
        /// </summary>
        public event EventHandler Selected
        {
            add { act += value; }
            remove { act -= value; }
        }
        /// <summary>
        /// Backing delegate for the Selected accessors.
        /// </summary>
        private EventHandler act = null;
        /// <summary>
        /// Called from the ChildSelected handler; does nothing when no handler is subscribed.
        /// </summary>
        protected void OnSelected()
        {
            if (act != null)
                act(this, new EventArgs());
        }
        #endregion
    }
}
