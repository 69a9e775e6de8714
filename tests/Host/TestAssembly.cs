using Xunit;

// The session of the host stand-in is one per process (Session.Current), so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
