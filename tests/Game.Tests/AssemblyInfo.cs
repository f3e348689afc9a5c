using Xunit;

// The engine stand-in is one process-wide scene: tests that drive it must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
