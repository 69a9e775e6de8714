/*
 * Sends a release request for the FEModeler ACLE license to Workbench through the framework event
 * manager, one caller at a time, and reports any failure to the console and the error helper.
 */
using System;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.FEModeler.Core.Commands.HelperClasses
{
    public static class ACLEHelper
    {
        /// <summary>
        /// Shared lock object for all callers, created once by the static constructor.
        /// </summary>
        static object _SyncObject;
        static ACLEHelper()
        {
            _SyncObject = new object();
        }

        /// <summary>
        /// Used to post a request to Workbench for an ACLE license release.
        /// </summary>
        /// <returns>True on success; otherwise, error has occurred.</returns>
        public static bool RequestACLELicense(string operationName)
        {
            string errMsg = string.Empty;
            lock (_SyncObject)
            {
                try
                {
                    RequestAcleReleaseEvent acleReleaseEvent = new RequestAcleReleaseEvent("FEModeler");
                    // PublishAndWait blocks until the request is handled, and the lock keeps
                    // concurrent requests from overlapping; any exception is caught and its
                    // message kept.
                    EventManager.FrameworkInstance.PublishAndWait(acleReleaseEvent);
                }
                catch (Exception ex)
                {
                    errMsg = ex.Message;
                }
            }
            // An empty message means success; any failure is reported after the lock is released.
            if (errMsg.Length > 0)
            {
                Console.WriteLine("FEM: An error occurred while the operation \"" + operationName + "\" was requesting an ACLE release: " + errMsg);
                ErrorHelper.PublishErrorMessage(Message.Format("An error occurred while the operation \"{0}\" was requesting an ACLE release.", operationName));
                return false;
            }
            return true;
        }

    }
}
