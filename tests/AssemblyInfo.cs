using Xunit;

// LogManager, PrxConfig.Global and NSUserDefaults are process-wide: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
