using Xunit;

// The game's singletons and the engine stand-in are process-wide, as in the game: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
