/*
 * Maps a direction to the opposite side and to the pair of sides perpendicular to it. Each method
 * branches only on whether the value is horizontal or vertical.
 */
using System.Collections.Generic;

namespace Melmedex.ACT.Core.XmlDataModel.UI
{
    /// <summary>
    /// The opposite side of a component, and the two sides across it.
    /// </summary>
    public static class AttachmentDirectionExtensions
    {
        public static AttachmentDirection GetSymetric(this AttachmentDirection direction)
        {
            switch (direction)
            {
                case AttachmentDirection.Left: return AttachmentDirection.Right;
                case AttachmentDirection.Right: return AttachmentDirection.Left;
                case AttachmentDirection.Top: return AttachmentDirection.Bottom;
                // Every value other than Left, Right and Top lands here, so Bottom and any other
                // value map to Top.
                default: return AttachmentDirection.Top;
            }
        }

        public static IEnumerable<AttachmentDirection> GetOrthos(this AttachmentDirection direction)
        {
            // Left and Right give Top and Bottom; any other value, Top and Bottom included, gives
            // Left and Right. Each call returns a new array.
            return direction == AttachmentDirection.Left || direction == AttachmentDirection.Right
                ? new[] { AttachmentDirection.Top, AttachmentDirection.Bottom }
                : new[] { AttachmentDirection.Left, AttachmentDirection.Right };
        }
    }
}
