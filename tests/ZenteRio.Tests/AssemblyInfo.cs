// Mono has crashed in class loading when these tests ran side by side, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
