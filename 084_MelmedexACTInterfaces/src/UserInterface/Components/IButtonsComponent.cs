/*
 * Declares a button bar whose buttons are added with a position and flags, addressed afterwards by
 * name, cleared together, and shown beside a message.
 */
using System.Windows.Controls;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Utilities.Sdk;

using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    [Published]
    public interface IButtonsComponent : IComponentRenderer
    {
        [Published]
        void AddButton(string name, string caption, ButtonPositionType position, bool enabled = true, bool isDefault = false);

        [Published]
        void SetEnabledFlag(string buttonName, bool enabled);

        [Published]
        void SetMessage(string message);

        [Published]
        void ClearButtons();

        /// <summary>
        /// Uses ButtonClickedEventHandler, the delegate declared alongside
        /// IButtonWithMenuComponent.
        /// </summary>
        [Published]
        event ButtonClickedEventHandler ButtonClicked;
    }
}
