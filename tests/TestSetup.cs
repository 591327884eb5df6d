using Xunit;

// Every test runs on one engine stand-in (one scene set, one frame loop): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
