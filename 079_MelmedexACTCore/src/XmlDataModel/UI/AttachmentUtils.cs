using System.Collections.Generic;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.XmlDataModel.UI
{
    /// <summary>
    /// Hold some function used to define attachments
    /// </summary>
    public static class AttachmentUtils
    {
        /// <summary>
        /// Get the symetric attachment corresponding to input vector,
        /// </summary>
        /// <param name="direction">Direction for which the symetric must be found</param>
        /// <returns>Symetric direction</returns>
        public static AttachmentDirection GetSymetric(AttachmentDirection direction)
        {
            // Maps a side to the opposite side, so an attachment can be mirrored onto the
            // component on the other end.
            switch (direction)
            {
                case AttachmentDirection.Left:
                    return AttachmentDirection.Right;
                case AttachmentDirection.Right:
                    return AttachmentDirection.Left;
                case AttachmentDirection.Top:
                    return AttachmentDirection.Bottom;
                case AttachmentDirection.Bottom:
                    return AttachmentDirection.Top;
                // Any value outside the four named sides maps to Bottom rather than throwing.
                default:
                    return AttachmentDirection.Bottom;
            }
        }

        /// <summary>
        /// Get the orthogonals attachments corresponding to the input vector. 
        /// </summary>
        /// <param name="dir">The input vector</param>
        /// <returns>List of the orthogonal attachments in enum format</returns>
        public static IEnumerable<AttachmentDirection> GetOrthos(AttachmentDirection dir)
        {
            // Returns the two sides perpendicular to dir: Left or Right gives Bottom then Top,
            // anything else gives Left then Right.
            if (IsHorizontal(dir))
            {
                yield return AttachmentDirection.Bottom;
                yield return AttachmentDirection.Top;
            }
            else
            {
                yield return AttachmentDirection.Left;
                yield return AttachmentDirection.Right;
            }
        }

        /// <summary>
        /// Get if the given direction is horizontal
        /// </summary>
        /// <param name="direction">Direction</param>
        /// <returns>If the given direction is horizontal</returns>
        public static bool IsHorizontal(AttachmentDirection direction)
        {
            // Only Left and Right count as horizontal; every other value, including one outside
            // the four sides, is treated as vertical.
            return direction == AttachmentDirection.Left || direction == AttachmentDirection.Right;
        }
    }
}
