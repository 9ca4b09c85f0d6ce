using Xunit;

// Server connection overrides are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
