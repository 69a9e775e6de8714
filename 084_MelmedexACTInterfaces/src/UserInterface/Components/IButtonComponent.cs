/*
 * Declares the scripting contract for a single button: caption, image and tooltip set in one call,
 * separate sizes for the button and its image, a caption font size, a Used flag and a click event.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;
using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    /// <summary>
    /// Handlers receive the renderer itself as sender, typed as IComponentRenderer.
    /// </summary>
    public delegate void PositionDimensionButtonClickedEventHandler(IComponentRenderer sender, PositionDimensionButtonClickedEventArgs args);

    [Published]
    [PublishedApplication("All")]
    public interface IButtonComponent : IComponentRenderer
    {
        [Published]
        void SetBasicDatas(String caption, String image, String tooltip);

        [Published]
        void SetSize(int w, int h);

        [Published]
        void SetImageSize(int w, int h);

        [Published]
        void SetCaptionFontSize(int size);

        [Published]
        Boolean Used { get; set; }

        [Published]
        event PositionDimensionButtonClickedEventHandler ButtonClicked;
    }
}
