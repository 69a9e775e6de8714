using System;
using System.Runtime.InteropServices;
using System.Threading;
using Melmedex.MSExcel.ExcelDriver;

namespace Melviren.MSExcel.ExcelDriver
{
    internal static class ExcelModifierHelper
    {
        /// <summary>Delegate to define the Excel modifier signature.</summary>
        public delegate void ExcelObjectModelModifier();

        /// <summary>
        /// Method to modify the Excel Object Model with error management.
        /// </summary>
        /// <param name="modifier">Delegate to modify the excel object model.</param>
        public static void ModifyExcelObjectModel(ExcelModifierHelper.ExcelObjectModelModifier modifier)
        {
            const string RejectedCallErrorCode = "800AC472";
            const string NotEnoughFreeSpaceErrorCode = "80028018";
            const string FilterCannotBeModifiedErrorCode = "800A03EC";

            bool needToModify = true;
            // At most five attempts; only a rejected call is retried, every other COM error leaves
            // the loop by throwing.
            for (int retriesCounter = 0; needToModify && retriesCounter < 5; retriesCounter++)
            {
                try
                {
                    modifier();
                    needToModify = false;
                }
                catch (COMException ex)
                {
                    string error = ConvertComExceptionCode(ex.ErrorCode);
                    if (error == RejectedCallErrorCode)
                    {
                        // The application rejected the call because it is busy; a short pause
                        // gives it time before the next attempt.
                        Thread.Sleep(50);
                    }
                    else if (error == NotEnoughFreeSpaceErrorCode)
                    {
                        throw new OfficeMultilingualUserInterfacePackNotInstalledException("Can't set properties of an instance of the Excel Object Model.", ex);
                    }
                    else if (error == FilterCannotBeModifiedErrorCode && !ExcelInstallationUtilities.IsVbeInstalled)
                    {
                        throw new VisualBasicforApplicationsIsNotInstalledException();
                    }
                    else
                    {
                        throw;
                    }
                }
              
            }

            // All five attempts were rejected, so the application is taken to be waiting on the
            // user.
            if (needToModify)
            {
                throw new ExcelApplicationNeedsUserActionException();
            }
        }

        /// <summary>
        /// Converts a COM exception error code to its unsigned hexadecimal representation.
        /// </summary>
        /// <param name="hr">HR Code that is supposed to be converted.</param>
        /// <returns>Upper-case hexadecimal text of the error code.</returns>
        public static string ConvertComExceptionCode(int hr)
        {
            // Make negative codes positive when converting them to string
            long localError = hr < 0 ? hr + 0x00000000FFFFFFFF + 0x000000000000001 : hr;

            return Convert.ToString(localError, 16).ToUpperInvariant();
        }
    }
}
