using Xunit;

// The engine stand-in and the program's singletons are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
