/*
 * Gives ErrorMessage a showMessage overload without details, which forwards to the overload that
 * takes a details string.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;

namespace Melmedex.CFX.Foundation.Utils
{
    internal partial class ErrorMessage
    {
        /// <summary>A message without details.</summary>
        static public void showMessage(IFullContext context, MessageType p_type, string p_location, string p_message)
        {
            // The details argument is passed as string.Empty, not null.
            showMessage(context, p_type, p_location, p_message, string.Empty);
        }
    }
}
