// Example of part 092, run from this folder: `dotnet build && mono bin/Debug/092_DesignXplorerInterop.exe`.
// The engine is its stand-in (stubs/DesignXplorerEngine), built beside the example; the licence service is asked only
// where the engine fails.
using System;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Interop;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melviren.ParameterManager.Unmanaged;

internal static class Program
{
    private static int Main()
    {
        try
        {
            // As the add-in creates its session manager.
            var sessionManager = new SessionMgr();
            sessionManager.CreateMainObjects();
            Console.WriteLine("Session manager created; contexts: " + sessionManager.Count);

            string template = UnmanagedParameterHelper.CreateParameterTemplate(ParameterAccess.eInput, 0, 10);
            IParameterItf parameter = UnmanagedParameterHelper.CreateParameter(template, ParameterNature.eNatureContinuous);
            UnmanagedParameterHelper.SetParameterValue(parameter, 2.5);
            Console.WriteLine("Parameter value: " + UnmanagedParameterHelper.GetParameterValue(parameter));
            return 0;
        }
        catch (COMException ex)
        {
            // As the add-in reports an engine failure: a licence failure comes first.
            if (NativeMethods.HasDesignXplorerLicenseFailure())
            {
                Console.WriteLine("License Failure. (" + ex.Message + ")");
                NativeMethods.StopDesignXplorerLicenseService();
                return 1;
            }
            throw;
        }
    }
}
