using Xunit;

// The engine stand-in's frame loop is one shared state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
