using Xunit;

// The data root is a machine setting and HttpContext.Current is per thread: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
