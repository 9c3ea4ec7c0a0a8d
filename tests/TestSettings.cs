using Xunit;

// The engine keeps its input, display and game in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
