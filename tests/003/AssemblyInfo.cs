// The add-ins share one framework session (Session.Current), so test classes must not run at the same time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
