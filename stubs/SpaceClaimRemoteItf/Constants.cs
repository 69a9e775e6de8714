// Stand-in of the second modeler's remoting contract Melviren.SpaceClaim.RemoteItf (outside code, see README), written from its callers.
using System;

namespace Melviren.SpaceClaim.RemoteItf
{
    /// <summary>Results of starting the second modeler.</summary>
    public enum enumStatusCode
    {
        OK = 0,
        Fatal = 1,
        ProcessAlreadyRunning = 2
    }

    /// <summary>Body kinds the second modeler imports, as bit flags.</summary>
    [Flags]
    public enum ePrefTypeSwitches
    {
        IMPORT_FIBER_BODIES_FLAG = 0x2,
        IMPORT_SHEET_BODIES_FLAG = 0x4,
        IMPORT_SOLID_BODIES_FLAG = 0x8
    }

    /// <summary>Kinds of parameter quantities.</summary>
    public enum UnitType
    {
        Length = 0,
        Angle = 1
    }

    /// <summary>Answers to the second modeler's request to save the project.</summary>
    public enum FrameworkBusyCode
    {
        NoError = 0,
        FrameworkBusy = 1
    }

    /// <summary>Lease times of the objects the add-in hands to the second modeler.</summary>
    public static class RemotingLifeTimes
    {
        public static readonly TimeSpan InitialLeaseTime = TimeSpan.FromMinutes(5);
        public static readonly TimeSpan SponsorshipTimeout = TimeSpan.FromMinutes(2);
        public static readonly TimeSpan RenewOnCallTime = TimeSpan.FromMinutes(5);
    }
}
