/*
 * Adds an image component to the callback-driven presentation. On highlight it points the
 * component at the image file named by one of the user object's properties and shows it. On
 * unhighlight it hides the component. Both steps run only when Visibility is Shown, and each runs
 * after the base callback.
 */
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Interfaces.Presentations;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using XmlPresentation = Melmedex.ACT.Core.XmlDataModel.Application.Presentation;
using XmlImagePresentation = Melmedex.ACT.Core.XmlDataModel.Application.ImagePresentation;

namespace Melmedex.ACT.Core.UI.Presentations
{
    public class ImagePresentation : Presentation
    {
        protected IImageComponent _imageComp;

        public ImagePresentation(CustomApplication.Application application, XmlPresentation definition, DataModelUserObject userObject, IImageComponent imageComp) 
            : base(application, definition, userObject)
        {
            _imageComp = imageComp;
        }

        public override void Highlight()
        {
            base.Highlight();

            if (Visibility == VisibilityOptions.Shown)
            {
                var fileToShow = UserObject.Properties[(_definition as XmlImagePresentation).FileNameProperty].Value as string;
                // If the property's path is not an existing file, Source is left as it was but the
                // component is still shown, so it keeps whatever image it had before.
                if (System.IO.File.Exists (fileToShow)) 
                {
                    _imageComp.Source = fileToShow;
                    _imageComp.Refresh (); // for components of type IImageComponent, we want to ensure refresh happens    
                }
                _imageComp.Show (true); // if shown, inform the component
            }
        }

        public override void Unhighlight()
        {
            base.Unhighlight();

            if (Visibility == VisibilityOptions.Shown)
            {
                _imageComp.Hide(); // if shown, inform the component
            }
        }
    }
}
