// The game's state is static, as in the engine: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
