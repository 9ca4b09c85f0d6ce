using Xunit;

// The tests create WinForms controls; under Mono these must not be drawn from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
