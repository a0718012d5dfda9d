// The game keeps its state in statics (AppNet.main, the table store, the engine loop): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
