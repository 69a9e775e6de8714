/*
 * Publishes error messages to the framework event manager as StandardMessageEvents, with the
 * location and details joined by a blank line. The context overload honours the
 * SupressErrorMessages switch and writes to the console if publishing throws. The other overload
 * ignores the switch and lets exceptions propagate.
 */
using System;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.CFX.Foundation.Utils
{
    internal partial class ErrorMessage
    {
        static public void showMessage(IFullContext context, MessageType p_type, string p_location, string p_message, string p_details)
        {
            // The flag is a static field, so setting it silences this overload for every caller
            // until it is reset.
            if (!_supressErrorMessages)
            {
                try
                {
                    // Example: location L and details D give L, two newlines, then D.
                    string details = p_location + "\n\n" + p_details;
                    StandardMessageEvent messageEvent = new StandardMessageEvent(p_type, "Error Message Event", "Message Source", p_message, details);

                    EventManager.FrameworkInstance.PublishAndWait(messageEvent);

                }
                catch (Exception e)
                {
                    System.Console.WriteLine("CUEApplicationProxy.RunExternalComms: Could not report comms error due to the following exception:");
                    System.Console.WriteLine(e.Message);
                    System.Console.WriteLine("Original error message contents:");
                    System.Console.WriteLine(p_details);
                    System.Console.WriteLine(p_message);
                }
            }
        }

        static public void showMessage(MessageType p_type, string p_location, string p_message, string p_details)
        {
            string details = p_location + "\n\n" + p_details;
            StandardMessageEvent messageEvent = new StandardMessageEvent(p_type, "Error Message Event", "Message Source", p_message, details);


            EventManager.FrameworkInstance.PublishAndWait(messageEvent);
        }


        static private bool _supressErrorMessages = false;
        static public bool SupressErrorMessages
        {
            get { return _supressErrorMessages; }
            set { _supressErrorMessages = value; }
        }
    }
}
