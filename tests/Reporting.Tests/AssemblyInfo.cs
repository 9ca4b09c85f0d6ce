using Xunit;

// The report engine keeps its state in static GlobalValues, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
