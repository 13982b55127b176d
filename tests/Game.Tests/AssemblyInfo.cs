using Xunit;

// The engine stand-in keeps one player loop, one scene and one clock, as Unity does: the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
