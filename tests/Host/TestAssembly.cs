using Xunit;

// The session of the host stand-in is one per process (Session.Current), so test classes run one at a time,
// and the sessions a test starts end with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Melmedex.Tests.Host.EndSessionsAfterEachTestAttribute]
