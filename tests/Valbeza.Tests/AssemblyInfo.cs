using Xunit;

// The undo history, the service registry and the settings are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
